using System;
using System.Linq;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Rallato.POAssist;
using Rallato.POAssist.CNSupport;
using Rallato.POAssist.Progress.Items;

namespace Rallato.Controls.ClinicalNotes
{
    /// <summary>How a clinical notes action was started.</summary>
    public enum CalledContext
    {
        Undefined = 0,
        Voice = 1,
    }

    public delegate void AfterNoteSelectionChangedHandler(object sender, ClinicalNoteContainer selectedObject, ClinicalNoteContainer previouslySelectedNote);

    /// <summary>
    /// The chart's clinical notes pane: the patient's notes (newest first), the selected note's text
    /// to write or change, New and Save, and the practice's templates to append. Its notes are read
    /// when the patient's progress items are handed in, and again when it is shown for another patient.
    /// </summary>
    public class DelayedClinicalNotesControl : ClinicalNotesControl
    {
        private readonly ListBox _notes = new ListBox { Dock = DockStyle.Left, Width = 180 };
        private readonly TextBox _text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
        private readonly Button _new = new Button { Text = "New Note" };
        private readonly Button _save = new Button { Text = "Save" };
        private readonly ComboBox _templates = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
        private ProgressItems _items;
        private ClinicalNoteContainer _selected;
        private bool _dirty;

        public DelayedClinicalNotesControl()
        {
            _buttons.Controls.AddRange(new Control[] { _new, _save, _templates });
            Controls.Add(_text);
            Controls.Add(_notes);
            Controls.Add(_buttons);
            _notes.SelectedIndexChanged += (s, e) => SelectNote(_notes.SelectedItem as NoteItem);
            _text.TextChanged += (s, e) => _dirty = true;
            _new.Click += (s, e) => NewNote();
            _save.Click += (s, e) => SaveCurrentNote();
            _templates.SelectionChangeCommitted += (s, e) =>
            {
                if (_templates.SelectedItem is CNTemplate template)
                    AppendendTemplateByDiscription(template.Description, CalledContext.Undefined);
            };
            cncVoice = new ClinicalNotesControlVoice(this);
            // The notes are read when the pane is shown, for the patient whose progress it holds then.
            VisibleChanged += (s, e) =>
            {
                if (Visible && _items != null && _items.PatientId != _loadedPatientId)
                    LoadNotes();
            };
        }

        private int _loadedPatientId;

        public event AfterNoteSelectionChangedHandler AfterNoteSelectionChanged;
        public event EventHandler BeforeSpellingCheck;
        public event EventHandler AfterSpellingCheck;

        /// <summary>The pane's voice commands.</summary>
        public ClinicalNotesControlVoice cncVoice { get; }

        /// <summary>The patient's progress; setting it reads the patient's notes (null clears the pane).</summary>
        public override ProgressItems PatientProgressItems
        {
            get { return _items; }
            set { _items = value; LoadNotes(); }
        }

        public ClinicalNoteContainer SelectedNote
        {
            get { return _selected; }
        }

        /// <summary>The text being written in the selected note.</summary>
        public string NoteText
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public void InitializeVoice()
        {
        }

        /// <summary>Starts a new note of the provider for the patient (stored by SaveCurrentNote).</summary>
        public void NewNote()
        {
            if (_items == null || _items.PatientId == 0)
                return;
            SaveCurrentNote();
            var note = ClinicalNoteContainer.NewNote(UseProvider?.ProviderId, string.Empty);
            var item = new NoteItem(note);
            _notes.Items.Insert(0, item);
            _notes.SelectedItem = item;
            // The list keeps index 0 selected across the insert and then raises no change: the new note is selected here.
            SelectNote(item);
        }

