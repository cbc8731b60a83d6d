using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;


namespace Rallato.Controls.Tx
{
    /// <summary>
    /// This Creation filter will prevent the Quickcustomize button from being created
    /// </summary>
    public class RallatoExplorerBarCreationFilter : IUIElementCreationFilter
    {
        #region Public Members

        public RallatoExplorerBarCreationFilter()
        {
        }

        public void AfterCreateChildElements(UIElement parent)
        {
            //do nothing
        }

        /// <summary>
        /// Returning false lets the default child elements still be created; the button is only
        /// detached from its parent's list.
        /// </summary>
        public bool BeforeCreateChildElements(UIElement parent)
        {
            // The Parent check avoids a null dereference when the button element has no parent to
            // remove it from.
            if (parent is NavigationOverflowQuickCustomizeButtonUIElement && parent.Parent != null)
            {
                //theres no API to hide the quickcustomize button so we have to remove it from the child elements 
                //of its parent (its required for it to work - just gets screwed up when we show it)
                parent.Parent.ChildElements.Remove(parent);
            }
            return false;
        }

        #endregion
    }
}
