using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Mouth;

namespace Rallato.Controls
{
    /// <summary>Check boxes for the four quadrants, laid out as the mouth is seen; SelectedQuadrants are the checked ones.</summary>
    public class QuadrantSelectionControl : UserControl
    {
        public CheckBox upperRightCB = new CheckBox { Text = "UR", Left = 8, Top = 16, Width = 60 };
        public CheckBox upperLeftCB = new CheckBox { Text = "UL", Left = 80, Top = 16, Width = 60 };
        public CheckBox lowerRightCB = new CheckBox { Text = "LR", Left = 8, Top = 72, Width = 60 };
        public CheckBox lowerLeftCB = new CheckBox { Text = "LL", Left = 80, Top = 72, Width = 60 };

        private readonly Dictionary<CheckBox, EMouthQuadrant> _boxes;

        public QuadrantSelectionControl()
        {
            _boxes = new Dictionary<CheckBox, EMouthQuadrant>
            {
                { upperRightCB, EMouthQuadrant.UpperRight },
                { upperLeftCB, EMouthQuadrant.UpperLeft },
                { lowerLeftCB, EMouthQuadrant.LowerLeft },
                { lowerRightCB, EMouthQuadrant.LowerRight },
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

        public EMouthQuadrant[] SelectedQuadrants
        {
            get { return _boxes.Where(b => b.Key.Checked).Select(b => b.Value).OrderBy(q => q).ToArray(); }
            set
            {
                var chosen = new List<EMouthQuadrant>(value ?? new EMouthQuadrant[0]);
                foreach (var box in _boxes)
                    box.Key.Checked = chosen.Contains(box.Value);
            }
        }
    }
}
