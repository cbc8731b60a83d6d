using System.Collections;

namespace Img.Control
{
    /// <summary>
    /// The image pane that the chart (243) and the Presenter (187) place on their forms: the
    /// real pane over the imaging module, and the delegate of its "Add to Case Presentation
    /// Outline" event.
    /// </summary>
    public class ImagePane : RealImagePane
    {
        public delegate void AddToCasePresentationOutlineHandler(object o, ArrayList imageList, bool fromCaseOutline);
    }
}
