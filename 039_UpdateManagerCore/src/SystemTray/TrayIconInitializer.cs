/*
 * Shows a Windows Forms tray icon from a WPF resource stream through one shared instance and runs
 * a supplied action on double-click. It also mirrors a WPF context menu into a Windows Forms menu
 * whose items raise the Click events of the WPF items.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using Forms = System.Windows.Forms;

namespace UpdateManager.Core.SystemTray
{
	public class TrayIconInitializer
	{
		#region Var
	   
		private static TrayIconInitializer _inst;
	    private readonly Forms.NotifyIcon _nIcon = new Forms.NotifyIcon();
	    private Action _clickAction;

		#endregion

		private TrayIconInitializer() { }

	    public static TrayIconInitializer Inst => _inst ?? (_inst = new TrayIconInitializer());

	    public void InitTrayIcon(StreamResourceInfo iconStream, string tooltip)
		{
			InitTrayIcon(iconStream, tooltip, null, null);
		}

		public void InitTrayIcon(StreamResourceInfo iconStream, string tooltip, ContextMenu menu, Action doubleClickAction)
		{
			// With a null stream nothing is set: no icon, tooltip, action or menu.
			if (iconStream != null)
			{
				_nIcon.Icon = new Icon(iconStream.Stream);
				_nIcon.Visible = true;

				_nIcon.Text = tooltip;
				
				_clickAction = doubleClickAction;
				_nIcon.DoubleClick += NIcon_Click;

				CreateMenuItems(menu);							
			}
		}

		private void NIcon_Click(object sender, EventArgs e)
		{
			_clickAction?.Invoke();
		}

		private void CreateMenuItems(ContextMenu menu)
		{
			if (menu == null)
				return;

			_nIcon.ContextMenuStrip = new Forms.ContextMenuStrip();

			// Only top-level MenuItem and Separator entries are copied; submenus and other item
			// types are skipped.
			foreach (var item in menu.Items)
			{
				if (item is MenuItem)
				{
					var menuItem = item as MenuItem;
					var ddItem = new Forms.ToolStripMenuItem();
					
					// Raising the routed Click event runs the handlers attached to the WPF item,
					// even though that WPF menu is never shown.
					ddItem.Click += (s, e) => menuItem.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));					
					// A non-string Header leaves the text null.
					ddItem.Text = menuItem.Header as string;
					_nIcon.ContextMenuStrip.Items.Add(ddItem);
				}
				else if (item is Separator)
				{
					_nIcon.ContextMenuStrip.Items.Add(new Forms.ToolStripSeparator());
				}
			}
		}
	}
}
