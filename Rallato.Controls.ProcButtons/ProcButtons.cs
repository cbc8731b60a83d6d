using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.Shared.Nondb;

namespace Rallato.Controls.ProcButtons
{
    /// <summary>
    /// One button a procedure code, as the workstation's settings list them (Chart\ProcButtons,
    /// ADA codes separated by commas); a click posts the button's code through ProcessProceduresEvent.
    /// </summary>
    public class ProcButtons : UserControl
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        public ProcButtons()
        {
            Controls.Add(_panel);
            LoadButtons();
        }

        public event ProcessProcedures ProcessProceduresEvent;

        /// <summary>Builds the buttons again from the settings.</summary>
        public void LoadButtons()
        {
            _panel.Controls.Clear();
            string codes = RegFuncs.GetAppSettingsString("Chart", "ProcButtons", string.Empty);
            foreach (string code in codes.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()))
            {
                var record = RallatoSysCache.ProcedureCodes.LookUpByADACode(code);
                var button = new Button { Text = record != null && !string.IsNullOrEmpty(record.AbbrevDesc) ? record.AbbrevDesc.Trim() : code, Tag = code, Width = 90, Height = 40 };
                button.Click += (s, e) => ProcessProceduresEvent?.Invoke(this, new[] { (string)((Control)s).Tag });
                _panel.Controls.Add(button);
            }
        }

        public bool ButtonExists(string adaCode)
        {
            return _panel.Controls.Cast<Control>().Any(b => string.Equals((string)b.Tag, (adaCode ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
