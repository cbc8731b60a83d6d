/*
 * Bundles a media player's status labels, Infragistics buttons, and position trackbar with its
 * timer into three holder classes with public fields only; nothing here creates, wires or updates
 * these controls.
 */
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Rallato.Controls.Presenter
{ 
    /// <summary>
    /// Each field stays null until other code assigns a control to it.
    /// </summary>
    public class playerstatus
    {
        public Label presentation;
        public Label currentmedia;
        public Label position;
        public Label duration;
        public Label currentstatus;
    }

    public class playerbuttons
    {
        public UltraButton playButton;
        public UltraButton stopButton;
        public UltraButton prevButton;
        public UltraButton nextButton;
        public UltraButton rewindButton;
        public UltraButton ffButton;
        public UltraButton pauseButton;
    }

    public class playertrackcontrols
    {
        public TrackBar mediaposition;
        public Timer timer;
    }

}
