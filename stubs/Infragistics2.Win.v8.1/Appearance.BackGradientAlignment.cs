// Stand-in for Infragistics' Appearance (continued): the area the back gradient is laid over.
namespace Infragistics.Win
{
	public partial class Appearance
	{
		public GradientAlignment BackGradientAlignment { get; set; }
	}
}
