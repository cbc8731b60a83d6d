using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Launcher;
using Rallato.Shared.Nondb;
using Xunit;
using Items = Launcher.ImageHighlighter.AppLauncherItems;

namespace AppLauncher.Tests
{
    public class LauncherTests
    {
        private static void Click(ImageHighlighter highlighter, Items item)
        {
            Rectangle bounds = highlighter.GetItemRectangle(item);
            Assert.False(bounds.IsEmpty);
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(highlighter,
                new object[] { new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0) });
        }

        private static ImageHighlighter HighlighterOf(Launcher.Launcher form)
        {
            return (ImageHighlighter)typeof(Launcher.Launcher).GetField("imageHighlighter1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void ClickingAnItemRaisesItsCall()
        {
            ImageHighlighter highlighter = new ImageHighlighter(false, true, false) { Size = new Size(800, 600) };
            Items? called = null;
            highlighter.CallCorrectApplication += item => called = item;
            Click(highlighter, Items.TimeClock);
            Assert.Equal(Items.TimeClock, called);
        }

        [Fact]
        public void DoorSwitchesTheRoomAndTheNextStartOpensThere()
        {
            uint homePage = RegFuncs.GetAppSettingsInt("General", "LauncherHomePage", 0);
            try
            {
                RegFuncs.WriteAppSettings("General", "LauncherHomePage", 0);
                using (Launcher.Launcher form = new Launcher.Launcher())
                {
                    ImageHighlighter highlighter = HighlighterOf(form);
                    Assert.True(highlighter.GetItemRectangle(Items.PatientChart).IsEmpty);
                    Click(highlighter, Items.OperatoryDoor);
                    Assert.False(highlighter.GetItemRectangle(Items.PatientChart).IsEmpty);
                    Assert.True(highlighter.GetItemRectangle(Items.OperatoryDoor).IsEmpty);
                }
                using (Launcher.Launcher next = new Launcher.Launcher())
                    Assert.False(HighlighterOf(next).GetItemRectangle(Items.ReceptionDoor).IsEmpty);
            }
            finally
            {
                RegFuncs.WriteAppSettings("General", "LauncherHomePage", (int)homePage);
            }
        }
    }
}
