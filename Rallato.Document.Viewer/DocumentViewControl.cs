// The suite's own document viewer (not in the tree): shows the pages of a Document Center document, images
// zoomed (full page, page width or a percent), text, RTF and HTML as text, Office and PDF files by name with a
// button that opens them in their program; an optional bar of page thumbnails picks the page.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Common.ReportViewControl;
using Rallato.Common.WelvavelControl;
using Rallato.Imaging;
using Rallato.POAssist.Documents;

namespace Rallato.Document.Viewer
{
	public class DocumentViewControl : UserControl, IWelvavelPreview
	{
		private readonly ListView _pagesBar = new ListView { Dock = DockStyle.Left, Width = 110, View = View.LargeIcon, MultiSelect = false, HideSelection = false };
		private readonly ImageList _thumbnails = new ImageList { ImageSize = new Size(80, 80), ColorDepth = ColorDepth.Depth24Bit };
		private readonly Panel _imagePanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
		private readonly PictureBox _picture = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
		private readonly RichTextBox _text = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, Visible = false };
		private readonly Button _open = new Button { Dock = DockStyle.Top, Height = 28, Visible = false };
		private IDocument _document;
		private int _currentPage;
		private EZoomOptions _zoomState = EZoomOptions.ZoomFullPage;
		private int _zoomPercent = 100;

		public DocumentViewControl()
		{
			_pagesBar.LargeImageList = _thumbnails;
			_pagesBar.Visible = false;
			_pagesBar.SelectedIndexChanged += (s, e) =>
			{
				if (_pagesBar.SelectedIndices.Count == 1)
					CurrentPage = _pagesBar.SelectedIndices[0];
			};
			_imagePanel.Controls.Add(_picture);
			_imagePanel.Resize += (s, e) => LayoutPicture();
			_open.Click += (s, e) => OpenFile();
			Controls.Add(_imagePanel);
			Controls.Add(_text);
			Controls.Add(_open);
			Controls.Add(_pagesBar);
		}

		public event DataModifed DataModifiedEvent;

		/// <summary>The manager of the documents shown (told when an edited document is saved).</summary>
		public DocumentManager Manager { get; set; }

		public DockStyle InitialDockStyle => DockStyle.Fill;

		/// <summary>Whether the shown image may be edited (only an editable document's).</summary>
		public bool EditModeEnabled { get; set; }

		public bool ShowPagesBar
		{
			get { return _pagesBar.Visible; }
			set { _pagesBar.Visible = value; }
		}

		public EZoomOptions ZoomState
		{
			get { return _zoomState; }
			set { _zoomState = value; LayoutPicture(); }
		}

		public int ZoomPercent
		{
			get { return _zoomPercent; }
			set { _zoomPercent = Math.Max(1, value); LayoutPicture(); }
		}

		/// <summary>The page shown (0 for the first).</summary>
		public int CurrentPage
		{
			get { return _currentPage; }
			set
			{
				_currentPage = value;
				ShowPage();
			}
		}

		/// <summary>The document shown; null shows nothing.</summary>
		public IDocument Document
		{
			get { return _document; }
			set
			{
				_document = value;
				_currentPage = 0;
				FillPagesBar();
				ShowPage();
			}
		}

		public void SetData(object theData)
		{
			if (theData is DCDocumentAttachment)
				Document = ((DCDocumentAttachment)theData).Document;
			else
				Document = theData as IDocument;
		}

		public object DirectRequest(string key, object inputInfo)
		{
			return null;
		}

		private void FillPagesBar()
		{
			_pagesBar.Items.Clear();
			foreach (Image image in _thumbnails.Images)
				image.Dispose();
			_thumbnails.Images.Clear();
			if (_document == null || _document.DocumentFormat != EDocumentFormat.Image)
				return;
			int number = 0;
			foreach (IDocumentPage page in _document.DocumentPages)
			{
				using (Image image = LoadImage(page))
				{
					_thumbnails.Images.Add(image == null ? new Bitmap(80, 80) : ImageFilters.ThumbnailImage(image, 80, 80));
				}
				_pagesBar.Items.Add(new ListViewItem("Page " + (number + 1), number));
				number++;
			}
		}

		private static Image LoadImage(IDocumentPage page)
		{
			if (page.PageData is Image)
				return new Bitmap((Image)page.PageData);
			string file = page.PageData as string;
			return file != null && File.Exists(file) ? ImageImporter.SafeLoadImage(file) : null;
		}

		private void ShowPage()
		{
			Image old = _picture.Image;
			_picture.Image = null;
			old?.Dispose();
			_text.Visible = _open.Visible = false;
			_imagePanel.Visible = true;
			if (_document == null || _document.DocumentPages.Count == 0)
				return;
			IDocumentPage page = _document.DocumentPages[Math.Max(0, Math.Min(_currentPage, _document.DocumentPages.Count - 1))];
			switch (_document.DocumentFormat)
			{
				case EDocumentFormat.Image:
					_picture.Image = LoadImage(page);
					LayoutPicture();
					break;
				case EDocumentFormat.Word:
				case EDocumentFormat.Excel:
				case EDocumentFormat.PowerPoint:
					_imagePanel.Visible = false;
					_open.Text = "Open " + Path.GetFileName(page.PageData as string);
					_open.Visible = true;
					break;
				default:
					_imagePanel.Visible = false;
					string text = Convert.ToString(page.PageData);
					if (_document.DocumentFormat == EDocumentFormat.RTF && text.StartsWith(@"{\rtf", StringComparison.Ordinal))
						_text.Rtf = text;
					else
						_text.Text = text;
					_text.Visible = true;
					break;
			}
		}

		/// <summary>Fits the image into the panel (full page or page width) or scales it by ZoomPercent.</summary>
		private void LayoutPicture()
		{
			Image image = _picture.Image;
			if (image == null)
			{
				_picture.Size = Size.Empty;
				return;
			}
			Size area = _imagePanel.ClientSize;
			double scale;
			switch (_zoomState)
			{
				case EZoomOptions.ZoomPageWidth:
					scale = (double)Math.Max(1, area.Width - SystemInformation.VerticalScrollBarWidth) / image.Width;
					break;
				case EZoomOptions.ZoomPercent:
					scale = _zoomPercent / 100.0;
					break;
				default:
					scale = Math.Min((double)Math.Max(1, area.Width) / image.Width, (double)Math.Max(1, area.Height) / image.Height);
					break;
			}
			_picture.Size = new Size(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
			_picture.Location = new Point(Math.Max(0, (area.Width - _picture.Width) / 2), Math.Max(0, (area.Height - _picture.Height) / 2));
		}

		private void OpenFile()
		{
			string file = _document?.DocumentPages.Count > 0 ? _document.DocumentPages[0].PageData as string : null;
			if (file != null && File.Exists(file))
				Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
		}

		protected void OnDataModified(object info)
		{
			DataModifiedEvent?.Invoke(info);
		}
	}
}
