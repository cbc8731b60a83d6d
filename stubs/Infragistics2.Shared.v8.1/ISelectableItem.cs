// Stand-in for Infragistics' ISelectableItem: an item that knows whether it is selected.
namespace Infragistics.Shared
{
	public interface ISelectableItem
	{
		bool IsSelected { get; }
	}
}
