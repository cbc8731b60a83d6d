using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// Shows a questionnaire (a blank form or a completed response set) as the local server's
    /// read-only page, with Print (the browser's print dialog) and Close.
    /// </summary>
    public class ViewPrintQuestionnaire : Form
    {
        private readonly HTTPManager _httpManager;
        private readonly WebBrowser _browser = new WebBrowser { Dock = DockStyle.Fill };
        private int _cachedKey;

        public ViewPrintQuestionnaire(HTTPManager httpManager, ResponseSet responseSet)
        {
            _httpManager = httpManager;
            Text = "View/Print Questionnaire - " + responseSet.QuestionnaireName;
            Size = new Size(820, 700);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            var print = new Button { Text = "Print..." };
            print.Click += (s, e) => _browser.ShowPrintDialog();
            buttons.Controls.Add(close);
            buttons.Controls.Add(print);
            Controls.Add(_browser);
            Controls.Add(buttons);
            CancelButton = close;
            _cachedKey = _httpManager.ShowHTML(responseSet, _browser, 0, true);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _httpManager.RemoveCache(_cachedKey);
            base.OnFormClosed(e);
        }

        public static void Launch(HTTPManager httpManager, ResponseSet responseSet)
        {
            if (responseSet == null)
                return;
            using (var form = new ViewPrintQuestionnaire(httpManager, responseSet))
                form.ShowDialog();
        }
    }
}
