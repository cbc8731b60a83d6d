using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls
{
    /// <summary>Whether the surface sets chosen go on one procedure (True) or one procedure a set (False).</summary>
    public enum ProcPostingOption
    {
        Undefined = 0,
        True = 1,
        False = 2,
    }

    /// <summary>
    /// The surfaces of a tooth procedure: check boxes M, O/I, D, L, F and class V. "Add" puts the
    /// checked surfaces ("MOD") as one set in SurfacesString (sets separated by commas) and clears the
    /// boxes; SurfaceSets gives the sets, the checked boxes counting as the last one.
    /// </summary>
    public class SurfaceSelectionControl : UserControl
    {
        public CheckBox MesialCheckEditor = new CheckBox { Text = "M", Width = 40 };
        public CheckBox IncisalCheckEditor = new CheckBox { Text = "O/I", Width = 48 };
        public CheckBox DistalCheckEditor = new CheckBox { Text = "D", Width = 40 };
        public CheckBox LingualCheckEditor = new CheckBox { Text = "L", Width = 40 };
        public CheckBox FacialCheckEditor = new CheckBox { Text = "F", Width = 40 };
        public CheckBox ClassFiveCheckEditor = new CheckBox { Text = "V", Width = 40 };
        private readonly TextBox _setsBox = new TextBox { ReadOnly = true, Width = 200, Top = 32, Left = 4 };
        private readonly Button _addButton = new Button { Text = "Add", Width = 48, Top = 30, Left = 208 };
        private readonly RadioButton _oneProc = new RadioButton { Text = "One procedure", Top = 60, Left = 4, Width = 120 };
        private readonly RadioButton _separateProcs = new RadioButton { Text = "Separate procedures", Top = 60, Left = 128, Width = 150 };

        public SurfaceSelectionControl()
        {
            int left = 4;
            foreach (CheckBox box in Boxes)
            {
                box.Left = left;
                box.Top = 4;
                left += box.Width + 4;
                Controls.Add(box);
            }
            Controls.Add(_setsBox);
            Controls.Add(_addButton);
            Controls.Add(_oneProc);
            Controls.Add(_separateProcs);
            _addButton.Click += (s, e) => AddSelectedSurfacesToString();
            ProcedurePostingOption = ProcPostingOption.False;
            ShowProcPostingOptions = false;
        }

        private IEnumerable<CheckBox> Boxes
        {
            get { return new[] { MesialCheckEditor, IncisalCheckEditor, DistalCheckEditor, LingualCheckEditor, FacialCheckEditor, ClassFiveCheckEditor }; }
        }

        /// <summary>The incisal (anterior) or occlusal (posterior) letter of the O/I box.</summary>
        public bool Anterior { get; set; }

        public bool ShowProcPostingOptions
        {
            get { return _oneProc.Visible; }
            set { _oneProc.Visible = _separateProcs.Visible = value; }
        }

        public ProcPostingOption ProcedurePostingOption
        {
            get { return _oneProc.Checked ? ProcPostingOption.True : _separateProcs.Checked ? ProcPostingOption.False : ProcPostingOption.Undefined; }
            set
            {
                _oneProc.Checked = value == ProcPostingOption.True;
                _separateProcs.Checked = value == ProcPostingOption.False;
            }
        }

        public string SurfacesString
        {
            get { return _setsBox.Text; }
            set { _setsBox.Text = value ?? string.Empty; }
        }

        /// <summary>The letters of the checked boxes, in the order M, O/I, D, L, F, V.</summary>
        private string SelectedSurfaces
        {
            get
            {
                string surfaces = string.Empty;
                if (MesialCheckEditor.Checked) surfaces += "M";
                if (IncisalCheckEditor.Checked) surfaces += Anterior ? "I" : "O";
                if (DistalCheckEditor.Checked) surfaces += "D";
                if (LingualCheckEditor.Checked) surfaces += "L";
                if (FacialCheckEditor.Checked) surfaces += "F";
                if (ClassFiveCheckEditor.Checked) surfaces += "5";
                return surfaces;
            }
        }

        public void AddSelectedSurfacesToString()
        {
            string selected = SelectedSurfaces;
            if (selected.Length == 0)
                return;
            SurfacesString = SurfacesString.Length == 0 ? selected : SurfacesString + "," + selected;
            foreach (CheckBox box in Boxes)
                box.Checked = false;
        }

        /// <summary>The surface sets added, and the checked surfaces as a last set; joined into one when the posting option is one procedure.</summary>
        public string[] SurfaceSets
        {
            get
            {
                var sets = SurfacesString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (SelectedSurfaces.Length > 0)
                    sets.Add(SelectedSurfaces);
                if (ProcedurePostingOption == ProcPostingOption.True && sets.Count > 1)
                    return new[] { new string(string.Concat(sets).Distinct().ToArray()) };
                return sets.ToArray();
            }
        }
    }
}
