using System ;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Represents an item in the Presenter playlist.  This includes flash
	/// movies, multimedia files, generic Rallato Help topics, and generic file
	/// items.
	/// </summary>
	public class PlayerItem
	{
		#region Const
		public const int NO_IMAGE_INDEX = -1 ; // No image for PlayerItem in Listview
		public const int NO_SPECIFIEDPOSITION = Int32.MaxValue ;	// the item has no default position
		#endregion

		/// <summary>
		/// Items start with image 8; NO_IMAGE_INDEX applies only when a caller sets it.
		/// </summary>
		private int m_imageIndex = 8 ; // Index of image associated with PlayerItem in ListView
		private EPlayerItemType m_eType;
		private EPlayerItemOrigin m_eOrigin;
		private string m_Description = string.Empty;
		private string m_Folder = string.Empty;
		private string m_File = string.Empty;
		/// <summary>
		/// Set by PlayerItemArray on Add or Insert. Before that it holds 0, the same value as the
		/// first key the array hands out.
		/// </summary>
		private int m_key;
		private int m_topicID;

		// the startup position of this playeritem in playlist
		private int m_VisiblePosition = NO_SPECIFIEDPOSITION ;

		#region CONSTRUCTOR/DESTRUCTORS

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PlayerItem()
		{
		}
		/// <summary>
		/// Get or set the ImageIndex.
		/// </summary>
		public int ImageIndex 
		{
			get 
			{
				return m_imageIndex ; 
			}
			set 
			{
				m_imageIndex = value ;
			}
		}
		/// <summary>
		/// Gets or sets the TopicID.
		/// </summary>
		/// <value>An <see cref="System.Int32"/> that represents the topic ID.</value>
		/// <remarks>Only applicable for <see cref="Rallato.Controls.Presenter.EPlayerItemOrigin.HELP_TOPIC"/>.</remarks>
		public int TopicID
		{
			get 
			{
				return m_topicID;
			}
			set 
			{
				m_topicID = value;
			}
		}

		#endregion

		#region PROPERTIES
		/// <summary>
		/// PlayerItem type, see enum EPlayerItemType
		/// </summary>
		public EPlayerItemType PlayerItemType
		{
			get { return m_eType; }
			set { m_eType = value; }
		}
		/// <summary>
		/// PlayerItem origin.  Typically launches internally, but 
		/// has the ability to be launched remotely.
		/// </summary>
		public EPlayerItemOrigin PlayerItemOrigin 
		{
			get { return m_eOrigin; }
			set { m_eOrigin = value; }

		}
		/// <summary>
		/// Key.
		/// </summary>
		public int Key
		{
			get { return m_key; }
			set { m_key = value; }
		}

		/// <summary>
		/// get/set the startup position of this item in the playlist
		/// </summary>
		public int VisiblePosition
		{
			get { return m_VisiblePosition; }
			set { m_VisiblePosition = value; }
		}
		/// <summary>
		/// Description
		/// </summary>
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}
		/// <summary>
		/// File
		/// </summary>
		public string File
		{
			get { return m_File; }
			set { m_File = value; }
		}
		/// <summary>
		/// Folder
		/// </summary>
		public string Folder
		{
			get { return m_Folder; }
			set { m_Folder = value; }
		}
		/// <summary>
		/// Read-only accesser for FilePath.  Combined Folder and File.
		/// </summary>
		public string FilePath
		{
			// A backslash is always inserted between the two parts: Folder "C:\Media" and File
			// "a.swf" give "C:\Media\a.swf", while a Folder that already ends in a backslash
			// yields a doubled one.
			get { return m_Folder + "\\" + m_File; }
		}
		#endregion
	}
}
