using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Globalization;

namespace Automator.Utility
{
	/// <summary>
	/// Various helpful extensions.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// PNG is lossless, so the Base64 text decodes back to the same pixels.
		/// </summary>
		public static string ToBase64String(this Bitmap bitmap)
		{
		    string result;
			using (var ms = new MemoryStream())
			{
			    bitmap.Save(ms, ImageFormat.Png);
			    result = Convert.ToBase64String(ms.ToArray());
			}
		    return result;
		}

		/// <summary>
		/// Takes a comma delimited string of numbers and converts it into an int array.
		/// </summary>
		public static int[] FromStringToIntArray(this string arrayString)
		{
			// Null or empty gives an empty array. Empty entries are dropped, so "1,,2" gives {1,
			// 2}; a non-numeric entry throws FormatException.
			if (string.IsNullOrEmpty(arrayString))
			{
				return new int[] { };
			}
			string[] array = arrayString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			var result = new int[array.Length];
			for (var i = 0; i < array.Length; ++i)
			{
				result[i] = int.Parse(array[i], CultureInfo.InvariantCulture);
			}
			return result;
		}

		/// <summary>
		/// Takes a DateTime and converts it to milliseconds from Unix epoch.
		/// </summary>
		public static long ToEpochMilliseconds(this DateTime dateTime)
		{
			// The subtraction ignores Kind, so the value is taken as UTC exactly as it stands.
			var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return (long)(dateTime - epoch).TotalMilliseconds;
		}

		/// <summary>
		/// The bound is inclusive: a difference exactly equal to precision counts as equal.
		/// </summary>
		public static bool AlmostEquals(this double double1, double double2, double precision)
		{
			return (Math.Abs(double1 - double2) <= precision);
		}
	}
}
