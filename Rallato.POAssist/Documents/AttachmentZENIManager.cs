using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Rallato.Common.Claims;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// Keeps the images of the attachments of one target type (claims, ...) as one packed (zip) document
    /// per target id, &lt;DocPath&gt;Attachments\&lt;target type&gt;\&lt;target id&gt;.zeni, one JPEG entry per
    /// attachment, named after the attachment's source and key (which stay when attachments move to
    /// another claim).
    /// </summary>
    public class AttachmentZENIManager : IAttachmentManager
    {
        private readonly string _folder;

        public AttachmentZENIManager(ElectronicAttachmentTarget target)
        {
            _folder = Path.Combine(RegFuncs.GetDocPath(), "Attachments", target.ToString());
        }

        public string GetDocumentFileName(int targetId)
        {
            return Path.Combine(_folder, targetId + ".zeni");
        }

        /// <summary>The stored size of the target's document in bytes; 0 when it has none.</summary>
        public double GetTotalFileSize(int targetId)
        {
            var file = new FileInfo(GetDocumentFileName(targetId));
            return file.Exists ? file.Length : 0;
        }

        /// <summary>Removes the target's document; true when none is left.</summary>
        public bool DeleteDocument(int key)
        {
            string name = GetDocumentFileName(key);
            try
            {
                if (File.Exists(name))
                {
                    File.Delete(name);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return !File.Exists(name);
        }

        /// <summary>Writes every image of the target's document into the folder; false when it has none or the write fails.</summary>
        public bool UnpackDocuments(int targetId, string folder)
        {
            string name = GetDocumentFileName(targetId);
            if (!File.Exists(name))
            {
                return false;
            }
            try
            {
                Directory.CreateDirectory(folder);
                using (ZipArchive zip = ZipFile.OpenRead(name))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        entry.ExtractToFile(Path.Combine(folder, entry.Name), true);
                    }
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>The attachment's image read into memory; null when the document does not hold it.</summary>
        public Image GetImageForAttachmentIntoMemoryStream(IAttachmentData data)
        {
            string name = GetDocumentFileName(data.TargetId);
            if (!File.Exists(name))
            {
                return null;
            }
            using (ZipArchive zip = ZipFile.OpenRead(name))
            {
                ZipArchiveEntry entry = zip.GetEntry(EntryName(data));
                if (entry == null)
                {
                    return null;
                }
                var memory = new MemoryStream();
                using (Stream stream = entry.Open())
                {
                    stream.CopyTo(memory);
                }
                memory.Position = 0;
                return Image.FromStream(memory);
            }
        }

        /// <summary>Stores the image (no side longer than maxSize) as the attachment's entry.</summary>
        public void AddImageFileToDocument(IAttachmentData data, Image image, int maxSize)
        {
            using (Image scaled = Scale(image, maxSize))
            {
                Update(data.TargetId, zip =>
                {
                    zip.GetEntry(EntryName(data))?.Delete();
                    using (Stream stream = zip.CreateEntry(EntryName(data)).Open())
                    {
                        scaled.Save(stream, ImageFormat.Jpeg);
                    }
                });
            }
        }

        /// <summary>Stores the image file (no side longer than maxSize) as the attachment's entry.</summary>
        public void AddImageFileToDocument(IAttachmentData data, string imageFile, int maxSize)
        {
            using (var memory = new MemoryStream(File.ReadAllBytes(imageFile)))
            using (Image image = Image.FromStream(memory))
            {
                AddImageFileToDocument(data, image, maxSize);
            }
        }

        /// <summary>Drops the attachment's entry from its target's document (nothing for a null attachment).</summary>
        public void RemoveItemFromDocument(IAttachmentData data)
        {
            if (data == null || !File.Exists(GetDocumentFileName(data.TargetId)))
            {
                return;
            }
            Update(data.TargetId, zip => zip.GetEntry(EntryName(data))?.Delete());
        }

        /// <summary>Hands the source target's document to the destination target.</summary>
        public bool MoveDocument(int sourceTargetId, int destinationTargetId)
        {
            if (!CopyDocument(sourceTargetId, destinationTargetId))
            {
                return false;
            }
            return DeleteDocument(sourceTargetId);
        }

        /// <summary>Copies the source target's document to the destination target (true when the source has none).</summary>
        public bool CopyDocument(int sourceTargetId, int destinationTargetId)
        {
            string source = GetDocumentFileName(sourceTargetId);
            if (!File.Exists(source))
            {
                return true;
            }
            File.Copy(source, GetDocumentFileName(destinationTargetId), true);
            return true;
        }

        private void Update(int targetId, Action<ZipArchive> change)
        {
            Directory.CreateDirectory(_folder);
            using (ZipArchive zip = ZipFile.Open(GetDocumentFileName(targetId), ZipArchiveMode.Update))
            {
                change(zip);
            }
        }

        /// <summary>The source and key, with what a file name can't hold written as %XX.</summary>
        private static string EntryName(IAttachmentData data)
        {
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '%', '/', '\\', ':' }).ToArray();
            var name = new StringBuilder();
            foreach (char c in data.AttachmentSource + "_" + data.AttachmentKey)
            {
                name.Append(Array.IndexOf(invalid, c) >= 0 ? "%" + ((int)c).ToString("X2") : c.ToString());
            }
            return name + ".jpg";
        }

        private static Image Scale(Image image, int maxSize)
        {
            double factor = Math.Min(1.0, Math.Min((double)maxSize / image.Width, (double)maxSize / image.Height));
            int width = Math.Max(1, (int)(image.Width * factor));
            int height = Math.Max(1, (int)(image.Height * factor));
            var scaled = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(scaled))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.Clear(Color.White);
                g.DrawImage(image, 0, 0, width, height);
            }
            return scaled;
        }
    }
}
