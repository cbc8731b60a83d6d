using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Rallato.Common.Documents;
using Rallato.Document.SelectAttachment.AttachmentProviders;
using Rallato.POAssist.Documents;
using Xunit;

namespace Rallato.Document.SelectAttachment.Tests
{
    public class DCAttachmentProviderTests
    {
        /// <summary>
        /// The Document Center provider (as 013's broker loads it, just behind the signature check) hands the
        /// broker the page that an attachment key ("documentId-page") names; a key naming no page gives nothing.
        /// </summary>
        [Fact]
        public void GetDataGivesThePageThatTheKeyNames()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dcprov" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var files = new List<string>();
            foreach (Color color in new[] { Color.Red, Color.Blue })
            {
                string file = Path.Combine(dir, color.Name + ".png");
                using (var bitmap = new Bitmap(20, 10))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                        g.Clear(color);
                    bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                }
                files.Add(file);
            }
            var manager = new DocumentManager();
            var key = new DocumentAttachmentKey { Type = EAttachmentEntityType.Patient, ForiegnKey = 4000000 + (Guid.NewGuid().GetHashCode() & 0xffff) };
            DCDocumentAttachment attachment;
            Assert.Equal(Rallato.POAssist.EDBResult.Success, manager.CreateNewImageDocument(files, key, null, out attachment, "pano", EImageOrientation.Normal).Result);
            try
            {
                var provider = new DCAttachmentProvider();
                using (var page = (Bitmap)provider.GetData(attachment.Document.DocumentId + "-1"))
                {
                    Assert.Equal(Color.Blue.ToArgb(), page.GetPixel(5, 5).ToArgb());
                }
                Assert.Null(provider.GetData(attachment.Document.DocumentId + "-7"));
            }
            finally
            {
                attachment.Document.DbDelete(null);
                Directory.Delete(dir, true);
            }
        }
    }
}
