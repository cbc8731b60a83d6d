using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Mouth;

namespace Rallato.Controls
{
    /// <summary>Check boxes for the six sextants (1-3 upper, 4-6 lower); SelectedSextants are the checked ones.</summary>
    public class SextantSelectionControl : UserControl
    {
        public CheckBox sex1CB = new CheckBox { Text = "1", Left = 8, Top = 16, Width = 48 };
        public CheckBox sex2CB = new CheckBox { Text = "2", Left = 60, Top = 16, Width = 48 };
        public CheckBox sex3CB = new CheckBox { Text = "3", Left = 112, Top = 16, Width = 48 };
        public CheckBox sex4CB = new CheckBox { Text = "4", Left = 112, Top = 64, Width = 48 };
        public CheckBox sex5CB = new CheckBox { Text = "5", Left = 60, Top = 64, Width = 48 };
        public CheckBox sex6CB = new CheckBox { Text = "6", Left = 8, Top = 64, Width = 48 };

        private readonly Dictionary<CheckBox, EMouthSextant> _boxes;

        public SextantSelectionControl()
        {
            _boxes = new Dictionary<CheckBox, EMouthSextant>
            {
                { sex1CB, EMouthSextant.One }, { sex2CB, EMouthSextant.Two }, { sex3CB, EMouthSextant.Three },
                { sex4CB, EMouthSextant.Four }, { sex5CB, EMouthSextant.Five }, { sex6CB, EMouthSextant.Six },
            };
            foreach (CheckBox box in _boxes.Keys)
            {
                Controls.Add(box);
                CheckBox changed = box;
                box.CheckedChanged += (s, e) =>
                {
                    if (!AllowMultipleSelection && changed.Checked)
                        foreach (CheckBox other in _boxes.Keys.Where(b => b != changed))
                            other.Checked = false;
                };
            }
        }

        public bool AllowMultipleSelection { get; set; } = true;

        public EMouthSextant[] SelectedSextants
        {
            get { return _boxes.Where(b => b.Key.Checked).Select(b => b.Value).OrderBy(s => s).ToArray(); }
            set
            {
                var chosen = new List<EMouthSextant>(value ?? new EMouthSextant[0]);
                foreach (var box in _boxes)
                    box.Key.Checked = chosen.Contains(box.Value);
            }
        }
    }
}
