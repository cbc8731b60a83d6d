// Stand-in for Touchless.Vision's CameraService and Camera: the video devices the machine names
// (/sys/class/video4linux/<dev>/name). Reading frames (DirectShow) is the device's part and is not rebuilt:
// GetCurrentImage gives none.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Touchless.Vision.Camera
{
	public class Camera
	{
		internal Camera(string name, string devicePath)
		{
			Name = name;
			DevicePath = devicePath;
		}

		public string Name { get; }

		public string DevicePath { get; }

		/// <summary>The camera's current frame; null when the device gives none (frames are not read here).</summary>
		public Bitmap GetCurrentImage()
		{
			return null;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public static class CameraService
	{
		public static IList<Camera> AvailableCameras
		{
			get
			{
				var cameras = new List<Camera>();
				const string root = "/sys/class/video4linux";
				if (Directory.Exists(root))
				{
					foreach (string dir in Directory.GetDirectories(root))
					{
						string nameFile = Path.Combine(dir, "name");
						string name = File.Exists(nameFile) ? File.ReadAllText(nameFile).Trim() : Path.GetFileName(dir);
						cameras.Add(new Camera(name, "/dev/" + Path.GetFileName(dir)));
					}
				}
				return cameras;
			}
		}
	}
}
