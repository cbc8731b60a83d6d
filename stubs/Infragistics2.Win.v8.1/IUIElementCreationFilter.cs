// Stand-in for Infragistics' IUIElementCreationFilter: a control asks it before and after it
// fills an element's child elements; BeforeCreateChildElements returning true keeps the control
// from creating them itself.
namespace Infragistics.Win
{
	public interface IUIElementCreationFilter
	{
		void AfterCreateChildElements(UIElement parent);

		bool BeforeCreateChildElements(UIElement parent);
	}
}
