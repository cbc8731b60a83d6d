using System.Drawing;
using Microsoft.Ink;

namespace Rallato.Imaging
{
	public class RallatoInk
	{
		private Image m_image;
		private Ink m_ink;
		public RallatoInk(Ink ink, Image image)
		{
			m_image = image;
			m_ink = ink;
		}

		public Image GetOverlaidImage(bool forChart)
		{
			if ((m_image == null)||(m_ink == null)) return null;
			Image result;

			result = (Image)m_image.Clone();

			int newImageWidth = result.Size.Width;
			int newImageHeight = result.Size.Height;

			Graphics g;

			g = Graphics.FromImage(result);

			Renderer renderer = new Renderer();
	
			//For those charts that are really tightly space, we need to
			//shrink the ink further. We already make the smallest
			//data entry space as small as we could while still
			//maintaining legibility.
			//For those chart images that are problematic, we 
			//shrink the ink down so that it fits within the
			//spaces.
			if (forChart) 
			{
				float xFactor = ((float)newImageWidth)/244f;
				float yFactor = ((float)newImageHeight)/368f;
				renderer.Scale(xFactor,yFactor);
			}

			renderer.Draw(g,m_ink.Strokes);

			g.Dispose();

			return result;
		}
		public byte[] GetOverlayImageBytes(bool forChart)
		{
			if((m_image == null)||(m_ink == null)) return null;

			byte[] inkbytes = null;

			Image overlaid = GetOverlaidImage(forChart);

			inkbytes = new byte[overlaid.Width * overlaid.Height];

			ImageConverter converter = new ImageConverter();

			inkbytes = (byte[])converter.ConvertTo(overlaid,inkbytes.GetType());

			return inkbytes;

		}
	}
}
