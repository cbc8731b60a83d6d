// Stand-in for Infragistics' FontData: the font changes an Appearance asks for.
namespace Infragistics.Win
{
	public partial class FontData
	{
		public DefaultableBoolean Bold { get; set; } = DefaultableBoolean.Default;
	}
}
