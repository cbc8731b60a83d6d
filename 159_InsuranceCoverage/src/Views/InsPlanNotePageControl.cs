/*
 * Keeps a rich text editor and a note view model's Note in step in both directions. Bind stores
 * the view model, sets read-only from IsEditMode and loads the note; editor TextChanged writes
 * back to Note, and a PropertyChanged for Note writes into the editor.
 */
using InsuranceCoverage.Interfaces;
using Brivino.Gui.Mvvm.WinForms;
using System;
using System.ComponentModel;
using Rallato.Controls.Core.Text;

namespace InsuranceCoverage.Views
{
    public class InsPlanNotePageControl : System.Windows.Forms.UserControl
    {
        private IInsuranceNoteViewModel _viewModel;
        private IContainer components;
        private RichTextEditor richTextEditor;

        /// <summary>
        /// The setter ignores null and the same instance, and unsubscribes from the previous view
        /// model before switching, so only the current one updates the editor.
        /// </summary>
        private IInsuranceNoteViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                if (value == null || _viewModel == value)
                {
                    return;
                }

                if (_viewModel != null)
                {
                    ViewModel.PropertyChanged -= Value_PropertyChanged;
                }
                _viewModel = value;
                value.PropertyChanged += Value_PropertyChanged;
            }
        }

        private void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == null || e == null)
            {
                return;
            }

            // Only Note is copied; a later IsEditMode change does not update ReadOnly here.
            if (e.PropertyName == nameof(ViewModel.Note))
            {
                richTextEditor.Text = ViewModel.Note;
            }
        }

        public InsPlanNotePageControl()
        {
            InitializeComponent();
            // Overrides the false set in InitializeComponent.
            richTextEditor.ShowClearButton = true;
        }

        public void Bind(IInsuranceNoteViewModel viewModel)
        {
            ViewModel = viewModel;
            richTextEditor.ReadOnly = !ViewModel.IsEditMode;
            // InitializeComponent already attached this handler; detaching it while loading keeps
            // the initial note from being written straight back, and reattaching leaves exactly
            // one subscription after each Bind.
            richTextEditor.TextChanged -= RichTextEditor_NoteTextChanged;
            richTextEditor.Text = ViewModel.Note;
            richTextEditor.TextChanged += RichTextEditor_NoteTextChanged;
        }

        private void RichTextEditor_NoteTextChanged(object sender, EventArgs e)
        {
            ViewModel.Note = richTextEditor.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.richTextEditor = new Rallato.Controls.Core.Text.RichTextEditor();
            this.SuspendLayout();
            // 
            // richTextEditor
            // 
            this.richTextEditor.BackColor = System.Drawing.Color.White;
            this.richTextEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextEditor.LabelText = "&Note :";
            this.richTextEditor.Location = new System.Drawing.Point(3, 3);
            this.richTextEditor.Name = "richTextEditor";
            this.richTextEditor.ShowClearButton = false;
            this.richTextEditor.ShowCopyBtn = true;
            this.richTextEditor.ShowCutBtn = true;
            this.richTextEditor.ShowDateTimeButton = true;
            this.richTextEditor.ShowPasteBtn = true;
            this.richTextEditor.ShowSpellCheckButton = true;
            this.richTextEditor.Size = new System.Drawing.Size(497, 323);
            this.richTextEditor.TabIndex = 0;
            this.richTextEditor.TextChanged += new System.EventHandler(this.RichTextEditor_NoteTextChanged);
            // 
            // InsPlanNotePageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.richTextEditor);
            this.Name = "InsPlanNotePageControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(503, 329);
            this.ResumeLayout(false);

        }
    }
}
