using System.Windows.Forms;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Core.Ui.WinForms;
using Xunit;

namespace Brivino.Core.Ui.WinForms.Tests
{
    public class MessagePresenterTests
    {
        private static readonly MessageDetails Details = new MessageDetails
        {
            Title = "Card declined", Message = "The card was declined.", ActionStep = "Try another card."
        };

        // Clicks the named button of the message box once it is up; returns the buttons it saw.
        private static string[] Answer(string button)
        {
            var seen = new string[1];
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Form box = null;
                foreach (Form f in Application.OpenForms) box = f;
                foreach (Control c in box.Controls)
                    if (c is Button b)
                    {
                        seen[0] += "[" + b.Text.Replace("&", "") + "]";
                        if (b.Text.Replace("&", "") == button) b.PerformClick();
                    }
            };
            timer.Start();
            return seen;
        }

        [Fact]
        public void WarnAndQuestionReturnTheUsersChoice()
        {
            var presenter = new MessagePresenter();
            var seen = Answer("Cancel");
            Assert.Equal(BrivinoDialogResult.Cancel, presenter.DisplayWarnMessage(Details));
            Assert.Equal("[OK][Cancel]", seen[0]);

            seen = Answer("No");
            Assert.Equal(BrivinoDialogResult.No, presenter.WarnUserWithQuestion(Details));
            Assert.Equal("[Yes][No]", seen[0]);
        }

        [Fact]
        public void ErrorAndInfoShowOkOnly()
        {
            var presenter = new MessagePresenter();
            var seen = Answer("OK");
            presenter.DisplayErrorMessage(Details);
            Assert.Equal("[OK]", seen[0]);

            seen = Answer("OK");
            presenter.DisplayInfoMessage(new MessageDetails { Message = "Saved.", ActionStep = " " });
            Assert.Equal("[OK]", seen[0]);
        }

        [Fact]
        public void ConvertersMapByNumber()
        {
            Assert.Equal(MessageBoxButtons.YesNo, BrivinoToFormsConverter.Buttons(BrivinoMessageBoxButtons.YesNo));
            Assert.Equal(MessageBoxIcon.Warning, BrivinoToFormsConverter.Icon(BrivinoMessageBoxIcon.Warning));
            Assert.Equal(DialogResult.OK, BrivinoToFormsConverter.Result(BrivinoDialogResult.Ok));
            Assert.Equal(BrivinoDialogResult.Yes, FormsToBrivinoConverter.Result(DialogResult.Yes));
        }
    }
}
