// Stand-in for the list view's row format arguments: a FormatRow handler sets UseCellFormatEvents to
// have FormatCell raised for the cells of that row alone.
namespace Rallato.Controls.Welvavel
{
	public partial class FormatRowEventArgs
	{
		public bool UseCellFormatEvents { get; set; }
	}
}
