using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Progress;

namespace Rallato.Controls
{
    /// <summary>
    /// Which pits and cusps of a restoration are painted on the chart: one check box each; only those
    /// of the surfaces that the procedure names can be checked (EnableCheckBoxes), and no pits on
    /// incisors (PitsSelectionEnabled). SurfacePaintFlags holds the checked ones.
    /// </summary>
    public class SurfacePaintSelection : UserControl
    {
        [Flags]
        public enum SelectedSurfacesFlags
        {
            None = 0,
            Mesial = 1,
            Distal = 2,
            Lingual = 4,
            Buccal = 8,
            Occlusal = 16,
        }

        private static readonly ESurfaceRestorationFlags[] Pits =
        {
            ESurfaceRestorationFlags.MesialPit, ESurfaceRestorationFlags.DistalPit,
            ESurfaceRestorationFlags.MesiobuccalPit, ESurfaceRestorationFlags.MesiolingualPit,
            ESurfaceRestorationFlags.DistobuccalPit, ESurfaceRestorationFlags.DistolingualPit,
        };

        private static readonly ESurfaceRestorationFlags[] Cusps =
        {
            ESurfaceRestorationFlags.MesiobuccalCusp, ESurfaceRestorationFlags.MesiolingualCusp,
            ESurfaceRestorationFlags.DistobuccalCusp, ESurfaceRestorationFlags.DistolingualCusp,
        };

        private readonly Dictionary<ESurfaceRestorationFlags, CheckBox> _boxes = new Dictionary<ESurfaceRestorationFlags, CheckBox>();
        private SelectedSurfacesFlags _surfaces = SelectedSurfacesFlags.Mesial | SelectedSurfacesFlags.Distal | SelectedSurfacesFlags.Lingual | SelectedSurfacesFlags.Buccal | SelectedSurfacesFlags.Occlusal;
        private bool _pitsEnabled = true;

        public SurfacePaintSelection()
        {
            int i = 0;
            foreach (ESurfaceRestorationFlags flag in Pits.Concat(Cusps))
            {
                var box = new CheckBox { Text = flag.ToString(), Left = 8 + (i / 5) * 112, Top = 8 + (i % 5) * 28, Width = 110 };
                _boxes[flag] = box;
                Controls.Add(box);
                i++;
            }
        }

        public ESurfaceRestorationFlags SurfacePaintFlags
        {
            get
            {
                ESurfaceRestorationFlags flags = ESurfaceRestorationFlags.None;
                foreach (var box in _boxes)
                    if (box.Value.Checked)
                        flags |= box.Key;
                return flags;
            }
            set
            {
                foreach (var box in _boxes)
                    box.Value.Checked = (value & box.Key) != 0 && box.Value.Enabled;
            }
        }

        public bool PitsSelectionEnabled
        {
            get { return _pitsEnabled; }
            set { _pitsEnabled = value; UpdateEnabled(); }
        }

        /// <summary>Enables the pits and cusps of the given surfaces; the others are cleared and disabled.</summary>
        public void EnableCheckBoxes(SelectedSurfacesFlags surfaces)
        {
            _surfaces = surfaces;
            UpdateEnabled();
        }

        public bool isPaintSurfaceEnabled(ESurfaceRestorationFlags flag)
        {
            return _boxes.TryGetValue(flag, out CheckBox box) && box.Enabled;
        }

        private void UpdateEnabled()
        {
            foreach (var box in _boxes)
            {
                bool enabled = (!Pits.Contains(box.Key) || _pitsEnabled) && OnSurfaces(box.Key);
                box.Value.Enabled = enabled;
                if (!enabled)
                    box.Value.Checked = false;
            }
        }

        /// <summary>True when a pit or cusp lies on one of the chosen surfaces (the occlusal surface holds every pit).</summary>
        private bool OnSurfaces(ESurfaceRestorationFlags flag)
        {
            string name = flag.ToString();
            if (Pits.Contains(flag) && (_surfaces & SelectedSurfacesFlags.Occlusal) != 0)
                return true;
            return ((_surfaces & SelectedSurfacesFlags.Mesial) != 0 && name.StartsWith("Mesi"))
                || ((_surfaces & SelectedSurfacesFlags.Distal) != 0 && name.StartsWith("Dist"))
                || ((_surfaces & SelectedSurfacesFlags.Buccal) != 0 && name.Contains("buccal"))
                || ((_surfaces & SelectedSurfacesFlags.Lingual) != 0 && name.Contains("lingual"));
        }
    }
}
