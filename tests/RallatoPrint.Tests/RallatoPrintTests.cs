using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.ReportViewControl;
using RallatoPrint;
using Xunit;

namespace RallatoPrint.Tests
{
	// MouseHook and RallatoPrintDisplayOptions are internal to RallatoPrint, so they are reached by name.
	public class RallatoPrintTests
	{
		static readonly Assembly Print = typeof(MouseHookStruct).Assembly;

		static int Hook(object hook, int nCode, int msg, Point screen)
		{
			var s = new MouseHookStruct { pt = new POINT { x = screen.X, y = screen.Y } };
			IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(s));
			try
			{
				Marshal.StructureToPtr(s, p, false);
				return (int)hook.GetType().GetMethod("MouseHookProc").Invoke(hook, new object[] { nCode, new IntPtr(msg), p });
			}
			finally { Marshal.FreeHGlobal(p); }
		}

		[Fact]
		public void BlocksRightClickInsidePanelOnly()
		{
			using (var form = new Form())
			{
				var panel = new Panel { Size = new Size(100, 80) };
				form.Controls.Add(panel);
				form.Show();
				object hook = Activator.CreateInstance(Print.GetType("RallatoPrint.MouseHook"), panel);
				Point inside = panel.PointToScreen(new Point(10, 10));
				Assert.Equal(1, Hook(hook, 0, 0x0204, inside));
				Assert.Equal(0, Hook(hook, 0, 0x0201, inside));
				Assert.Equal(0, Hook(hook, 0, 0x0204, panel.PointToScreen(new Point(300, 300))));
				Assert.Equal(0, Hook(hook, -1, 0x0204, inside));
			}
		}

		[Fact]
		public void HoldsZoomAndThemeOptions()
		{
			var options = (ITheme)Activator.CreateInstance(Print.GetType("RallatoPrint.RallatoPrintDisplayOptions"));
			options.ThemeName = "Wide";
			var stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, options);
			stream.Position = 0;
			object copy = new BinaryFormatter().Deserialize(stream);
			Assert.Equal("Wide", copy.ToString());
			Assert.Equal(EThemeType.Invalid, ((ITheme)copy).ThemeType);
			Assert.Equal(EZoomOptions.ZoomPageWidth, copy.GetType().GetField("m_zoomOption").GetValue(copy));
			Assert.Equal(100, copy.GetType().GetField("m_zoomPercent").GetValue(copy));
		}
	}
}
