// Stand-in for Infragistics' GradientAlignment: what area a gradient is laid over.
namespace Infragistics.Win
{
	public enum GradientAlignment
	{
		Default = 0,
		Element = 1,
		Client = 2,
		Form = 3,
		Container = 4
	}
}
