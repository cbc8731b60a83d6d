/*
 * Holds the settings for a welcome page: where its image goes, where its text goes, the text
 * itself and the image path. The image can be stretched or placed at one of nine positions, and
 * the text at one of the same nine. The two properties store and return their values unchanged.
 */
#region Using directives.

using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Rallato.Controls.Presenter;

#endregion Using directives.

namespace Rallato.Controls.Presenter
{
    public class WelcomePageInfo
    {
        public enum ImageLocation 
        { 
            Stretch,
            UpperLeft, 
            UpperCenter,
            UpperRight,
            MiddleLeft, 
            Center,
            MiddleRight,
            LowerLeft,
            LowerCenter,
            LowerRight
        };
        public enum TextLocation
        { 
            UpperLeft, 
            UpperCenter,
            UpperRight,
            MiddleLeft, 
            Center,
            MiddleRight,
            LowerLeft,
            LowerCenter,
            LowerRight
        };

        private TextLocation m_TextLocation = TextLocation.LowerLeft;
        /// <summary>
        /// Never assigned a start value, so it holds the enum's zero member, Stretch.
        /// </summary>
        private WelcomePageInfo.ImageLocation m_ImageLocation;

        public WelcomePageInfo.ImageLocation ImageLoc
        {
            get
            {
                return m_ImageLocation;
            }
            set
            {
                m_ImageLocation = value;
            }
        }

        public WelcomePageInfo.TextLocation TextLoc
        {
            get
            {
                return m_TextLocation;
            }
            // Any value, including an integer cast to the enum, is stored as given.
            set
            {
                m_TextLocation = value;
            }
        }

        /// <summary>
        /// Both strings start empty rather than null.
        /// </summary>
        public string m_WelcomPageText = string.Empty;
        public string m_ImgPath = string.Empty;
    }
}
