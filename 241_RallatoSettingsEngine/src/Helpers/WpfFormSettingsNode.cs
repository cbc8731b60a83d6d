using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Xml.Serialization;

namespace Rallato.SettingsEngine.Helpers
{
	/// <summary>
	/// Wpf form settings
	/// </summary>
	[XmlRoot("WpfFormSnS")]
	public class WpfFormSettingsNode : SettingsNode
	{
		internal const string FORM_NODE_KEY = "WPF_FORM_NODE_KEY";
		internal const string SIZE_LOCATION_KEY = "WPF_SIZELOC";
		internal const string FORM_STATE_KEY = "WPF_FORMSTATE";

		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public WpfFormSettingsNode()
		{
		}

		/// <summary>
		/// Position and maximized state are stored as separate items, so either can be saved alone.
		/// These settings are excluded from layouts. A factory rather than a constructor: the XML
		/// serializer looks at every constructor of the node types, and a Window parameter there
		/// needs WPF loaded to write any settings file (Mono has no WPF).
		/// </summary>
		internal static WpfFormSettingsNode FromWindow(Window window, bool savePosition, bool saveFormState)
		{
			var node = new WpfFormSettingsNode();
			var items = new SettingsArray();
			node.Key = FORM_NODE_KEY;
			node.Value = items;

			if (savePosition)
			{
				items.AddItem(GetFormSizeAndPlacement(window));
			}
			if (saveFormState)
			{
				items.AddItem(GetFormState(window));
			}
			
			node.UseInLayout = false;
			return node;
		}

		internal WpfFormSettingsNode(SettingsNode node)
		{
			var items = new SettingsArray();
			// The stored items are read and copied into a new array.
			var dictValue = (Dictionary<string, object>) ((Dictionary<string, object>) node.Value)["Items"];
			foreach (var kvp in dictValue)
			{
				items.AddItem(new SettingsNode(kvp.Key, kvp.Value, true));
			}

			this.Value = items;
		}
		#endregion

		internal void Apply(Window window)
		{
			try
			{
				if (this.Value != null)
				{
					var items = (SettingsArray) this.Value;
					// The string is RectangleF.ToString() output, e.g.
					// "{X=10,Y=20,Width=800,Height=600}", read back in X, Y, Width, Height order.
					var bounds = items.GetItem<string>(SIZE_LOCATION_KEY);

					if (bounds != null)
					{
						double left = ParseOutNextElement(ref bounds);
						double top = ParseOutNextElement(ref bounds);
						double width = ParseOutNextElement(ref bounds);
						double height = ParseOutNextElement(ref bounds);
						ApplyFormSizeAndPlacement(window, left, top, width, height);
						// Manual startup is set only when a position was restored, so the window's
						// own startup placement is kept otherwise.
						window.WindowStartupLocation = WindowStartupLocation.Manual;
					}
					bool maximized = false;
					// Only a stored true changes the state; false leaves the window's current
					// state as it is.
					if (items.TryGetItem<bool>(FORM_STATE_KEY, ref maximized))
					{
						if (maximized)
						{
							window.WindowState = WindowState.Maximized;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any failure, such as a malformed value, is logged and the window keeps its
				// existing placement.
				log.Error("An error was encounter attempting to apply form location and state : ", e);
			}
		}

		private double ParseOutNextElement(ref string s)
		{
			double numValue = 0.0;
			// Each call consumes one "key=value" pair up to ',' or '}'. A missing '=' or
			// terminator yields 0, which the size checks then raise.
			int idx1 = s.IndexOf('=');
			if (idx1 > 0)
			{
				s = s.Substring(idx1 + 1);
				int idx2 = s.IndexOfAny(new[] { ',', '}' });
				if (idx2 != -1)
				{
					string strValue = s.Substring(0, idx2);
					s = s.Substring(idx2 + 1);
					// Double.Parse uses the current culture, as does RectangleF.ToString when
					// saving.
					numValue = Double.Parse(strValue);
				}
			}
			return numValue;
		}

		private static SettingsNode GetFormState(Window window)
		{
			return new SettingsNode(FORM_STATE_KEY, window.WindowState == WindowState.Maximized, true);
		}

		private static SettingsNode GetFormSizeAndPlacement(Window window)
		{
			RectangleF size;
			if (window.WindowState == WindowState.Minimized ||
				window.WindowState == WindowState.Maximized)
			{
				// Maximized or minimized windows briefly switch to Normal so that the restored
				// bounds are saved, not the full-screen or iconic ones.
				WindowState ws = window.WindowState;
				window.WindowState = WindowState.Normal;
				RectangleF size1 = new RectangleF((float) window.Left, (float) window.Top,
				               (float) window.ActualWidth, (float) window.ActualHeight);
				window.WindowState = ws;
				size = size1;
			}
			else
				size = new RectangleF((float)window.Left, (float)window.Top,
				                          (float)window.ActualWidth, (float)window.ActualHeight);

			return new SettingsNode(SIZE_LOCATION_KEY, size.ToString(), true);
		}

		private static void ApplyFormSizeAndPlacement(Window window, double left, double top, double width, double height)
		{
			// Get these here as could change at runtime if different resolution?
			double screenBottom = SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight;
			// Bounds span the whole virtual desktop, so windows on any monitor are accepted.
			double screenRight = SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth;

			//Check Size
			if (width < window.MinWidth) width = window.MinWidth;
			// A zero size, even after applying the minimum, is raised to 10 so the window stays
			// visible.
			if (width == 0.0) width = 10.0;
			if (height < window.MinHeight) height = window.MinHeight;
			if (height == 0.0) height = 10.0;

			//Check Position
			if (left < SystemParameters.VirtualScreenLeft) left = SystemParameters.VirtualScreenLeft;
			else if (left > (screenRight - width)) left = screenRight - width;

			// Example: with a screen bottom of 1080 and height 600, a saved top of 700 becomes 480
			// so the window fits on screen. The size is settled first because these limits depend
			// on it.
			if (top < SystemParameters.VirtualScreenTop) top = SystemParameters.VirtualScreenTop;
			else if (top > (screenBottom - height)) top = screenBottom - height;

			window.Left = left;
			window.Top = top;
			window.Width = width;
			window.Height = height;
		}
	}
}
