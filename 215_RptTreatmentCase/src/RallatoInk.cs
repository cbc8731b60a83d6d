using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Microsoft.Ink;
namespace RptTreatmentCase
{
	/// <summary>
	/// Draws ink strokes over an image.
	/// </summary>
	public class RallatoInk
	{
		private Image m_image;
		private Ink m_ink;
		public RallatoInk(Ink ink ,Image image)
		{
			//ink and image are the overlay
			m_image = image;
			m_ink = ink;
		}
		/// <summary>
		/// get image of picture with ink strokes drawn in it
		/// </summary>
		/// <returns></returns>
		public Image GetOverlaidImage(bool forChart)
		{
			if (m_image == null || m_ink == null)
			{
				return null;
			}			
			// The strokes are drawn on a copy, so the source image stays unmarked and the caller
			// owns the returned image.
			Image tempImage = (Image)m_image.Clone();			
			int imageWidth = tempImage.Size.Width;//width of picture
			int imageHeight = tempImage.Size.Height;//height of picture      			
			// create graphics object
			Graphics graph = Graphics.FromImage(tempImage);
			Renderer renderer = new Renderer();
			// In chart mode the strokes are scaled from a 244 by 368 space to the image size. A
			// 488 by 736 image gives a scale of 2.0 on both axes.
			if (forChart)
			{
				// The float divisor keeps the fraction: 300/244 gives about 1.23, not 1.
				float xScale = imageWidth/244.0f;
				float yScale = imageHeight/368.0f;
				renderer.Scale(xScale,yScale);
			}
			// draw strokes
			renderer.Draw(graph, m_ink.Strokes);
			graph.Dispose();	
			
			return tempImage;
		}
		/// <summary>
		/// returns a byte array of teeth image of the current item
		/// </summary>
		/// <returns></returns>
		public byte[] GetOverlayImageBytes(bool forChart)
		{
			// Returns null under the same rule as GetOverlaidImage, before any drawing is done.
			if (m_image == null || m_ink == null)
			{
				return null;
			}
			byte[] imageArr = null;
            Image consentImage = GetOverlaidImage(forChart);
			//convert it to image fromat			
			imageArr = new byte[consentImage.Width * consentImage.Height];            
			ImageConverter imageConverter = new ImageConverter();
			// ImageConverter produces the encoded image bytes that are returned.
			imageArr = (byte[])imageConverter.ConvertTo(consentImage, imageArr.GetType());
			consentImage.Dispose();
			return imageArr;
		}
	}
}
