// Stand-in for Infragistics' UltraToolTipManager and UltraToolTipInfo: the tooltips of controls, shown
// on hover through a plain WinForms ToolTip (text only; the image and title are not drawn).
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
	public class UltraToolTipInfo
	{
		public UltraToolTipInfo()
		{
		}

		public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
		{
			ToolTipText = toolTipText;
			Enabled = enabled;
		}

		public string ToolTipText { get; set; }

		/// <summary>False hides the control's tooltip; Default and True show it.</summary>
		public DefaultableBoolean Enabled { get; set; } = DefaultableBoolean.Default;
	}

	public class UltraToolTipManager : Component
	{
		private readonly ToolTip toolTip = new ToolTip();

		public UltraToolTipManager()
		{
		}

		public UltraToolTipManager(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		public ToolTipDisplayStyle DisplayStyle { get; set; } = ToolTipDisplayStyle.Standard;

		/// <summary>Replaces the control's tooltip with this one.</summary>
		public void SetUltraToolTip(Control control, UltraToolTipInfo toolTipInfo)
		{
			bool shown = toolTipInfo != null && toolTipInfo.Enabled != DefaultableBoolean.False;
			toolTip.SetToolTip(control, shown ? toolTipInfo.ToolTipText : null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				toolTip.Dispose();
			base.Dispose(disposing);
		}
	}
}
