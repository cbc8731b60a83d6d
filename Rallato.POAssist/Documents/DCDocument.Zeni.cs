using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using Rallato.Common.Documents;
using Rallato.PORep.Documents;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// A document's packed page file: &lt;DocPath&gt;DocFiles\&lt;DocId / 1000&gt;\DC&lt;DocId, 7 digits&gt;.ZENI
    /// (the older ones .ZED), a zip archive with one image entry a page. The encryption under the Document
    /// Center password belongs to the native core (Rallato32), which is not rebuilt: the entries are kept
    /// as they are.
    /// </summary>
    public partial class DCDocument
    {
        private List<Image> _pages;

        /// <summary>Loads the document row docId through the manager.</summary>
        public DCDocument(DocumentManager manager, int docId) : this(new DCDocumentRecord(docId))
        {
            manager?.Track(this);
        }

        public string Description { get => record?.Description ?? string.Empty; set => record.Description = value; }

        public EDocumentFormat DocumentFormat => record?.DocumentFormat ?? EDocumentFormat.Undefined;

        /// <summary>The page file: the .ZED one where that exists, else the .ZENI one.</summary>
        public string ZFileName
        {
            get
            {
                // Joined with backslashes, as the export of bad files cuts the name at "\DocFiles\" and "\DC0".
                string stem = RegFuncs.GetDocPath().TrimEnd('\\', '/') + string.Format(@"\DocFiles\{0:D4}\DC{1:D7}", DocumentId / 1000, DocumentId);
                return File.Exists(stem + ".ZED") ? stem + ".ZED" : stem + ".ZENI";
            }
        }

        public bool ZedFileExists()
        {
            return File.Exists(ZFileName);
        }

        /// <summary>True when every page of the page file can be read as an image.</summary>
        public bool CanBeUnpacked()
        {
            try
            {
                ReleasePages();
                _pages = ReadPages(ZFileName);
                return _pages.Count > 0;
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
                return false;
            }
            finally
            {
                ReleasePages();
            }
        }

        /// <summary>Writes the pages back as they are (under the password now in force); true when all were saved.</summary>
        public bool DoSimpleZeniReEncrypt()
        {
            return Repack(null);
        }

        /// <summary>Writes every page back as a JPEG; true when all were saved.</summary>
        public bool ReCompressImages()
        {
            return Repack(ImageFormat.Jpeg);
        }

        internal void ReleasePages()
        {
            if (_pages == null) return;
            foreach (Image page in _pages) page.Dispose();
            _pages = null;
        }

        private static List<Image> ReadPages(string file)
        {
            var pages = new List<Image>();
            using (ZipArchive zip = ZipFile.OpenRead(file))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    using (Stream s = entry.Open())
                    using (var copy = new MemoryStream())
                    {
                        s.CopyTo(copy);
                        copy.Position = 0;
                        using (Image image = Image.FromStream(copy))
                        {
                            pages.Add(new Bitmap(image));
                        }
                    }
                }
            }
            return pages;
        }

        private bool Repack(ImageFormat format)
        {
            string file = ZFileName, temp = file + ".tmp";
            try
            {
                using (ZipArchive source = ZipFile.OpenRead(file))
                using (ZipArchive target = ZipFile.Open(temp, ZipArchiveMode.Create))
                {
                    foreach (ZipArchiveEntry entry in source.Entries)
                    {
                        using (Stream input = entry.Open())
                        {
                            if (format == null)
                            {
                                using (Stream output = target.CreateEntry(entry.FullName).Open()) input.CopyTo(output);
                                continue;
                            }
                            var copy = new MemoryStream();
                            input.CopyTo(copy);
                            copy.Position = 0;
                            using (Image image = Image.FromStream(copy))
                            using (Stream output = target.CreateEntry(Path.ChangeExtension(entry.FullName, ".jpg")).Open())
                            {
                                image.Save(output, format);
                            }
                        }
                    }
                }
                File.Copy(temp, file, true);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
                return false;
            }
            finally
            {
                if (File.Exists(temp)) File.Delete(temp);
            }
        }
    }
}
