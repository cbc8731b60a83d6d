using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.Mouth;

namespace Rallato.Controls
{
    /// <summary>Check boxes for the upper (maxillary) and lower (mandibular) arch; SelectedArches are the checked ones.</summary>
    public class ArchSelectionControl : UserControl
    {
        public CheckBox upperArchCB = new CheckBox { Text = "Upper Arch", Left = 8, Top = 16, Width = 140 };
        public CheckBox lowerArchCB = new CheckBox { Text = "Lower Arch", Left = 8, Top = 56, Width = 140 };

        public ArchSelectionControl()
        {
            Controls.Add(upperArchCB);
            Controls.Add(lowerArchCB);
            upperArchCB.CheckedChanged += (s, e) => OneOnly(upperArchCB, lowerArchCB);
            lowerArchCB.CheckedChanged += (s, e) => OneOnly(lowerArchCB, upperArchCB);
        }

        /// <summary>When false, checking one arch unchecks the other.</summary>
        public bool AllowMultipleSelection { get; set; } = true;

        public EMouthArch[] SelectedArches
        {
            get
            {
                var arches = new List<EMouthArch>();
                if (upperArchCB.Checked) arches.Add(EMouthArch.Maxillary);
                if (lowerArchCB.Checked) arches.Add(EMouthArch.Mandibullary);
                return arches.ToArray();
            }
            set
            {
                var arches = new List<EMouthArch>(value ?? new EMouthArch[0]);
                upperArchCB.Checked = arches.Contains(EMouthArch.Maxillary);
                lowerArchCB.Checked = arches.Contains(EMouthArch.Mandibullary);
            }
        }

        private void OneOnly(CheckBox changed, CheckBox other)
        {
            if (!AllowMultipleSelection && changed.Checked)
                other.Checked = false;
        }
    }
}
