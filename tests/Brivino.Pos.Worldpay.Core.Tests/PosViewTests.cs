using System.Linq;
using System.Windows.Forms;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Gui.WinForms;
using Xunit;

namespace Brivino.Pos.Worldpay.Core.Tests
{
    [Collection("Worldpay")]
    public class PosViewTests
    {
        [Fact]
        public void WarningIsShownInAMessageBoxAndItsButtonIsTheAnswer()
        {
            new Host();
            string shown = null;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (o, e) =>
            {
                // The user reads the box (Mono draws its text, so only title and buttons are controls) and presses No.
                timer.Stop();
                var box = Application.OpenForms.Cast<Form>().Last();
                shown = box.Text + "|" + string.Join("|", All(box).Select(c => c.Text));
                All(box).OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick();
            };
            timer.Start();
            var answer = new MessagePresenter(new MessageView()).WarnUserWithQuestion(new MessageDetails { Title = "Practice", Message = "Remove the saved card?", ActionStep = "It cannot be charged again." });
            Assert.Equal("Practice|Yes|No", shown);
            Assert.Equal(BrivinoDialogResult.No, answer);
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }
}
