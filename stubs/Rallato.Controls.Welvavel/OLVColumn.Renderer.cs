// Stand-in for Welvavel's cell renderer slot of a column (OLVColumn.Renderer).
namespace Rallato.Controls.Welvavel
{
	public partial class OLVColumn
	{
		public object Renderer { get; set; }
	}
}
