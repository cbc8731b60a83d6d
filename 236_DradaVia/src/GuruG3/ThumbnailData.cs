using System;
using System.Collections.Generic;
using System.Drawing;
using DradaVia.MedVisor;

namespace DradaVia.GuruG3
{
	/// <summary>
	/// One annotated snapshot of the tray: the marked-up preview, the unmarked base image, the media it
	/// came from (an Image or a movie file name) with its position, the caption, and the markup history
	/// (strokes and their pens) that MarkupVideo restores from it.
	/// </summary>
	internal class ThumbnailData
	{
		public Image PreviewImage;
		public Image BaseImage;
		public object Source;
		public long TimeStamp;
		public string DisplayName = "";
		public string Caption = "";
		public List<MarkupVideo.SketchData> Strokes;
		public List<Pen> Pens;
	}

	/// <summary>A snapshot handed to the host: its image and caption.</summary>
	public class ThumbnailRecord
	{
		public ThumbnailRecord(Image image, string caption)
		{
			Image = image;
			Caption = caption;
		}

		public Image Image { get; set; }
		public string Caption { get; set; }
	}

	/// <summary>Arguments of GuruG3.SnapshotSaved: the snapshot the host should keep.</summary>
	public class SaveSnapshotEventArgs : EventArgs
	{
		public SaveSnapshotEventArgs(ThumbnailRecord thumbnail)
		{
			Thumbnail = thumbnail;
		}

		public ThumbnailRecord Thumbnail { get; private set; }
	}
}
