// Stand-in: whether the tool's instances can be clicked, and the width of a combo or text box tool.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class SharedProps
	{
		private bool enabled = true;

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; owner.Changed(); }
		}

		public int Width { get; set; }
	}
}
