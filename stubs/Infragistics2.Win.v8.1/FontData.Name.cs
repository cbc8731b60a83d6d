// Stand-in for Infragistics' FontData.Name: the font family of an appearance, null for the default.
namespace Infragistics.Win
{
	public partial class FontData
	{
		public string Name { get; set; }
	}
}
