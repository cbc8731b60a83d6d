/*
 * A Windows Forms PictureBox that also carries a BRATAVEXImageInfo record.
 */
using System.Windows.Forms;
using DrataLin.InformationObjects;

namespace DrataLin.Imaging
{
    class PreviewPictureBox : PictureBox
    {
        public BRATAVEXImageInfo ImageInfo { get; set; }
    }
}
