/*
 * File-name helpers. MakeFileNameLegit splits a path with TryParseFilePath, cleans only the name
 * part, then rejoins the directory and extension. MakeFileNameUnique appends " (n)" until the name
 * is absent from its directory listing.
 */
using System;
using System.IO;
using System.Linq;

namespace Rallato.Common.Helpers
{
	public static class PathHelper
	{
		private const int MAX_FILENAME_LENGTH = 200;

		public static string MakeFileNameLegit(this string fileName, char replaceChar = '_', int maxLength = MAX_FILENAME_LENGTH)
		{
			string fn = string.Empty;
			string ext = string.Empty;
			string dir = string.Empty;

			// When parsing throws, the whole input becomes the name and the directory and
			// extension stay empty.
			if (fileName.TryParseFilePath(out fn, out ext, out dir) == false)
			{
				fn = fileName;
			}

			if (string.IsNullOrWhiteSpace(fn))
			{
				fn = replaceChar.ToString();
			}
			else
			{
				// Punctuation, including '.', '-' and '_', and the platform's invalid file-name
				// characters are each replaced, so "a.b-c" becomes "a_b_c".
				foreach (char c in (@"{}[]!@#$%^&*()_+=`~\|,.<>?/-" + '"' + "';:" + new string(Path.GetInvalidFileNameChars())).Distinct())
				{
					fn = fn.Replace(c, replaceChar);
				}
			}

			if (fn.Length > maxLength)
			{
				// Only the bare name is cut, before the directory and extension are added back, so
				// the returned path can be longer than maxLength.
				fn = fn.Substring(0, Math.Max(maxLength, 0));
			}

			if (!string.IsNullOrWhiteSpace(dir))
			{
				fn = Path.Combine(dir, fn);
			}

			if (!string.IsNullOrWhiteSpace(ext))
			{
				fn = Path.ChangeExtension(fn, ext);
			}

			return fn;
		}

		public static string MakeFileNameUnique(this string fullFileName)
		{
			var fn = Path.GetFileNameWithoutExtension(fullFileName);
			var ext = Path.GetExtension(fullFileName);
			var dir = Path.GetDirectoryName(fullFileName);
			var uniqueFile = fullFileName;

			var files = Directory.GetFiles(dir);
			var counter = 1;
			// The listing is taken once and compared case-insensitively. The counter starts at 2,
			// so "report.pdf" becomes "report (2).pdf", then "report (3).pdf".
			var found = !files.Any(f => f.Equals(uniqueFile, StringComparison.OrdinalIgnoreCase));
			while (!found)
			{
				++counter;
				if (!found)
				{
					uniqueFile = string.Format("{0} ({1})", fn, counter);
					uniqueFile = uniqueFile + ext;
					uniqueFile = Path.Combine(dir, uniqueFile);
				}
				found = !files.Any(f => f.Equals(uniqueFile, StringComparison.OrdinalIgnoreCase));
			}

			return uniqueFile;
		}

		public static bool TryParseFilePath(this string path, out string fileName, out string extension, out string directory)
		{
			fileName = string.Empty;
			extension = string.Empty;
			directory = string.Empty;
			try
			{
				fileName = Path.GetFileNameWithoutExtension(path);
				extension = Path.GetExtension(path);
				directory = Path.GetDirectoryName(path);
				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}
	}
}
