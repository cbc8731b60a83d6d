using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// Compares a response set with the previous response to the same form: the previous one on
    /// the left, the current one on the right with the answers that differ marked (MarkChanges).
    /// </summary>
    public class QCompareForm : Form
    {
        private readonly HTTPManager _httpManager;
        private readonly int _previousKey;
        private readonly int _currentKey;

        public QCompareForm(ResponseSet current, HTTPManager httpManager)
        {
            _httpManager = httpManager;
            Text = "Compare Responses - " + (current != null ? current.QuestionnaireName : string.Empty);
            Size = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterParent;
            var split = new SplitContainer { Dock = DockStyle.Fill };
            Load += (s, e) => split.SplitterDistance = split.Width / 2;
            var previousBrowser = new WebBrowser { Dock = DockStyle.Fill };
            var currentBrowser = new WebBrowser { Dock = DockStyle.Fill };
            var previousLabel = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft };
            var currentLabel = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft };
            split.Panel1.Controls.Add(previousBrowser);
            split.Panel1.Controls.Add(previousLabel);
            split.Panel2.Controls.Add(currentBrowser);
            split.Panel2.Controls.Add(currentLabel);
            Controls.Add(split);

            ResponseSet previous = current?.GetPreviousResponseSet();
            if (current == null || previous == null)
            {
                previousLabel.Text = "There is no earlier response to this form to compare with.";
                return;
            }
            current.MarkChanges(previous);
            previousLabel.Text = "Previous: " + previous.ResponseDateString;
            currentLabel.Text = "Current: " + current.ResponseDateString;
            _previousKey = _httpManager.ShowHTML(previous, previousBrowser, 0, true);
            _currentKey = _httpManager.ShowHTML(current, currentBrowser, 0, true);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _httpManager.RemoveCache(_previousKey);
            _httpManager.RemoveCache(_currentKey);
            base.OnFormClosed(e);
        }
    }
}
