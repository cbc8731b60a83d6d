using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Rallato.Controls
{
	/// <summary>
	/// The toolbar and indicator images of a form, read from one resource (.resx) by index: the
	/// resource's images in the order of their names, numbers by their value ("2" before "10").
	/// </summary>
	public class RallatoImageList
	{
		private readonly List<Image> images = new List<Image>();

		public int Count
		{
			get { return images.Count; }
		}

		public Image this[int index]
		{
			get { return images[index]; }
		}

		public void Load(ResourceManager resources)
		{
			Load(resources, Color.Empty);
		}

		/// <summary>
		/// Replaces the list with the resource's images; pixels of the given colour become transparent.
		/// </summary>
		public void Load(ResourceManager resources, Color transparentColor)
		{
			var named = new List<KeyValuePair<string, Image>>();
			ResourceSet set = resources.GetResourceSet(CultureInfo.InvariantCulture, true, true);
			foreach (DictionaryEntry entry in set)
			{
				if (entry.Value is Image image)
					named.Add(new KeyValuePair<string, Image>((string)entry.Key, image));
			}
			named.Sort((a, b) => CompareNames(a.Key, b.Key));

			images.Clear();
			foreach (var pair in named)
			{
				Bitmap bitmap = pair.Value as Bitmap;
				if (bitmap != null && !transparentColor.IsEmpty)
					bitmap.MakeTransparent(transparentColor);
				images.Add(pair.Value);
			}
		}

		private static int CompareNames(string a, string b)
		{
			if (int.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out int x) && int.TryParse(b, NumberStyles.Integer, CultureInfo.InvariantCulture, out int y))
				return x.CompareTo(y);
			return string.CompareOrdinal(a, b);
		}
	}
}
