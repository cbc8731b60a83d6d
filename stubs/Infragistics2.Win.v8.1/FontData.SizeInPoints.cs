// Stand-in for Infragistics' FontData.SizeInPoints: the font size of an appearance, 0 for the default.
namespace Infragistics.Win
{
	public partial class FontData
	{
		public float SizeInPoints { get; set; }
	}
}
