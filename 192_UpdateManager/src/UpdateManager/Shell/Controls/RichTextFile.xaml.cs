/*
 * A RichTextBox that loads a file into its own document as RTF whenever its FileName property
 * changes, and reports the outcome through the nullable IsSuccessful, which stays null until a
 * load is attempted.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace UpdateManager.Shell.Controls
{
    internal class RichTextFile : RichTextBox
    {
        #region Public Static Properties
        /// <summary>
        /// Registered under the name FileName to match the FileName wrapper below; each change runs
        /// OnFileChanged.
        /// </summary>
        private static readonly DependencyProperty FileProperty =
            DependencyProperty.Register("FileName", typeof(string),
            typeof(RichTextFile), new PropertyMetadata(OnFileChanged));

        public static readonly DependencyProperty IsSuccessfulProperty =
            DependencyProperty.RegisterAttached("IsSuccessful", typeof(bool?),
            typeof(RichTextFile), new PropertyMetadata(null));
        #endregion Public Static Properties

        #region Public Properties
        public string FileName
        {
            get => (string)GetValue(FileProperty);
            set => SetValue(FileProperty, value);
        }

        public bool? IsSuccessful
        {
            get => (bool?)GetValue(IsSuccessfulProperty);
            set => SetValue(IsSuccessfulProperty, value);
        }
        #endregion Public Properties

        #region Private Methods
        private static void OnFileChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RichTextFile rtf = d as RichTextFile;
            if (rtf != null)
            {
                ReadFile(rtf);
            }
        }

        private static void ReadFile(RichTextFile rtf)
        {
            string file = rtf.FileName;
            FlowDocument doc = rtf.Document;
            // Only names ending in .txt, in any letter case, are read; null or other extensions,
            // such as log.rtf, leave the document and IsSuccessful unchanged.
            if (file != null && file.ToUpperInvariant().EndsWith(".TXT"))
            {
                try
                {
                    // The range covers the whole document, so the loaded content replaces whatever
                    // was shown before.
                    TextRange range = new TextRange(doc.ContentStart, doc.ContentEnd);
                    using (FileStream fStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        range.Load(fStream, DataFormats.Rtf);
                        fStream.Close();
                        rtf.IsSuccessful = true;

                        // The file is deleted after a successful load; if the delete throws, the
                        // catch sets IsSuccessful back to false even though the content is already
                        // shown.
                        File.Delete(file);
                    }
                }
                catch
                {
                    rtf.IsSuccessful = false;
                }
            }
        }
        #endregion Private Methods
    }
}
