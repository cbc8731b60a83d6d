// Stand-in for Welvavel's MappedImageRenderer: a cell renderer that maps an aspect's value to an image.
using System.Collections;
using System.Drawing;

namespace Rallato.Controls.Welvavel
{
	public class MappedImageRenderer
	{
		private readonly Hashtable _map = new Hashtable();

		/// <summary>Pairs of key and image, as the constructor's array lists them.</summary>
		public MappedImageRenderer(object[] keysAndImages)
		{
			for (int i = 0; i + 1 < keysAndImages.Length; i += 2)
			{
				_map[keysAndImages[i]] = keysAndImages[i + 1];
			}
		}

		/// <summary>The image for an aspect's value; null where the map has none.</summary>
		public Image GetImage(object key)
		{
			return key == null ? null : _map[key] as Image;
		}
	}
}
