/*
 * Draws ink strokes over a copy of a background image and returns either the combined image or its
 * encoded bytes. The constructor only stores the ink and the image. GetOverlaidImage clones the
 * background and renders the strokes onto the clone. GetOverlayImageBytes calls it and converts
 * the result to a byte array. Both return null when either stored input is null, and the stored
 * background itself is never drawn on.
 */
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Drawing;
using Microsoft.Ink;

namespace RptSignatureImage
{
    /// <summary>
    /// This object handles combining the ink into the image bitmap background
    /// </summary>
    public class RallatoInk
    {
        private System.Drawing.Image m_image;
        private Microsoft.Ink.Ink m_ink; 
        /// <summary>
        /// This sets the ink in this object
        /// </summary>
        /// <param name="ink"></param>
        /// <param name="image"></param>
        public RallatoInk(Microsoft.Ink.Ink ink, System.Drawing.Image image)
        {
            m_image = image;
            m_ink = ink;
        }

        /// <summary>
        /// This gets the overlaid image
        /// </summary>
        /// <param name="forChart"></param>
        /// <returns></returns>
        public System.Drawing.Image GetOverlaidImage(bool forChart)
        {
            if (this.m_image == null || this.m_ink == null)
            {
                return null;
            }
            else
            {
                // Drawing on a clone keeps the stored background untouched, so repeated calls each
                // start from the same clean image.
                System.Drawing.Image image = (System.Drawing.Image)this.m_image.Clone();
                int imageWidth  = image.Size.Width;
                int imageHeight = image.Size.Height;
                Graphics g = Graphics.FromImage(image);
                Renderer r = new Renderer();
                if (forChart)
                {
                    // The strokes are scaled by the image size divided by 244 and 368; for
                    // example, a 488 by 736 image gives a scale of 2 on both axes.
                    float scaleX = (float)imageWidth  / (float)244;
                    float scaleY = (float)imageHeight / (float)368;
                    r.Scale(scaleX, scaleY);
                }
                r.Draw(g, m_ink.Strokes);
                g.Dispose();
                return image;
            }
        }

        public byte[] GetOverlayImageBytes(bool forChart)
        {
            if (this.m_image == null || this.m_ink == null)
            {
                return null;
            }
            else
            {
                byte[] imageBytes = null;
                System.Drawing.Image image = GetOverlaidImage(forChart);
                imageBytes = new byte[image.Width * image.Height];
                System.Drawing.ImageConverter IC = new System.Drawing.ImageConverter();
                imageBytes = (byte[])IC.ConvertTo(image, imageBytes.GetType());
                return imageBytes; 
            }
        } //end public byte[] GetOverlayImageBytes()
    }
}
