using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Rallato.Imaging
{
	/// <summary>
	/// Static helpers that read images through short-lived streams so the files on disk are not
	/// left locked after loading.
	/// </summary>
	public static class ImageImporter
	{
		/// <summary>
		/// GDI+ property id for the embedded thumbnail data tag.
		/// </summary>
		private const int THUMBNAIL_DATA_PROPID = 0x501B;	//  defined in GdiPlusImaging.h

		private const int MAX_SIZE_OF_DISPLAYIMAGE = 3000;

		/// <summary>
		/// In-place image importer.  The file stream used to read the image data is disposed once the image has been loaded.
		/// </summary>
		/// <param name="fileName">
		///		Relative path for referencing the image data.
		/// </param>
		public static System.Drawing.Image SafeLoadImage(string fileName)
		{
			System.Drawing.Image image = null;

			// The file stream is disposed once its data has been copied into memory, so the file is not held open;
			// the image keeps the in-memory copy as its source stream.
			using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				MemoryStream memory = new MemoryStream();
				file.CopyTo(memory);
				memory.Position = 0;
				image = System.Drawing.Image.FromStream(memory);
			};

			return image;
		}

		/// <summary>
		/// Loads the image from the filename given.  If the images height or width is greater then 3000 pixels, then the 
		/// image will be resized to maintain appropriate aspect ratio.
		/// </summary>
		/// <param name="fileName">The path and filename to load from</param>
		/// <returns>returns an image created by a shadow-copying filestream, or null if the file is not found</returns>
		public static System.Drawing.Image SafeLoadDisplayImage(string fileName)
		{
			return SafeLoadDisplayImage(fileName, MAX_SIZE_OF_DISPLAYIMAGE);
		}

		/// <summary>
		/// Loads the image from the filename given.  If the images height or width is greater then maxDimension pixels, then the 
		/// image will be resized to maintain appropriate aspect ratio.
		/// </summary>
		/// <param name="fileName">The path and filename to load from.</param>
		/// <returns>returns an image created by a shadow-copying filestream, or null if the file is not found.</returns>
		public static System.Drawing.Image SafeLoadDisplayImage(string fileName, int maxDimension)
		{
			System.Drawing.Image outputImage = null;

			try
			{
				System.Drawing.Image inputImage = SafeLoadImage(fileName);

				// Only images larger than maxDimension on either side are resized; smaller ones
				// are returned as loaded.
				if (inputImage != null && (inputImage.Height > maxDimension || inputImage.Width > maxDimension))
				{
					outputImage = ImageFilters.ResizeImageMaintainAspectRatio(inputImage, maxDimension, maxDimension);
					// The resized copy is independent of the input, so the original can be
					// released here.
					inputImage.Dispose();
				}
				else
				{
					outputImage = inputImage;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error loading safe resize Image : " + ex.Message);
			}

			return outputImage;
		}

		public static System.Drawing.Image SafeGetThumbnailFromFile(string fileName, int Width, int Height)
		{
			System.Drawing.Image thumbnail = null;

			using (System.IO.FileStream fs = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read))
			using (System.Drawing.Image image = System.Drawing.Image.FromStream(fs))
			{
				// Width and Height are used as given, so the thumbnail is stretched if their ratio
				// differs from the source.
				thumbnail = image.GetThumbnailImage(Width, Height, null, IntPtr.Zero);
			}

			return thumbnail;
		}

		public static System.Drawing.Image GetThumbnailFromFile(string fileName, int maxSize)
		{
			try
			{
				// FromFile keeps the file open until the image is disposed, which the using block
				// does once the thumbnail exists.
				using (System.Drawing.Image img = System.Drawing.Image.FromFile(fileName))
				{
					return GetThumbnail(img, maxSize);
				}
			}
			catch
			{
				return null;
			}
		}

		public static System.Drawing.Image GetThumbnail(System.Drawing.Image img, int maxSize)
		{
			try
			{
				// The smaller ratio makes the longer side equal maxSize; for 4000x2000 with
				// maxSize 200, the ratio is 0.05 and the result is 200x100.
				double resizeRatio = CalculateResizeRatio(img.Width, img.Height, maxSize);
				int newHeight = (int)(img.Height * resizeRatio);
				int newWidth = (int)(img.Width * resizeRatio);

				return img.GetThumbnailImage(newWidth, newHeight, null, IntPtr.Zero);
			}
			catch
			{
				return null;
			}
		}


		/// <summary>
		/// A zero width or height gives an infinite ratio for that side, so Math.Min picks the
		/// other side's ratio.
		/// </summary>
		public static double CalculateResizeRatio(int actualWidth, int actualHeight, int desiredSize)
		{
			double wRatio = ((double)desiredSize / (double)actualWidth);
			double hRatio = ((double)desiredSize / (double)actualHeight);
			return Math.Min(wRatio, hRatio);
		}

		public static bool UnpackTiffPagesToFolder(string fileName, string path, int quality, int maxSize)
		{
			List<System.Drawing.Image> finalPagesForFile = LoadPagesFromTiffFile(fileName);

			// Pages are numbered from 1 and zero-padded to five digits, so the files sort in page
			// order by name.
			int currentPage = 1;
			foreach (System.Drawing.Image imageForPage in finalPagesForFile)
			{
				string outFileName = System.IO.Path.Combine(path, string.Format("{0:00000}.jpg", currentPage++));
				// Stops at the first page that fails to save, which leaves earlier pages already
				// written in the folder.
				if (!ImageExporter.SaveJPEGWithMaxSize(imageForPage, outFileName, quality, maxSize))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Unpacks a multi-page tiff file into a list of loose Image objects.  The Tiff file will be shadow copied and each
		/// page will be lifted out into it's own Image in the returned List.
		/// </summary>
		/// <param name="fileName">
		///		Relative path to the tiff file from which to extract the pages.
		/// </param>
		/// <returns>
		///		List of Image objects of the pages.
		/// </returns>
		public static ICollection<System.Drawing.Image> UnpackTiffPages(string fileName)
		{
			try
			{
				return LoadPagesFromTiffFile(fileName);
			}
			catch (Exception ex)
			{
				// Only a 32-bit process hands the work to the external helper; a 64-bit process
				// gives up and returns null.
				if (!Environment.Is64BitProcess)
				{
					Console.WriteLine("[W]Out of memory exception unpacking TIFF file.  Spawning off a 64 bit process to resize them. " + ex.Message);
					string tempDirectory = GetTemporaryDirectory();

					// Paths are quoted so that spaces in them survive as single arguments.
					string systemCall = "/tiff \"" + fileName + "\" \"" + tempDirectory + "\"";
					LaunchAppAndWait("Document.LIR.exe", systemCall);

					// The helper is expected to have written the pages into tempDirectory;
					// ParseDirectory throws if it wrote none.
					return ParseDirectory(tempDirectory);
				}
				else
				{
					Console.WriteLine("[E]Unable to unpack tiff files " + ex.Message);
					return null;
				}
			}
		}

		/// <summary>
		/// Load pages out of a Tiff file and store them into a list of images
		/// </summary>
		private static List<System.Drawing.Image> LoadPagesFromTiffFile(string fileName)
		{
			List<System.Drawing.Image> images = new List<System.Drawing.Image>();

			// Open TIFF file and find out how many pages we've got (notice the big using() block)
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			using (System.Drawing.Image originalImage = System.Drawing.Image.FromStream(fs))
			{
				int numPages = originalImage.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
				for (int p = 0; p < numPages; p++)
				{
					// Select current page and save it as a TIFF to out memory stream
					// because we can't do much with just an IntPtr
					originalImage.SelectActiveFrame(System.Drawing.Imaging.FrameDimension.Page, p);
					MemoryStream ms = new MemoryStream();
					originalImage.Save(ms, System.Drawing.Imaging.ImageFormat.Tiff);

					// New image from memory stream
					images.Add(System.Drawing.Image.FromStream(ms));
				}
			}

			return images;
		}

		private static ICollection<System.Drawing.Image> ParseDirectory(string path)
		{
			List<System.Drawing.Image> images = new List<System.Drawing.Image>();

			// Files are loaded in name order so the page order from the helper is kept.
			foreach (string filename in Directory.GetFiles(path).OrderBy(fn => fn.ToString()))
			{
				images.Add(ImageImporter.SafeLoadImage(filename));
			}

			// Deleting the temp directory
			try
			{
				// Pages are already loaded and their streams closed, so the files can be deleted.
				foreach (string f in Directory.GetFiles(path))
				{
					File.Delete(f);
				}
				Directory.Delete(path);
			}
			catch (Exception ex)
			{
				Console.WriteLine("[W]Unable to clean tempory Tiff folder. " + ex.Message);
			}

			if (images.Count == 0)
			{
				throw new Exception("No files where created by the LIR process");
			}

			return images;
		}

		private static void LaunchAppAndWait(string exeName, string args)
		{
			// The launcher is resolved through reflection at run time; First throws if no type
			// with that name exists in the assembly.
			MethodInfo inoMethod = Assembly.LoadFile(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Rallato.Shared.Nondb.DLL")).GetTypes()
				.First(t => t.Name.CompareTo("RallatoLauncherFuncs") == 0)
				.GetMethod("LaunchPelneroAppAndWait", BindingFlags.Static | BindingFlags.Public);

			if (inoMethod != null)
			{
				object[] parameters = { exeName, args };

				inoMethod.Invoke(null, parameters);
			}
		}

		private static string GetTemporaryDirectory()
		{
			// A random name keeps concurrent unpacks from sharing a folder.
			string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(tempDirectory);

			return tempDirectory;
		}

		/// <summary>
		/// Determines from its extension if a file is tif
		/// </summary>
		public static bool IsTIFFile(string fileName)
		{

			bool isTIFF = false;
			if (!string.IsNullOrWhiteSpace(fileName))
			{
				string testName = System.IO.Path.GetExtension(fileName);
				// Only the extension is checked, ignoring case; the file contents are never
				// examined.
				isTIFF = testName.Equals(".TIFF", StringComparison.OrdinalIgnoreCase) || testName.Equals(".TIF",StringComparison.OrdinalIgnoreCase);
			}

			return isTIFF;
		}



	}
}
