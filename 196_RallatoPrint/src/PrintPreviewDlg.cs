using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rallato.Common.ReportViewControl;

namespace RallatoPrint
{
	/// <summary>
	/// Print preview window of the HTML reports: shows the document's view control with page,
	/// zoom and print buttons. While it is open, right clicks inside the preview are blocked by a
	/// mouse hook (MouseHook), so the viewer's own context menu does not come up.
	/// </summary>
	public class PrintPreviewDlg : Form
	{
		private delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		private static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
		[DllImport("user32.dll")]
		private static extern bool UnhookWindowsHookEx(int idHook);
		[DllImport("kernel32.dll")]
		private static extern int GetCurrentThreadId();

		private readonly ToolStrip m_toolStrip = new ToolStrip();
		private readonly ToolStripLabel m_pageLabel = new ToolStripLabel();
		private readonly Panel m_previewPanel = new Panel();
		private IPreviewableDoc m_document;
		private MouseHook m_mouseHook;
		private HookProc m_hookProc;
		private int m_hookHandle;

		public PrintPreviewDlg()
		{
			Text = "Print Preview";
			ClientSize = new Size(800, 900);
			StartPosition = FormStartPosition.CenterScreen;
			m_previewPanel.Dock = DockStyle.Fill;
			m_toolStrip.Items.Add("First Page", null, delegate { Navigate(v => v.FirstPage()); });
			m_toolStrip.Items.Add("Previous Page", null, delegate { Navigate(v => v.PreviousPage()); });
			m_toolStrip.Items.Add(m_pageLabel);
			m_toolStrip.Items.Add("Next Page", null, delegate { Navigate(v => v.NextPage()); });
			m_toolStrip.Items.Add("Last Page", null, delegate { Navigate(v => v.LastPage()); });
			m_toolStrip.Items.Add(new ToolStripSeparator());
			m_toolStrip.Items.Add("Whole Page", null, delegate { Navigate(v => v.ZoomState = EZoomOptions.ZoomFullPage); });
			m_toolStrip.Items.Add("Page Width", null, delegate { Navigate(v => v.ZoomState = EZoomOptions.ZoomPageWidth); });
			m_toolStrip.Items.Add(new ToolStripSeparator());
			m_toolStrip.Items.Add("Print", null, delegate { Navigate(v => v.Print()); });
			Controls.Add(m_previewPanel);
			Controls.Add(m_toolStrip);
			m_mouseHook = new MouseHook(m_previewPanel);
			Hook();
		}

		/// <summary>
		/// Shows the document's view control in the window; the caller then adds the report data
		/// to the document and processes it.
		/// </summary>
		public void AddDocument(IPreviewableDoc document)
		{
			m_document = document;
			IRptViewControl view = document.PreviewControl;
			view.ViewControl.Dock = DockStyle.Fill;
			m_previewPanel.Controls.Add(view.ViewControl);
			view.OnDocumentStateChanged += delegate { ShowPage(); };
			Shown += delegate { ShowPage(); };
		}

		/// <summary>
		/// Whether the shown document was sent to a printer.
		/// </summary>
		public bool CurrentDocumentPrinted()
		{
			return m_document != null && m_document.PreviewControl.DocumentPrinted;
		}

		/// <summary>
		/// Removes the mouse hook; with closing true the document's view is also taken out of the
		/// window, so closing it does not dispose the caller's document.
		/// </summary>
		public void Unhook(bool closing)
		{
			if (m_hookHandle != 0)
			{
				UnhookWindowsHookEx(m_hookHandle);
				m_hookHandle = 0;
			}
			if (closing)
			{
				m_previewPanel.Controls.Clear();
			}
		}

		private void Hook()
		{
			try
			{
				m_hookProc = m_mouseHook.MouseHookProc;
				m_hookHandle = SetWindowsHookEx(MouseHook.WH_MOUSE, m_hookProc, IntPtr.Zero, GetCurrentThreadId());
			}
			catch (Exception ex)
			{
				// No Windows hooks on this system: right clicks are not blocked.
				Console.WriteLine("Mouse hook not set: " + ex.Message);
			}
		}

		private void Navigate(Action<IRptViewControl> action)
		{
			if (m_document == null)
				return;
			action(m_document.PreviewControl);
			ShowPage();
		}

		private void ShowPage()
		{
			if (m_document != null)
			{
				IRptViewControl view = m_document.PreviewControl;
				m_pageLabel.Text = string.Format("Page {0} of {1}", view.CurrentPage, view.NumberOfPages);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			Unhook(true);
			base.OnFormClosed(e);
		}
	}
}