        /// <summary>Stores the selected note's text when it changed (a new note is added for the patient).</summary>
        public void SaveCurrentNote()
        {
            if (_selected == null || !_dirty || _items == null)
                return;
            BeforeSpellingCheck?.Invoke(this, EventArgs.Empty);
            AfterSpellingCheck?.Invoke(this, EventArgs.Empty);
            _selected.ChangeNote(_text.Text);
            if (!HandleClinicalNoteExceedsMaxLength(_selected))
                return;
            if (SaveNoteNonTreeNode(_selected, true, new Patient(_items.PatientId)))
                _dirty = false;
            int index = _notes.SelectedIndex;
            if (index >= 0)
                _notes.Items[index] = _notes.Items[index];
        }

        /// <summary>Appends the text of the template of that description to the selected note (a new note when none is selected); false when no template has it.</summary>
        public bool AppendendTemplateByDiscription(string description, CalledContext context)
        {
            CNTemplate template = CNTemplate.LoadAll().FirstOrDefault(t => string.Equals(t.Description, (description ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase));
            if (template == null)
                return false;
            if (_selected == null)
                NewNote();
            if (_selected == null)
                return false;
            _text.AppendText((_text.TextLength > 0 ? Environment.NewLine : string.Empty) + template.Text);
            return true;
        }

        private void LoadNotes()
        {
            _selected = null;
            _notes.Items.Clear();
            _text.Text = string.Empty;
            _dirty = false;
            bool hasPatient = _items != null && _items.PatientId != 0;
            _loadedPatientId = _items != null ? _items.PatientId : 0;
            _new.Enabled = _save.Enabled = _text.Enabled = hasPatient;
            if (!hasPatient)
                return;
            foreach (ClinicalNoteContainer note in ClinicalNoteContainer.LoadForPatient(_items.PatientId))
                _notes.Items.Add(new NoteItem(note));
            if (_templates.Items.Count == 0)
            {
                try
                {
                    _templates.Items.AddRange(CNTemplate.LoadAll().ToArray());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Clinical note templates: " + ex.Message);
                }
            }
            if (_notes.Items.Count > 0)
                _notes.SelectedIndex = 0;
        }

        private void SelectNote(NoteItem item)
        {
            ClinicalNoteContainer previous = _selected;
            if (item == null || item.Note == previous)
                return;
            SaveCurrentNote();
            _selected = item.Note;
            _text.Text = _selected.Note ?? string.Empty;
            _text.ReadOnly = _selected.IsLocked;
            _dirty = false;
            AfterNoteSelectionChanged?.Invoke(this, _selected, previous);
        }

        private sealed class NoteItem
        {
            public NoteItem(ClinicalNoteContainer note)
            {
                Note = note;
            }

            public ClinicalNoteContainer Note { get; }

            public override string ToString()
            {
                return (Note.Key == 0 ? "(new) " : string.Empty) + Note.Date.ToShortDateString() + " " + Note.ProviderId;
            }
        }
    }

    /// <summary>
    /// The clinical notes pane's voice commands (New Note, Save Note), which the chart merges into its
    /// own vocabulary and calls back by name.
    /// </summary>
    public class ClinicalNotesControlVoice
    {
        private readonly DelayedClinicalNotesControl _control;
        private readonly CommandList _commands = new CommandList();

        public ClinicalNotesControlVoice(DelayedClinicalNotesControl control)
        {
            _control = control;
            _commands.Add(new Command(new VocabItem(1100, "New Note", "New Note"), "Voice_NewNote"));
            _commands.Add(new Command(new VocabItem(1101, "Save Note", "Save Note"), "Voice_SaveNote"));
        }

        /// <summary>Shows only the commands that the pane can carry out now.</summary>
        public void ActivateCurVocab()
        {
            bool hasPatient = _control.PatientProgressItems != null && _control.PatientProgressItems.PatientId != 0;
            foreach (Command command in _commands)
                command.Show = hasPatient;
        }

        public CommandList GetSubVocab()
        {
            return _commands;
        }

        public bool Voice_NewNote(Command vri, string Context, string RecogTxt)
        {
            _control.NewNote();
            return true;
        }

        public bool Voice_SaveNote(Command vri, string Context, string RecogTxt)
        {
            _control.SaveCurrentNote();
            return true;
        }
    }
}
