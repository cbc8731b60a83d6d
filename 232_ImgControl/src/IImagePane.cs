using BRIVINO.Interfaces.Voice;
using Infragistics.Win.UltraWinToolbars;

namespace Img.Control
{
    /// <summary>
    /// Contract for an image pane that can expose voice commands through an ImagePaneVoice.
    /// </summary>
    public interface IImagePane
    {
        /// <summary>
        /// Initialize the image pane
        /// </summary>
        void Init();

        /// <summary>
        /// Voice Extension
        /// </summary>
        ImagePaneVoice ipVoice { get; }

        /// <summary>
        /// Show a toolbar for the image pane
        /// </summary>
        void ShowToolbar();

        /// <summary>
        /// Turns the Add menu item on or off.
        /// </summary>
        void EnableAddMenuItem(bool enable);

        /// <summary>
        /// Shows the "Add to Case Presentation Outline" button.
        /// </summary>
        bool ShowAddToCasePresentationOutlineButton { get; set; }

        /// <summary>
        /// Enables or disables the "Add to Case Presentation Outline" button.
        /// </summary>
        bool EnableAddToCasePresentationOutlineButton { get; set; }

        /// <summary>
        /// Signifies that the Add menu item has been clicked on.
        /// </summary>
        event ImagePane.AddToCasePresentationOutlineHandler AddToCasePresentationOutline;

        //Voice
        /// <summary>
        /// Inject voice provider for voice functions
        /// </summary>
        /// <param name="vp"></param>
        void InitializeVoice(IVoiceProvider vp);
    }
}
