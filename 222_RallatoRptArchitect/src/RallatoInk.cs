/*
 * Pairs an ink object with a background image. It renders the ink strokes, optionally scaled, onto
 * a copy of that image, or returns that copy as bytes from ImageConverter, so the stored image
 * itself is never drawn on.
 */
using System.Drawing;

using Microsoft.Ink;

namespace Rallato.RptArchitect
{
	public class RallatoInk
	{
		private Image _image;
		private Ink _ink;

		public RallatoInk(Ink ink, Image image)
		{
			_image = image;
			_ink = ink;
		}

		public Image GetOverlaidImage(bool forChart)
		{
			if(_image == null || _ink == null) return null;
			Image tmpImage = (Image)_image.Clone();
			int width = tmpImage.Size.Width; 
			int height = tmpImage.Size.Height;
			Graphics g = Graphics.FromImage(tmpImage);
			Renderer r = new Renderer();
			if (forChart)
			{
				// The ink is scaled by the image width over 244 and the height over 368. For
				// example, a 488 by 736 image draws the strokes at twice their size.
				float multWidth = (float)width / 244f;
				float multHeight = (float)height / 368f;
				r.Scale(multWidth, multHeight);
			}

			r.Draw(g, _ink.Strokes);

			g.Dispose();
			return tmpImage;
		}

		public byte[] GetOverlayImageBytes(bool forChart)
		{

			if(_image == null || _ink == null) return null;

			byte[] imageBytes = null;

			Image tmpImage = GetOverlaidImage(forChart);

			imageBytes = new byte[tmpImage.Width * tmpImage.Height];

			System.Drawing.ImageConverter converter = new ImageConverter();
			imageBytes = (byte[])converter.ConvertTo(tmpImage, imageBytes.GetType());

			return imageBytes;
		}
	}
}
