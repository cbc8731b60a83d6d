using System.Linq;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Img.Image;
using Microsoft.Win32;
using Rallato.Shared.Nondb;
using Xunit;

namespace Img.Control.Tests
{
    /// <summary>The image pane over the imaging module's stand-in (no images), driven by voice.</summary>
    public class ImagePaneTests
    {
        private class VoiceEngine : IVoiceProvider
        {
            public bool VoiceIsInitialized() { return true; }
            public IVoice Voice { get { return null; } }
            public void ActivateWindow(System.IntPtr handle) { }
        }

        [Fact]
        public void VoiceOffersWhatTheToolbarEnablesAndSetsTheThumbnailSize()
        {
            RegFuncs.WriteAppSettings("GENERAL", "DXIMAGE", 1);
            RegFuncs.WriteAppSettings("IMAGE", "VERSION", "5.0");
            try
            {
                ImagePane closed;
                using (var form = new Form())
                using (var pane = new ImagePane { Dock = DockStyle.Fill })
                {
                    closed = pane;
                    form.Controls.Add(pane);
                    pane.Init();
                    Assert.True(RallatoImage.Service.ImageIsInitialized);
                    pane.InitializeVoice(new VoiceEngine());

                    var offered = pane.ipVoice.GetSubVocab().Where(c => c.Show).Select(c => c.Item.Phrases[0]).ToList();
                    Assert.Contains("View Large Thumbnails", offered);
                    Assert.DoesNotContain("Clear Image Selection", offered);   // no images are selected

                    Command large = pane.ipVoice.GetSubVocab().Single(c => c.Item.Phrases[0] == "View Large Thumbnails");
                    object handled = typeof(ImagePaneVoice).GetMethod(large.HandlerName).Invoke(pane.ipVoice, new object[] { large, "ImagePane", "View Large Thumbnails" });
                    Assert.Equal(true, handled);
                    Assert.Equal(RallatoImage.ThumbnailSizeType.LargeThumbnail, RallatoImage.Service.ThumbnailSize);
                }
                // The closed pane is no longer told of the imaging module's changes.
                var told = (System.Delegate)typeof(RallatoImage).GetField("ViewBySelectedTeethChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(RallatoImage.Service);
                Assert.DoesNotContain(closed, told?.GetInvocationList().Select(h => h.Target) ?? Enumerable.Empty<object>());
            }
            finally
            {
                const string root = "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\";
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root + "GENERAL", true)) key?.DeleteValue("DXIMAGE", false);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root + "IMAGE", true)) key?.DeleteValue("VERSION", false);
            }
        }
    }
}
