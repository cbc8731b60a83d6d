/*
 * Wraps the native imaging library img.dll behind one lazily created shared object, pairing its
 * raw P/Invoke entry points with guarded properties and methods that the rest of the program
 * calls. Construction reads registry settings and loads indicator icons; InitImage then docks the
 * native module in a host window and records the initialized state that nearly every other member
 * checks through CanDoImaging before it touches the DLL. Assigning Patient and Chart subscribes to
 * their change events, pushes the patient record into the DLL, refreshes the image list and
 * redraws per-tooth image icons on the chart. Counts and selections flow back to listeners through
 * events such as ImageCountChanged and ImagesSelectedChanged, and TermImage frees the native
 * module so a later InitImage can start over.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using Guru;
using Rallato.POAssist;
using Rallato.Shared;
using Rallato.Shared.Nondb;
using Rallato.Common.Mouth;
using Rallato.Controls;

namespace Img.Image
{
	/// <summary>
	/// Direct access to the IMG module (IMG.DLL).
	/// </summary>
	public sealed class RallatoImage
    {
		//---------------------------------------------------------------
		//This class is a singleton
		//---------------------------------------------------------------
		//private construction
		private RallatoImage() { Initialize(); }
		//Singleton instance
		private class Image
		{
			/// <summary>
			/// The explicit static constructor stops the runtime from running the field initializer
			/// early, so the single instance, and with it the Initialize call, is created on the
			/// first read of Service.
			/// </summary>
			static Image(){}
			internal static readonly RallatoImage instance = new RallatoImage();
		}
		//Accessor
		public static RallatoImage Service { get { return RallatoImage.Image.instance; } }		
		//---------------------------------------------------------------
		//Defines.
		//---------------------------------------------------------------
		internal const string IMG_DLL = "img.dll";
		/// <summary>
		/// Fixed length of the inline path buffers in ImageAttachRec and ImageRequestParams; the
		/// marshaled layout depends on it, so the native records must use the same size.
		/// </summary>
		public const int MAX_PATH = 260;
		/// <summary>
		/// Compared with the registry IMAGE/VERSION value in Initialize; a lower version leaves
		/// ImageIsInstalled false even when the DXIMAGE flag is set.
		/// </summary>
		public const float MINIMUM_SUPPORTED_IMAGE_VERSION = 4.0F;

		public const int MAX_ALLOWED_ATTACHMENTS = 10;
		/// <summary>
		/// Sizes the Reserved array in ImageAttachRec and the alParam field of ImageRequestParams.
		/// </summary>
		public const int MAX_ALLOWED_IMAGE_ATTACHMENTS = 20;

		/// <summary>
		/// Same values, in the same order, as ImageToothStatusType, which DoGetToothStatus returns,
		/// for callers that work with plain ints.
		/// </summary>
		public const int IMG_HAS_INTRA_ONLY = 0;
		public const int IMG_HAS_XRAY_ONLY = 1;
		public const int IMG_HAS_BOTH = 2;
		public const int IMG_HAS_NONE = 3;

		public const int IMG_OPT_DENIMG = 0;		// From den\src\pch.h			
		public const int IMG_OPT_ACQUIRE = 1;		// From den\src\pch.h			
		public const int IMG_OPT_VIEW = 2;			// From den\src\pch.h			

		public enum ERallato2ImageRequestType
		{
			keInvalidImageRequestType			= 0,

			keRallato2Image_RequestVersion					= 0x01,
			keRallato2Image_RequestEAttachDlg				= 0x02,
			keRallato2Image_RequestIdFromPath				= 0x04,
			keRallato2Image_RequestImageInformation			= 0x06,
			keRallato2Image_RequestActivePatientUpdate		= 0x07,
		}
		//---------------------------------------------------------------
		// Dialogs that IMAGE_LaunchAttachmentSelectDlg opens.
		public enum IMG_DlgType
		{
			IMAGE_MULTISEL_DLG
		}
		//---------------------------------------------------------------

		//Our data.
		private bool m_Initialized;
		/// <summary>
		/// Set from the GENERAL/DXIMAGE registry flag; ImageIsInstalled also requires
		/// m_ImageVersionIsViable, so this flag alone is not enough.
		/// </summary>
		private bool m_ImageIsInstalled;
		/// <summary>
		/// Parsed with Convert.ToSingle from the IMAGE/VERSION registry string, "1.0" when absent;
		/// DoAcquirePhosphorPlate compares it against 4.5.
		/// </summary>
		private float m_ImageVersion;
		private bool m_ImageVersionIsViable;
		/// <summary>
		/// Loaded from and saved to the Image/ViewBySelectedTeeth registry value; while true, every
		/// chart selection change reruns the DLL's view-by-teeth query.
		/// </summary>
		private bool m_ViewBySelectedTeeth;
		/// <summary>
		/// Current patient; ValidPatient requires it to be non-null with a nonzero PatientId, and
		/// the Patient setter keeps its InfoChangedEvent subscribed while it is held.
		/// </summary>
		private Patient m_Patient;
		/// <summary>
		/// Chart whose SelectionChanged feeds OnSelectionChanged and whose tooth icons
		/// SetToothImageIndicators replaces as a whole.
		/// </summary>
		private IChartEngine m_Chart;
		/// <summary>
		/// Last selection count reported by the DLL, written only through SetImagesSelected so
		/// ImagesSelectedChanged fires on real changes only.
		/// </summary>
		private int m_ImagesSelected;
		/// <summary>
		/// Total images from GetImageCount; written through the private ImageCount property so
		/// ImageCountChanged fires only when the value differs.
		/// </summary>
		private int m_ImageCount;
		/// <summary>
		/// UNINITIALIZED before InitImage and after TermImage, NOT_INITIALIZED after an InitImage
		/// that returned a null handle, INITIALIZED after one that succeeded; the written -0 is
		/// plain 0.
		/// </summary>
		private enum EImageInitializedState
		{
			IMAGE_IS_UNINITIALIZED		= -1,
			IMAGE_IS_NOT_INITIALIZED	= -0,
			IMAGE_IS_INITIALIZED		= 1
		}
		/// <summary>
		/// Starts unset, so CanDoImaging is false and every guarded DLL call is skipped until
		/// InitImage succeeds.
		/// </summary>
		private EImageInitializedState m_ImageInitializedState = EImageInitializedState.IMAGE_IS_UNINITIALIZED;

		//RALLATO2IMAGE Codes
		public enum EImageRequestReturnCode						// matches enum in rallato2image.h for IMAGE_HandleImageRequest - ReturnValue
		{
			keUndefined_ImageRequestReturnCode		= 0,

			keUnsupported_ImageRequestReturnCode		= 1,
			keDBError_ImageRequestReturnCode			= 2,
			keGenericFail_ImageRequestReturnCode		= 3,
			keBadDependancy_ImageRequestReturnCode		= 4,
			keSuccess_ImageRequestReturnCode			= 5,
			keNoImagesAvialable4SelectedPatient			= 6
		}

		//When a user asks for image data, we will store what the most use
		//recently viewed teeth were.  That way we have a just in case situation.
		private EToothPosition[] m_SelectedToothPositions = new EToothPosition[]{};

		/// <summary>
		/// Cache behind ImageListDate; MinValue is what the getter returns whenever the list date
		/// cannot be queried.
		/// </summary>
		private DateTime m_ImageListDate = DateTime.MinValue;
		/// <summary>
		/// Initial tab from Image/DefaultTab; Initialize reads it again, and the ImageListType
		/// getter rereads it whenever the list is not showing.
		/// </summary>
		private ImageType m_ImageListType = (ImageType)(int)RegFuncs.GetAppSettingsInt("Image", "DefaultTab", 0);
		/// <summary>
		/// Last value given to ImageModule; stays NONE until that setter runs.
		/// </summary>
		private ModuleType m_ImageModule = ModuleType.NONE;
		/// <summary>
		/// Indicator icons loaded in Initialize; SetToothImageIndicators uses index 0 for teeth
		/// with x-rays and index 1 for teeth with intraoral images.
		/// </summary>
		private RallatoImageList m_ImgIndicators = new RallatoImageList();

		//---------------------------------------------------------------
		//Dllimport
		//Params are always in. we dont want changes made to these
		//---------------------------------------------------------------
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);
		//---------------------------------------------------------------
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			/// <summary>
			/// Win32 RECT layout; InitImage(Control) fills it with GetWindowRect, which reports
			/// screen coordinates, and hands it to the native InitImage as rClient.
			/// </summary>
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetThumbnailSize();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetThumbnailSize(int size);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetImageModule(int module);
		//---------------------------------------------------------------
		//Returns Date in REG_MS_TIME
		//convert value - Y * 0x00010000 + M * 0x00000100 + D
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint GetImageListDate();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetImageListDate(int date);
		//---------------------------------------------------------------
		//Table type toggle query.
		//TABLE_EDIT_MODE [1] OR
		//TABLE_THUMB_MODE [2] or
		//TABLE_EDIT_MODE_ASSISTED [3]
		//TABLE_EDIT_MODE_FULL [4]
		//The table can be such things as what ImgThumbnailDlg is
		//set to show.
		//Ex.  TABLE_THUMB_MODE will change the list to show generic
		//thumbs wheras TABLE_EDIT_MODE_ASSISTED will change to
		//a thumbnail view whose detail would be influenced by
		//program settings as to whether or not the list should
		//show extended detail.
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetImageTableType();
		//---------------------------------------------------------------	
		//Sets the Image Table type
		//[1] OR TABLE_EDIT_MODE - Edit mode.
		//[2] OR TABLE_THUMB_MODE - Thumbnail View
		//[3] OR TABLE_EDIT_MODE_ASSISTED	- Edit mode with extended detail(if so configured)
		//[4] OR TABLE_EDIT_MODE_FULL		- Edit mode with extended detail(if so configured)
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr SetImageTableType(int imageTableType);
		//---------------------------------------------------------------
		//Hmm an external app that wants to launch the IMG module.
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr ShowImageList(int lPatID);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void HideImageList();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool IsImageListShowing();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void ViewCurrentImage();
		//---------------------------------------------------------------		
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RefreshImageList(IntPtr wParam, IntPtr lParam);
		//---------------------------------------------------------------
		//hParent is the hwnd of the parent host form who is going to
		//contain the image module.
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr InitImage(IntPtr hParent,[In] ref RECT rClient, string praticeName);
		//---------------------------------------------------------------
		//Note:  call TermImage
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]				
		public static extern void FreeImage();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetToothImageStatus(short wTn);		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool AcquireIntraOralEnabled();		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void AcquireIntraOral(int lPatId, string ProvID);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool AcquireXrayEnabled();		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void AcquireXray(
			[In] int lPatid, 
			[In] string ProvID, 
			[In] string[] pToothNumberList, 
			[In] int nToothCount);		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool AcquirePlateEnabled();		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void AcquirePlate(
			[In] int lPatid, 
			[In] string ProvID, 
			[In] string[] pToothNumberList, 
			[In] int nToothCount);		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ViewImagesForTeethEnabled();		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void ViewImagesForTeeth(
			[In] int lPatid, 
			[In] string ProvID, 
			[In] string[] pToothNumberList, 
			[In] int nToothCount);		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool AssignTeethToImagesEnabled();		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void AssignTeethToImages(
			[In] int lPatid, 
			[In] string ProvID, 
			[In] string[] pToothNumberList, 
			[In] int nToothCount);		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool GetSelectedImagesEnabled();		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetSelectedImagesCount(
			[In] int lPatid, 
			[In] string ProvID);	
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool GetSelectedImagesInfo(
			[In, Out] IMAGE_INFO[] imagesInfo, 
			ref int count);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool GetMostRecentImagesEnabled();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetMostRecentImagesCount(
			[In] int lPatid, 
			[In] string ProvID);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool GetMostRecentImagesInfo(
			[In, Out] IMAGE_INFO[] imagesInfo,
			ref int count);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetImagesForTeethCount(
			[In] int lPatid, 
			[In] string ProvID, 
			[In] string[] pToothNumberList, 
			[In] int nToothCount);	
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool GetImagesForTeethInfo(
			[In, Out] IMAGE_INFO[] imagesInfo, 
			ref int count);
		//---------------------------------------------------------------		
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void GetImageFileInfo(
			int imageId, 
			[MarshalAs(UnmanagedType.LPStr)]StringBuilder name, 
			[MarshalAs(UnmanagedType.LPStr)]StringBuilder path);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SaveImageFileAsJPEG(
			[In] string szDestFileName, 
			[In] string szSourceFileName);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void GetImageAttributes(long imageId, ref IMAGE_INFO imageInfo);		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ClearImageSelectionEnabled();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void ClearImageSelection();		
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetImagePatient(int PatID);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetImageProvider(string ProvID);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void MoveImageWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
		//---------------------------------------------------------------
		//Returns img windows message - used to tell valdetia interface when
		//image wants to update broadcast/refresh.
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetImgRefreshMsg();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetImgImagesSelectedMsg();
	
		//---------------------------------------------------------------
		//these two provide access to image module messages.  00276
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetImgTableTypeRefreshMsg();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetImgDatesRefreshMsg();
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetupImage();				
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetImageCount();			
		//---------------------------------------------------------------	
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void HandleImageMessages([In] ref MSG msg);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int IMAGE_GetImageIdFromPath(string szPatientId, string szPath);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int IMAGE_LaunchAttachmentSelectDlg(
			int eSource, 
			string szPatientId, 
			[In, Out] int[] alSelectOutputIds);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int IMAGE_GetImageInfoFromImageId(
			string szPatientId, 
			int lImageId, 
			ref ImageAttachRec pImageInformation);
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetImgPatRec(IMG_PAT_REC aImgPatRec);	
		//---------------------------------------------------------------
		[DllImport(IMG_DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool IMAGE_MakeJpegCopy(int patientId, int lImageId, string szFileName, int nMaxX, int nMaxY);
		//---------------------------------------------------------------

		//---------------------------------------------------------------
		//Shared Structures
		//---------------------------------------------------------------
		[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
		public struct ImageAttachRec
		{
			/// <summary>
			/// Pack = 4 with CharSet.Ansi makes each char in Path marshal as one byte; the field
			/// order must match the native record that IMAGE_GetImageInfoFromImageId fills by
			/// reference.
			/// </summary>
			public int ToeId;
			// Array of characters corresponding to the path
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_PATH)]
			public char[] Path;
			// Orientation of the image: (0) for none, (1) for landscape, (2) for portrait
			public int Orientation;
			// Reserved for future use with expansion
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=MAX_ALLOWED_IMAGE_ATTACHMENTS)]
			public int[] Reserved;
		}
		//---------------------------------------------------------------
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct ImageRequestParams
		{
			public string	szGuidId;
			public int		lParam;
			public sbyte	cParam;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=MAX_PATH)]
			public char[]	acParam;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=MAX_ALLOWED_IMAGE_ATTACHMENTS)]
			public long		alParam;
			public string	szParam;
			public int		pVoidParam;
			public int		pVoidParam2;
		}
		//---------------------------------------------------------------
		public enum ImageType
		{
			/// <summary>
			/// REFRESH and NONE are negative, apart from the codes cast back from GetImageTableType
			/// and image records; the info lists drop ALL, MOVIES and TEMPLATES entries.
			/// </summary>
			REFRESH		= -2,
			NONE		= -1,
			ALL			= 0,
			ACUCAMPC	= 1,
			COSMETIC	= 2,
			XRAY		= 3,
			MOVIES		= 4,
			TEMPLATES	= 5,
			PHOTO_ID	= 6,
			OTHER		= 7,
			REFERENCE	= 8,
			XRAYIMAGE   = 9,
			TEMPLATE_SUBLIST = 10,
			UNASSIGNED  = 11,
		}
		//---------------------------------------------------------------
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct IMAGE_INFO2
		{
			/// <summary>
			/// Inline strings of 48 and 512 chars; the StringBuilders in the info lists are created
			/// with the same capacities for name and path.
			/// </summary>
			public int ID;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
			public string Name;
			public int Type;
			public int Datetime;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
			public string Filepath;	
		}
		//---------------------------------------------------------------
		public struct IMAGE_INFO
		{
			/// <summary>
			/// Three ints per element in default sequential layout; the Get...Info calls fill
			/// arrays of it in place and take the element count by reference, writing back the
			/// count the loops then use.
			/// </summary>
			public int ID;
			public int Type;
			public int Datetime;	
			/// <summary>
			/// The info lists preallocate every element with zeros through this constructor before
			/// handing the array to the DLL.
			/// </summary>
			public IMAGE_INFO(int id, int type, int datetime)
			{
				ID = id;
				Type = type;
				Datetime = datetime;
			}
		}
		//---------------------------------------------------------------
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct IMG_PAT_REC
		{
			/// <summary>
			/// Passed by value to SetImgPatRec; each ByValTStr field is copied into a fixed inline
			/// buffer that also holds the terminator, so longer text is cut, e.g. MI keeps one
			/// character.
			/// </summary>
			public int PatID;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=25)]
			public string LastName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=25)]
			public string FirstName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=2)]
			public string MI;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=15)]
			public string SS;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=5)]
			public string ProvID;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=100)]
			public string ProvName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=100)]
			public string PracticeName;
		}
		//---------------------------------------------------------------
		public enum ModuleType
		{
			/// <summary>
			/// Stored by ImageModule and passed to SetImageModule as its int value.
			/// </summary>
			NONE = -1,
			ADVANCED = 0,
			EZIO = 1,
			COSMETIC = 2,
			XRAY = 3,
			PED = 4,
			VIDCONF = 5,
			MOVIES = 6,
			SLIDE = 7,							
			NO_CHANGE = 8,
		}
		//---------------------------------------------------------------

		[StructLayout(LayoutKind.Sequential)]
		public struct MSG
		{
			/// <summary>
			/// Mirrors the Win32 MSG layout; HandleImageMessage fills hwnd, message, wParam and
			/// lParam and leaves time and the point at zero.
			/// </summary>
			public IntPtr hwnd;
			public int message;
			public IntPtr wParam;
			public IntPtr lParam;
			public int time;
			public int pt_x;
			public int pt_y;
		}

		public enum ThumbnailSizeType
		{
			/// <summary>
			/// Passed to SetThumbnailSize and cast back from GetThumbnailSize; MediumThumbnail is
			/// also what ThumbnailSize reports before imaging is initialized.
			/// </summary>
			SmallThumbnail = 1,
			MediumThumbnail = 2,
			LargeThumbnail = 3,
		}

		public enum ImageToothStatusType
		{
			/// <summary>
			/// Cast directly from GetToothImageStatus's int, so the values must stay 0 to 3 in this
			/// order; SetToothImageIndicators maps each to icons.
			/// </summary>
			HAS_INTRAORAL = 0,
			HAS_XRAY = 1,
			HAS_BOTH = 2,
			HAS_NONE = 3
		}

		/// <summary>
		/// Read-only snapshot of one image, built by the info lists from an IMAGE_INFO entry plus
		/// the name and path text returned by GetImageFileInfo.
		/// </summary>
		public class ImageInfo
		{
			private int					m_Id;
			private ImageType			m_Type;
			private string				m_Name;
			private ImageDateTime		m_Datetime; 
			private string				m_Filepath;
			//
			public ImageInfo(int id, int type, int datetime, string filename, string filepath)
			{
				m_Id			= id;
				// The DLL's code is cast without a range check, so an unknown number becomes an
				// unnamed ImageType value and passes the list filters.
				m_Type			= (ImageType)type;
				m_Name			= filename;
				// The int is reinterpreted as unsigned seconds, e.g. 86400 becomes one day after
				// the 1970 base; a negative int wraps to a large unsigned value.
				m_Datetime		= new ImageDateTime((uint)datetime);
				m_Filepath		= filepath;
			}
			public int Id	
			{
				get
				{
					return m_Id;
				}
			}
			public ImageType Type
			{
				get
				{
					return m_Type;
				}
			}
			public string Name
			{
				get
				{
					return m_Name;
				}
			}
			public DateTime DateTime
			{
				get
				{
					return m_Datetime.DateTime;
				}
			}
			public string Filepath
			{
				get
				{
					return m_Filepath;
				}
			}		
		}

		/// <summary>
		/// Holds one DateTime; the uint constructor counts its value as seconds from midnight at
		/// the start of 1970 with no time zone adjustment.
		/// </summary>
		public class ImageDateTime
		{
			private DateTime		m_DateTime;
			//
			public ImageDateTime()
			{
				m_DateTime = DateTime.MinValue;
			}
			public ImageDateTime(uint time_t)
			{
				m_DateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(time_t);
			}
			public ImageDateTime(DateTime datetime)
			{
				m_DateTime = datetime;
			}
			public DateTime DateTime
			{
				get
				{
					return m_DateTime;
				}
				set
				{
					if (m_DateTime == value)
						return;
					m_DateTime = value;
				}
			}
		}

		/// <summary>
		/// Raised by PatientChanged after every clear, new or changed patient; the patient passed
		/// can be null after the Patient setter was given null.
		/// </summary>
		public delegate void ImagePatientChangedHandler(object o, Patient patient);
		public event ImagePatientChangedHandler ImagePatientChanged;

		/// <summary>
		/// Raised only when the stored selection count actually changes, through SetImagesSelected.
		/// </summary>
		public delegate void ImagesSelectedChangedHandler(object o, int imagesSelected);
		public event ImagesSelectedChangedHandler ImagesSelectedChanged;

		/// <summary>
		/// Raised on every chart selection change and with 0 when the patient is cleared, even when
		/// the count is unchanged.
		/// </summary>
		public delegate void TeethSelectedChangedHandler(object o, int teethSelected);
		public event TeethSelectedChangedHandler TeethSelectedChanged;

		/// <summary>
		/// Raised by the ImageCount setter only when the total differs; the int passed is the new
		/// total of images, whatever the parameter is named.
		/// </summary>
		public delegate void ImageCountChangedHandler(object o, int imagesSelected);
		public event ImageCountChangedHandler ImageCountChanged;

		/// <summary>
		/// Raised by the ViewBySelectedTeeth setter after the registry write and before the DLL
		/// view query runs.
		/// </summary>
		public delegate void ViewBySelectedTeethChangedHandler(object o, bool viewBySelectedTeeth);
		public event ViewBySelectedTeethChangedHandler ViewBySelectedTeethChanged;

		#region Initialization
		/// <summary>
		/// Runs from the private constructor; the m_Initialized guard keeps a second call from
		/// reloading settings and icons. Only DLL-load exceptions are caught around the install and
		/// version reads, and after one of them the installed and viable flags stay false while the
		/// tab, view mode and icons below still load.
		/// </summary>
		private void Initialize()
		{
			if (!m_Initialized)
			{
				try
				{
					m_ImageIsInstalled = RegFuncs.GetAppSettingsInt("GENERAL", "DXIMAGE", 0) != 0;
					string version = RegFuncs.GetAppSettingsString("IMAGE", "VERSION", "1.0");
					m_ImageVersion = Convert.ToSingle(version);
					// e.g. "4.5" parses to 4.5 and passes the 4.0 minimum; the default "1.0"
					// fails, so ImageIsInstalled stays false.
					m_ImageVersionIsViable = m_ImageVersion >= MINIMUM_SUPPORTED_IMAGE_VERSION;
				}
				catch (DllNotFoundException e)
				{
					Console.WriteLine(e.ToString());
				}
				catch (EntryPointNotFoundException e)
				{
					Console.WriteLine(e.ToString());
				}
				m_ImageListType = (ImageType)(int)RegFuncs.GetAppSettingsInt("Image", "DefaultTab", 0);
				m_ViewBySelectedTeeth = RegFuncs.GetAppSettingsBool("Image", "ViewBySelectedTeeth", m_ViewBySelectedTeeth);
				ResourceManager resources = new ResourceManager("Img.Image.ImgIndicators", Assembly.GetExecutingAssembly());
				// Loads the indicator icons used by SetToothImageIndicators from the ImgIndicators
				// resources embedded in this assembly.
				m_ImgIndicators.Load(resources, Color.Silver);
				m_Initialized = true;
			}
		}
		public bool ImageIsInstalled
		{
			get
			{
				// True only when the registry flag is set and the version meets the minimum; it
				// says nothing about whether the DLL has been initialized, which
				// ImageIsInitialized tracks.
				return m_ImageIsInstalled && m_ImageVersionIsViable;
			}
		}
		public float ImageVersion
		{
			get
			{
				return m_ImageVersion;
			}
		}
		/// <summary>
		/// Exactly one of the three state properties is true at any time, since each compares the
		/// single state field against one value.
		/// </summary>
		public bool ImageIsUninitialized
		{
			get
			{
				return m_ImageInitializedState == EImageInitializedState.IMAGE_IS_UNINITIALIZED;
			}
		}
		public bool ImageIsInitialized
		{
			get
			{
				return m_ImageInitializedState == EImageInitializedState.IMAGE_IS_INITIALIZED;
			}
		}
		public bool ImageIsNotInitialized
		{
			get
			{
				return m_ImageInitializedState == EImageInitializedState.IMAGE_IS_NOT_INITIALIZED;
			}
		}
		public int ImagesSelected
		{
			get
			{
				return m_ImagesSelected;
			}
		}
		/// <summary>
		/// Length of the stored chart positions, not of the strings SelectedTeeth yields, which can
		/// be fewer when some positions map to empty text.
		/// </summary>
		public int TeethSelected
		{
			get
			{
				return m_SelectedToothPositions.Length;
			}
		}
		/// <summary>
		/// Only notifies listeners; m_SelectedToothPositions, which TeethSelected reads, is left as
		/// it is.
		/// </summary>
		private void SetTeethSelected(int teethSelected)
		{
			if (TeethSelectedChanged != null)
				TeethSelectedChanged(this, teethSelected);
		}
		public int NumberOfImages
		{
			get
			{
				return m_ImageCount;
			}
		}
		/// <summary>
		/// Private so that every count update goes through the change check and the event.
		/// </summary>
		private int ImageCount
		{
			get
			{
				return m_ImageCount;
			}
			set
			{
				if (m_ImageCount != value)
				{
					m_ImageCount = value;
					if (ImageCountChanged != null)
						ImageCountChanged(this, m_ImageCount);
				}
			}
		}
		/// <summary>
		/// The main gate checked by most members: true only after a successful InitImage and before
		/// TermImage.
		/// </summary>
		public bool CanDoImaging()
		{
			return ImageIsInitialized;
		}
		/// <summary>
		/// Docks the native module inside the control: reads the control's window rectangle and the
		/// practice title, calls the DLL's InitImage and records success when it returns a non-null
		/// handle. Must run before any guarded member does work; returns whether the module is now
		/// initialized.
		/// </summary>
		public bool InitImage(Control control)
		{
			if (control.Handle != IntPtr.Zero)
			{
				RECT rect = new RECT();
				GetWindowRect(control.Handle, ref rect);
				// A null practice title becomes an empty string, so the DLL always receives a
				// string.
				string practiceName = RallatoSysCache.Practice.Title ?? "";
				IntPtr result = InitImage(control.Handle, ref rect, practiceName);
				// A null handle moves the state to NOT_INITIALIZED, distinct from never tried; a
				// later call can still reach INITIALIZED.
				m_ImageInitializedState = (result != IntPtr.Zero) ? EImageInitializedState.IMAGE_IS_INITIALIZED : EImageInitializedState.IMAGE_IS_NOT_INITIALIZED;
				if (ImageIsInitialized)
					Console.WriteLine("Code to initialize selected teeth not set");
			}
			return ImageIsInitialized;
		}
		/// <summary>
		/// Frees the native module only when initialized and resets to UNINITIALIZED; after a
		/// failed init the state stays NOT_INITIALIZED and FreeImage is not called.
		/// </summary>
		public void TermImage()
		{
			if (ImageIsInitialized)
			{
				FreeImage();
				m_ImageInitializedState = EImageInitializedState.IMAGE_IS_UNINITIALIZED;
			}
		}
		public bool CanDoSetupImage
		{
			get
			{
				return CanDoImaging();
			}
		}
		public void DoSetupImage()
		{
			if (CanDoSetupImage)
				SetupImage();
		}
		/// <summary>
		/// Copies the WinForms message fields into the native MSG layout and hands it to the DLL's
		/// message handler by reference.
		/// </summary>
		public void HandleImageMessage(ref Message message)
		{
			MSG msg = new MSG();
			msg.hwnd = message.HWnd;
			msg.message = message.Msg;
			msg.wParam = message.WParam;
			msg.lParam = message.LParam;
			HandleImageMessages(ref msg);
		}
		#endregion
			
		public IChartEngine Chart
		{
			get
			{
				return m_Chart;
			}
			set
			{
				// Moves the SelectionChanged subscription to the new chart, then pushes its
				// current selection through OnSelectionChanged and repaints the image icons; null
				// only unsubscribes from the old chart, and assigning the same chart does nothing.
				if (m_Chart != value)
				{
					if (value == null)
					{
						m_Chart.SelectionChanged -= new SelectionChangedHandler(OnSelectionChanged);
						m_Chart = value;
					}
					else if (m_Chart == null)
					{
						m_Chart = value;
						value.SelectionChanged += new SelectionChangedHandler(OnSelectionChanged);
						// Seeds m_SelectedToothPositions from the new chart's current selection so
						// TeethSelected matches it without waiting for the first change event.
						OnSelectionChanged(m_Chart.SelectedToothPositions);											
						//
						SetToothImageIndicators();
					}
					else
					{
						// Swapping one chart for another moves the handler from the old chart to
						// the new one.
						m_Chart.SelectionChanged -= new SelectionChangedHandler(OnSelectionChanged);
						m_Chart = value;
						value.SelectionChanged += new SelectionChangedHandler(OnSelectionChanged);
						OnSelectionChanged(m_Chart.SelectedToothPositions);					
						//
						SetToothImageIndicators();
					}
				}			
			}
		}		
		/// <summary>
		/// Stores the chart selection, reruns the view-by-teeth query when that mode is on, then
		/// always reports the new count through TeethSelectedChanged.
		/// </summary>
		private void OnSelectionChanged(EToothPosition[] selection)
		{			
			m_SelectedToothPositions = selection;			
			//
			if (m_ViewBySelectedTeeth)
				DoViewImagesForTeeth(SelectedTeeth);
			SetTeethSelected(m_SelectedToothPositions.Length);
		}
		/// <summary>
		/// Turns stored chart positions into tooth strings for the DLL: each position is resolved
		/// to a tooth number by the patient's dentition state at the progress filter's ToDate, then
		/// to text, and empty strings are dropped. Returns an empty array when imaging is off, the
		/// patient is not valid or nothing is selected.
		/// </summary>
		private string[] SelectedTeeth
		{
			get
			{
				ArrayList selectedTeeth = new ArrayList();
				if (CanDoImaging() && ValidPatient && m_SelectedToothPositions.Length > 0)
				{
					Rallato.POAssist.Progress.ProgressFilter progFilter = 
						new Rallato.POAssist.Progress.ProgressFilter(m_Patient.Progress.Items);
					DentitionState state;
					ERallatoToothNumber tooth;								
					for(int i=0; i<m_SelectedToothPositions.Length; ++i)
					{
						short eIdentifier = (short)m_SelectedToothPositions[i];					
						state = m_Patient.Progress.Dentition.GetDentitionState((EToothPosition)eIdentifier, progFilter.ToDate); 
						tooth = ((EToothPosition)eIdentifier).RallatoToothNumber(state);															
						string toothString = Rallato.POAssist.Progress.Mouth.MouthFilter.GetToothString(tooth);
						if (toothString.Length > 0)
							selectedTeeth.Add(toothString);
					}
				}
				//
				return (string[])selectedTeeth.ToArray(typeof(string));
			}
		}					
		public Patient Patient
		{
			get
			{
				return m_Patient;
			}
			set
			{
				// Keeps one InfoChangedEvent subscription, on the held patient. Null unsubscribes
				// and clears the image state; a first or replacement patient goes to the DLL when
				// IsValid is true and is cleared otherwise. Assigning the same instance does
				// nothing.
				if (m_Patient != value)
				{
					if (value == null)
					{
						m_Patient.InfoChangedEvent -= new InfoChanged(OnPatientInfoChanged);
						m_Patient = value;
						//
						ClearPatient();
					}
					else if (m_Patient == null)
					{
						value.InfoChangedEvent += new InfoChanged(OnPatientInfoChanged);
						m_Patient = value; 
						//
						if (m_Patient.IsValid)
							NewPatient();
						else
							ClearPatient();							
					}
					else
					{
						m_Patient.InfoChangedEvent -= new InfoChanged(OnPatientInfoChanged);
						value.InfoChangedEvent += new InfoChanged(OnPatientInfoChanged);
						m_Patient = value; 
						//
						if (m_Patient.IsValid)
							ChangePatient();
						else
							ClearPatient();
					}
				}
			}
		}
	
		/// <summary>
		/// Only the profile, newPatient and changePatient reasons act; each adopts the sender as
		/// m_Patient without moving the event subscription. A profile change clears the image state
		/// instead of reloading it.
		/// </summary>
		private void OnPatientInfoChanged(object changedObject, POAEventArgs e)
		{
			switch(e.Reason)
			{
				default:
					{
						break;
					}														
				case EInfoChangedReason.profile:
					{
						m_Patient = (Patient)changedObject;
						ClearPatient();
						break;
					}												
				case EInfoChangedReason.newPatient:
					{						
						m_Patient = (Patient)changedObject;
						NewPatient();	
						break;
					}												
				case EInfoChangedReason.changePatient:
					{
						m_Patient = (Patient)changedObject;											
						ChangePatient();	
						break;
					}							
			}
		}
		
		/// <summary>
		/// Resets the image side for no patient: hides the list, zeros the image and selection
		/// counts so their events fire if they changed, reports zero teeth and finally raises
		/// ImagePatientChanged.
		/// </summary>
		private void ClearPatient()
		{
			ClearImagePatientRec(m_Patient);
			ImageListVisible = false;
			ImageCount = 0;
			SetImagesSelected(0);
			SetTeethSelected(0);
			PatientChanged();
		}
		/// <summary>
		/// NewPatient and ChangePatient run the same sequence: send the patient record, show the
		/// list, refresh images, icons and count, then raise ImagePatientChanged.
		/// </summary>
		private void NewPatient()
		{
			SetImagePatientRec(m_Patient);
			ImageListVisible = true;
			RefreshImages();
			PatientChanged();
		}
		private void ChangePatient()
		{
			SetImagePatientRec(m_Patient);
			ImageListVisible = true;
			RefreshImages();
			PatientChanged();
		}
		private void PatientChanged()
		{
			if (ImagePatientChanged != null)
				ImagePatientChanged(this, m_Patient);
		}		
		private void ClearImagePatientRec(Patient patient)
		{
			IMG_PAT_REC ipr;

			ipr.PatID		= 0;
			ipr.FirstName	= String.Empty;
			ipr.LastName	= String.Empty;
			ipr.MI			= String.Empty;
			ipr.SS			= String.Empty;
			ipr.ProvID		= String.Empty;
			ipr.ProvName	= String.Empty;
			ipr.PracticeName= String.Empty;
		}
		/// <summary>
		/// Sends patient, provider and practice to the DLL only when imaging is initialized and the
		/// patient is valid; otherwise nothing happens.
		/// </summary>
		private void SetImagePatientRec(Patient patient)
		{	
			if (ImageIsInitialized && ValidPatient)
			{
				IMG_PAT_REC ipr;

				ipr.PatID		= patient.PatientId;
				ipr.FirstName	= patient.FirstName;
				ipr.LastName	= patient.LastName;
				
				// Leading spaces are trimmed and the text uppercased; the two-char MI buffer then
				// keeps only the first character, e.g. " ann" becomes "A".
				string middle_name = patient.MiddleName.TrimStart().ToUpper();
				ipr.MI = middle_name;

				ipr.SS = patient.ActualSSN;

				ipr.ProvID = patient.PrimaryProviderId;	
				ipr.ProvName     = String.Empty;
				Provider pro = new Provider(patient.PrimaryProviderId);
				if (pro != null)
					ipr.ProvName = pro.Name_FML;
				ipr.PracticeName = RallatoSysCache.Practice.Title;

				// The full record goes first, then the provider id, then the patient id.
				SetImgPatRec(ipr);
				SetImageProvider(ipr.ProvID);
				SetImagePatient(ipr.PatID);
			}	
		}					
		/// <summary>
		/// True for a held patient with a nonzero id; the Patient setter's IsValid check is
		/// separate and uses the patient's own rule.
		/// </summary>
		public bool ValidPatient
		{
			get
			{
				if (m_Patient != null && m_Patient.PatientId != 0)
					return true;
				return false;
			}
		}		
		#region Image Msgs
		/// <summary>
		/// Message id obtained from the DLL; 0 while imaging is not initialized, so the DLL is
		/// never asked before InitImage.
		/// </summary>
		public int ImgRefreshMsg
		{
			get
			{
				//18219 start
				if(CanDoImaging())
				{				
					return GetImgRefreshMsg();
				}
				else
				{
					return 0;
				}
				//18219 end
			}
		}
		
		/// <summary>
		/// Same pattern as ImgRefreshMsg for the DLL's images-selected message.
		/// </summary>
		public int ImgImagesSelectedMsg
		{
			get
			{
				//18219 start
				if(CanDoImaging())
				{
					return GetImgImagesSelectedMsg();
				}
				else
				{
					return 0;
				}
				//18219 end
			}
		}
		#endregion
		#region Select Image Module
		/// <summary>
		/// Requires the list to be showing, because only then is the table type read from and
		/// written to the DLL.
		/// </summary>
		public bool CanSelectImageListType
		{
			get
			{
				if (CanDoImaging() && ValidPatient && IsImageListShowing())
				{
					return true;
				}
				return false;
			}		
		}
		public bool CanDoSelectImageListType
		{
			get
			{
				return CanSelectImageListType;
			}
		}
		public ImageType ImageListType
		{
			// Each read refreshes the cache: from the DLL when the list is showing, otherwise from
			// Image/DefaultTab. A value set while the list is hidden is cached but replaced by the
			// registry default on the next read.
			get
			{
				if (CanSelectImageListType)
					m_ImageListType = (ImageType)GetImageTableType();				// Return list type from DLL.
				else
					m_ImageListType = (ImageType)(int)RegFuncs.GetAppSettingsInt("Image", "DefaultTab", 0);	// Return list type from registry.					
				return m_ImageListType;
			}
			set
			{
				if (m_ImageListType == value)
					return;
				//
				m_ImageListType = value;
				// The DLL is updated only when the list is showing; otherwise the new value lives
				// only in the cache.
				if (CanSelectImageListType)
					SetImageTableType((int)m_ImageListType);							// Save list type to DLL.									
			}
		}		
		#endregion
		#region Select Image List Visibility
		/// <summary>
		/// Visible means imaging is initialized and the DLL reports its list showing. Setting true
		/// without a valid patient hides the list instead; the setter does nothing when imaging is
		/// off or the state already matches.
		/// </summary>
		public bool ImageListVisible
		{
			get
			{
				if (CanDoImaging() && IsImageListShowing())
					return true;
				return false;
			}
			set
			{
				if (CanDoImaging())
				{
					if (IsImageListShowing() == value)
						return;
					//
					if (value)
					{
						if (ValidPatient)
							ShowImageList(m_Patient.PatientId);
						else
							HideImageList();						
					}
					else
						HideImageList();
				}								
			}
		}
		#endregion
		#region ViewBySelectedTeeth
		public bool CanDoViewBySelectedTeeth
		{
			get
			{
				if (CanDoImaging() && ValidPatient)
					return true;
				return false;
			}
		}
		public bool ViewBySelectedTeeth
		{
			get
			{
				return m_ViewBySelectedTeeth;
			}
			set
			{
				// On a real change: persists to the registry, notifies listeners, then shows
				// images for the selected teeth or passes an empty array to the DLL.
				if (m_ViewBySelectedTeeth != value)
				{
					m_ViewBySelectedTeeth = value;
					RegFuncs.WriteAppSettings("Image", "ViewBySelectedTeeth", m_ViewBySelectedTeeth);
					if (ViewBySelectedTeethChanged != null)
						ViewBySelectedTeethChanged(this, m_ViewBySelectedTeeth);
					if(m_ViewBySelectedTeeth)
						DoViewImagesForTeeth(SelectedTeeth);
					else
					{
						string [] noTeeth = new string[0];
						DoViewImagesForTeeth(noTeeth);
					}
				}
			}
		}		
		#endregion
		#region Get Tooth Image Status
		public bool CanGetToothStatus
		{
			get
			{
				if (CanDoImaging())
					return true;
				return false;
			}		
		}
		public bool CanDoGetToothStatus
		{
			get
			{
				if (CanGetSelectedImagesInfo && ValidPatient)
					return true;
				return false;
			}
		}
		/// <summary>
		/// Asks the DLL for one tooth's status; without imaging or a valid patient it returns
		/// HAS_NONE, which leaves that tooth without indicator icons.
		/// </summary>
		public ImageToothStatusType DoGetToothStatus(short toothNumber)
		{
			if (CanDoGetToothStatus)
				return (ImageToothStatusType)GetToothImageStatus(toothNumber);	
			return ImageToothStatusType.HAS_NONE;
		}
		#endregion
		#region SelectedImagesInfoList
		public bool CanGetSelectedImagesInfo
		{
			get
			{
				if (CanDoImaging())
					return true;
				return false;
			}		
		}
		public bool CanDoGetSelectedImagesInfo
		{
			get
			{
				if (CanGetSelectedImagesInfo && ValidPatient)
					return true;
				return false;
			}
		}
		public ArrayList SelectedImagesInfoList
		{
			// Two-step fetch: ask how many images are selected, allocate that many zeroed entries,
			// let the DLL fill them and write back the count, then look up name and path for each.
			// Returns an empty list, never null, when nothing qualifies.
			get
			{
				if (CanDoGetSelectedImagesInfo)
				{
					int id = m_Patient.PatientId;
					string provid = m_Patient.PrimaryProviderId;
					//
					int count = 0;
					count = GetSelectedImagesCount(id, provid);
					if (count > 0)
					{
						IMAGE_INFO[] imagesInfo = new IMAGE_INFO[count];
						for(int i=0; i<count; ++i)
							imagesInfo[i] = new IMAGE_INFO(0, 0, 0);
						// count comes back by reference, and the loop below runs over the value
						// the DLL writes.
						GetSelectedImagesInfo(imagesInfo, ref count);
						//
						StringBuilder filename = new StringBuilder(48);
						StringBuilder filepath = new StringBuilder(512);
						ArrayList imageInfoList = new ArrayList();
						for(int i=0; i<count; ++i)
						{
							// Could change below to use filters (RallatoImageInfo.SelectedImages) if necessary.
							GetImageFileInfo(imagesInfo[i].ID, filename, filepath);
							ImageInfo imageInfo = new ImageInfo(imagesInfo[i].ID, imagesInfo[i].Type, imagesInfo[i].Datetime, filename.ToString(), filepath.ToString());
							// e.g. an XRAY entry is added to the list while a MOVIES or TEMPLATES
							// entry is skipped.
							switch (imageInfo.Type)
							{
								case ImageType.ALL:
								case ImageType.MOVIES:
								case ImageType.TEMPLATES:
									break;
								default:
									imageInfoList.Add(imageInfo);
									break;
							}
						}
						return imageInfoList;
					}
				}
				return new ArrayList();
			}
		}
		#endregion
		#region MostRecentImagesInfoList
		public bool CanGetMostRecentImagesInfo
		{
			get
			{
				return CanDoImaging();
			}		
		}
		public bool CanDoGetMostRecentImagesInfo
		{
			get
			{
				return CanGetMostRecentImagesInfo && ValidPatient;
			}
		}
		public ArrayList MostRecentImagesInfoList
		{
			// Same steps as SelectedImagesInfoList, using the most-recent count and info calls.
			get
			{
				if (CanDoGetMostRecentImagesInfo)
				{
					int id = m_Patient.PatientId;
					string provid = m_Patient.PrimaryProviderId;
					//
					int count = 0;
					count = GetMostRecentImagesCount(id, provid);
					if (count > 0)
					{
						IMAGE_INFO[] imagesInfo = new IMAGE_INFO[count];
						for(int i=0; i<count; ++i)
							imagesInfo[i] = new IMAGE_INFO(0, 0, 0);
						GetMostRecentImagesInfo(imagesInfo, ref count);
						//
						StringBuilder filename = new StringBuilder(48);
						StringBuilder filepath = new StringBuilder(512);
						ArrayList imageInfoList = new ArrayList();
						for(int i=0; i<count; ++i)
						{
							// Could change below to use filters (RallatoImageInfo.SelectedImages) if necessary.
							GetImageFileInfo(imagesInfo[i].ID, filename, filepath);
							ImageInfo imageInfo = new ImageInfo(imagesInfo[i].ID, imagesInfo[i].Type, imagesInfo[i].Datetime, filename.ToString(), filepath.ToString());
							switch (imageInfo.Type)
							{
								case ImageType.ALL:
								case ImageType.MOVIES:
								case ImageType.TEMPLATES:
									break;
								default:
									imageInfoList.Add(imageInfo);
									break;
							}
						}
						return imageInfoList;
					}
				}
				return new ArrayList();
			}
		}
		#endregion
		#region ImagesForTeethInfoList
		public bool CanGetImagesForTeethInfo
		{
			get
			{
				if (CanDoImaging())
					return true;
				return false;
			}		
		}
		public bool CanDoGetImagesForTeethInfo
		{
			get
			{
				if (CanGetImagesForTeethInfo && ValidPatient)
					return true;
				return false;
			}
		}
		/// <summary>
		/// Same two-step fetch with the caller's tooth strings; teeth is read for its Length once
		/// the guard passes, so it must not be null then.
		/// </summary>
		public ArrayList GetImagesForTeethInfoList(string[] teeth)
		{
			if (CanDoGetImagesForTeethInfo)
			{
				int id = m_Patient.PatientId;
				string provid = m_Patient.PrimaryProviderId;
				//				
				int count = 0;
				count = GetImagesForTeethCount(id, provid, teeth, teeth.Length);
				if (count > 0)
				{
					IMAGE_INFO[] imagesInfo = new IMAGE_INFO[count];
					for(int i=0; i<count; ++i)
						imagesInfo[i] = new IMAGE_INFO(0, 0, 0);
					GetImagesForTeethInfo(imagesInfo, ref count);
					//
					StringBuilder filename = new StringBuilder(48);
					StringBuilder filepath = new StringBuilder(512);
					ArrayList imageInfoList = new ArrayList();
					for(int i=0; i<count; ++i)
					{
						// Could change below to use filters (RallatoImageInfo.SelectedImages) if necessary.
						GetImageFileInfo(imagesInfo[i].ID, filename, filepath);
						ImageInfo imageInfo = new ImageInfo(imagesInfo[i].ID, imagesInfo[i].Type, imagesInfo[i].Datetime, filename.ToString(), filepath.ToString());
						switch (imageInfo.Type)
						{
							case ImageType.ALL:
							case ImageType.MOVIES:
							case ImageType.TEMPLATES:
								break;
							default:
								imageInfoList.Add(imageInfo);
								break;
						}
					}
					return imageInfoList;
				}
			}
			return new ArrayList();
		}
		#endregion        
		#region Images
		public bool SaveImageFileAsJPEGFile(string destination, string source)
		{
			return SaveImageFileAsJPEG(destination, source);
		}

		/// <summary>
		/// Passes 0 for both nMaxX and nMaxY and returns the DLL's success flag.
		/// </summary>
		public bool MakeJPEGCopyOfImage(int patientId, int imageId, string szDestinationFileName)
		{			
			return IMAGE_MakeJpegCopy(patientId, imageId, szDestinationFileName, 0, 0);
		}
		#endregion
		#region Set Tooth Image Indicators
		/// <summary>
		/// Rebuilds icons for chart positions 1 to 32: each position is resolved to a tooth number
		/// by dentition state, its status asked from the DLL, and the x-ray icon (index 0,
		/// mid-left) and intraoral icon (index 1, mid-right) set; HAS_NONE leaves both empty. The
		/// whole array replaces the chart's icons in one call, only when both a chart and a patient
		/// are held.
		/// </summary>
		private void SetToothImageIndicators()
		{
			if (Chart != null && m_Patient != null)
			{				
				Rallato.Shared.ToothIcons[] toothIcons = new Rallato.Shared.ToothIcons[32];
				Rallato.POAssist.Progress.ProgressFilter progFilter = 
					new Rallato.POAssist.Progress.ProgressFilter(m_Patient.Progress.Items);
				//
				for(short i=0; i<32; ++i)
				{
					toothIcons[i] = new Rallato.Shared.ToothIcons();
					ERallatoToothNumber tooth; 
					// Array index i holds position i+1, e.g. index 0 is position 1 and index 31 is
					// position 32.
					tooth = ((EToothPosition)(i+1)).RallatoToothNumber(Patient.Progress.Dentition.GetDentitionState((EToothPosition)(i+1), progFilter.ToDate)); 
					//
					switch (DoGetToothStatus((short)tooth))
					{
						case ImageToothStatusType.HAS_INTRAORAL: 
						{
							toothIcons[i].MidRightIcon = m_ImgIndicators[1]; 
							break;
						}
						case ImageToothStatusType.HAS_XRAY:
						{
							toothIcons[i].MidLeftIcon = m_ImgIndicators[0]; 
							break;
						}
						case ImageToothStatusType.HAS_BOTH:
						{
							toothIcons[i].MidRightIcon = m_ImgIndicators[1]; 
							toothIcons[i].MidLeftIcon = m_ImgIndicators[0];
							break;
						}
					}
				}
				//
				Chart.SetToothIcons(toothIcons);
			}
		}
		#endregion
		#region Refresh Image
		/// <summary>
		/// Refreshes with zero wParam and lParam only when initialized; the two-argument overload
		/// has no such check, so callers that use it directly must have initialized imaging first.
		/// </summary>
		public void RefreshImages()
		{
			if (ImageIsInitialized)
			{
				IntPtr hwnd = new IntPtr(0);
				IntPtr wParam = new IntPtr(0);
				RefreshImages(hwnd, wParam);
			}
		}
		public void RefreshImages(IntPtr wParam, IntPtr lParam)
		{
			// Refreshes the DLL's list, repaints the chart icons and updates the count, which
			// fires ImageCountChanged when the total moved.
			RefreshImageList(wParam, lParam);
			SetToothImageIndicators();
			ImageCount = GetImageCount();
		}
		#endregion
		#region Image Selected
		private void SetImagesSelected(int imagesSelected)
		{
			if (m_ImagesSelected != imagesSelected)
			{
				m_ImagesSelected = imagesSelected;
				if (ImagesSelectedChanged != null)
					ImagesSelectedChanged(this, m_ImagesSelected);
			}
		}
		/// <summary>
		/// Treats wParam as the new selection count, e.g. 3 sets ImagesSelected to 3 and raises
		/// ImagesSelectedChanged if it was different.
		/// </summary>
		public void RefreshImagesSelected(IntPtr wParam, IntPtr lParam)
		{
			int iWParam = (int)wParam;		
			SetImagesSelected(iWParam);
		}
		#endregion		
		#region Move Image List
		public void MoveImageList(IntPtr hWnd, int x, int y, int width, int height, bool repaint)
		{
			MoveImageWindow(hWnd, x, y, width, height, repaint);
		}
		#endregion
		#region IMG_OPT_CHANGE_MOD
		#region Select Image Dates
		public bool CanSelectImageDates
		{
			get
			{
				if (CanDoImaging() && ValidPatient)
					return true;
				return false;
			}		
		}
		public bool CanDoSelectImageDates
		{
			get
			{
				return CanSelectImageDates;
			}
		}	
		#endregion
		#region Calculate Fariously On The Side of Head
		/// <summary>
		/// Same pattern as ImgRefreshMsg for the table-type refresh message; 0 before
		/// initialization.
		/// </summary>
		public int ImgTableTypeRefreshMsg
		{
			get
			{
				//18219 start
				if(CanDoImaging())
				{
					return GetImgTableTypeRefreshMsg();
				}
				else
				{
					return 0;
				}	
				//18219 end
			}
		}
		
		public int ImgDatesRefreshMsg
		{
			get
			{
				//18219 start
				if(CanDoImaging())
				{
				return GetImgDatesRefreshMsg();
				}
				else
				{
					return 0;
				}
				//18219 end
			}
		}
		#endregion
		#region Select Image List Date
		public bool CanSelectImageDate
		{
			get
			{
				if (CanDoImaging() && ValidPatient && IsImageListShowing())
				{
					return true;
				}
				return false;
			}			
		}
		/// <summary>
		/// Reads the packed date from the DLL when the list is showing and decodes it; otherwise
		/// caches and returns MinValue.
		/// </summary>
		public DateTime ImageListDate
		{
			get
			{
				if (CanSelectImageDate)
				{
					uint	systime = GetImageListDate();
					// Raises any smaller value to the floor that decodes to the same day as
					// DateTime.MinValue; without it 0 would decode to year 0, which the DateTime
					// constructor rejects.
					if (systime < ((1 << 16) + (1 << 8) + 1))
					{
						systime = (uint)(1 << 16) + (uint)(1 << 8) + (uint)1;
					}
					// Year in the high bits, month and day one byte each below it; e.g. low bits
					// 0x030F decode to month 3 and day 15.
					int Year = (int)(systime >> 16);
					int Mon =  (int)((systime >> 8) % 256);
					int Day =  (int)((systime) % 256);
					DateTime regDate = new DateTime((int)Year, (int)Mon, (int)Day);
					m_ImageListDate = regDate;
				}
				else
				{
					m_ImageListDate = DateTime.MinValue;
				}
				return m_ImageListDate;
			}
			set
			{
				if (m_ImageListDate == value)
					return;
				//
				m_ImageListDate = value;
				if (CanSelectImageDate)
					SetImageListDate((((m_ImageListDate.Year << 8) + m_ImageListDate.Month) << 8) + m_ImageListDate.Day);
			}
		}		
		#endregion
		#region image module
		public bool CanSwitchImageModule
		{
			get
			{
				if (CanDoImaging() && ValidPatient)
					return true;
				return false;
			}			
		}
		public bool CanDoSwitchImageModule
		{
			get
			{
				return CanSwitchImageModule;
			}
		}
		public ModuleType ImageModule
		{
			get
			{
				return m_ImageModule;
			}
			set
			{
				// Always stores the value, with no equality check, and pushes it to the DLL only
				// when imaging is initialized and the patient is valid.
				m_ImageModule = value;
				if (CanSwitchImageModule)
					SetImageModule((int)m_ImageModule);
			}
		}		
		#endregion
		#region Select Thumbnail Size
		public bool CanSelectThumbnailSize
		{
			get
			{
				// Depends only on the installed and version check, while ThumbnailSize itself uses
				// CanDoSelectThumbnailSize, which needs the DLL initialized.
				if (ImageIsInstalled)
				{
					return true;
				}
				return false;
			}						
		}
		public bool CanDoSelectThumbnailSize
		{
			get
			{
				return CanDoImaging();
			}
		}
		public ThumbnailSizeType ThumbnailSize
		{
			get
			{
				// Reads and writes go straight to the DLL when initialized; otherwise reads return
				// MediumThumbnail and writes are ignored.
				if (CanDoSelectThumbnailSize)
					return (ThumbnailSizeType)GetThumbnailSize();	// Return thumbnail size from DLL.
				return ThumbnailSizeType.MediumThumbnail;			// Return registry default medium size.;								
			}
			set
			{
				if (CanDoSelectThumbnailSize)
					SetThumbnailSize((int)value);					// Save thumbnail size to DLL.									
			}
		}
		#endregion
		#endregion
		#region Acquire Intraoral Image
		public bool CanAcquireIntraoralImage
		{
			get
			{
				if (CanDoImaging() && ValidPatient && AcquireIntraOralEnabled())
					return true;
				return false;
			}
		}
		public void DoAcquireIntraoralImage()
		{			
			// Acquires for the current patient under the patient's primary provider id, only when
			// the DLL reports intraoral acquisition enabled.
			if (CanAcquireIntraoralImage)
			{
				int id = m_Patient.PatientId;
				string provid = m_Patient.PrimaryProviderId;
				AcquireIntraOral(id, provid);
			}
		}
		#endregion
		#region Acquire Digital Xray Image
		public bool CanAcquireDigitalXray
		{
			get
			{
				if (CanDoImaging() && ValidPatient && AcquireXrayEnabled())
					return true;
				return false;
			}
		}
		public void DoAcquireDigitalXray(string[] selectedTeeth)
		{
			// selectedTeeth is read for its Length once the guard passes, so it must not be null
			// then.
			if (CanAcquireDigitalXray)
			{
				int id = m_Patient.PatientId;
				string provid = m_Patient.PrimaryProviderId;
				AcquireXray(id, provid, selectedTeeth, selectedTeeth.Length);
			}
		}
		#endregion
		#region Acquire Phosphor Plate
		public bool CanAcquirePhosphorPlate
		{
			get
			{
				if (CanDoImaging() && ValidPatient && AcquirePlateEnabled())
					return true;
				return false;
			}
		}
		public void DoAcquirePhosphorPlate(string[] selectedTeeth)
		{
			// Versions below 4.5 launch RallatoAd.exe with ImageUpgrade instead of acquiring,
			// without any imaging or patient check; from 4.5 on the usual guard applies.
			if (ImageVersion < 4.5)
			{
				RallatoLauncherFuncs.LaunchPelneroApp("RallatoAd.exe", "ImageUpgrade");
			}
			else
			{
				if (CanAcquirePhosphorPlate)
				{
					int id = m_Patient.PatientId;
					string provid = m_Patient.PrimaryProviderId;
					AcquirePlate(id, provid, selectedTeeth, selectedTeeth.Length);
				}
			}
		}
		#endregion
		#region Clear Images Selected
		public bool CanClearSelectedImages
		{
			get
			{
				// Requires the list showing and the DLL allowing a clear; CanDoClearSelectedImages
				// also needs a nonzero selection, while DoClearSelectedImages checks only this
				// one.
				if (CanDoImaging() && ValidPatient && IsImageListShowing() && ClearImageSelectionEnabled())
					return true;
				return false;
			}
		}
		public bool CanDoClearSelectedImages
		{
			get
			{
				if (CanClearSelectedImages && ImagesSelected > 0)
					return true;
				return false;
			}
		}
		public void DoClearSelectedImages()
		{
			if (CanClearSelectedImages)
				ClearImageSelection();
		}
		#endregion
		#region View Selected Images
		public bool CanViewSelectedImages
		{
			get
			{
				if (CanDoImaging())
					return true;
				return false;
			}
		}
		public bool CanDoViewSelectedImages
		{
			get
			{
				if (CanViewSelectedImages && ImagesSelected > 0)
					return true;
				return false;
			}
		}
		public void DoViewSelectedImages()
		{
			// Needs only initialized imaging; the DLL shows its current image whether or not any
			// image is selected, unlike CanDoViewSelectedImages.
			if (CanViewSelectedImages)				
				ViewCurrentImage();	// View currently displayed image (selected or not).
		}
		#endregion
		#region View Images For Teeth
		public bool CanViewImagesForTeeth
		{
			get
			{
				if (CanDoImaging() && ValidPatient && ViewImagesForTeethEnabled())
					return true;
				return false;
			}
		}
		public bool CanDoViewImagesForTeeth
		{
			get
			{
				return CanViewImagesForTeeth;
			}
		}
		/// <summary>
		/// Called by OnSelectionChanged and the ViewBySelectedTeeth setter; an empty array is
		/// passed on with a count of 0.
		/// </summary>
		public void DoViewImagesForTeeth(string[] selectedTeeth)
		{
			if (CanViewImagesForTeeth)
			{
				int id = m_Patient.PatientId;
				string provid = m_Patient.PrimaryProviderId;
				ViewImagesForTeeth(id, provid, selectedTeeth, selectedTeeth.Length);
			}
		}
		#endregion
		#region Assign Teeth To Images
		public bool CanAssignTeethToImages
		{
			get
			{
				if (CanDoImaging() && ValidPatient && AssignTeethToImagesEnabled())
					return true;
				return false;
			}
		}
		public bool CanDoAssignTeethToImages
		{
			get
			{
				// Needs at least one selected image and one selected chart tooth on top of the
				// basic guard.
				if (CanAssignTeethToImages && ImagesSelected > 0 && TeethSelected > 0)
					return true;
				return false;
			}
		}
		public void DoAssignTeethToImages()
		{
			// Uses the strings derived from the current chart selection.
			DoAssignTeethToImages(SelectedTeeth);
		}
		public void DoAssignTeethToImages(string[] SelectedTeeth)
		{
			// After assigning, the chart icons and image count are refreshed, since tooth status
			// comes from the DLL.
			if (CanAssignTeethToImages)
			{
				int id = m_Patient.PatientId;
				string provid = m_Patient.PrimaryProviderId;
				AssignTeethToImages(id, provid, SelectedTeeth, SelectedTeeth.Length);
				SetToothImageIndicators();
				ImageCount = GetImageCount();
			}
		}
		#endregion
		/// <summary>
		/// Checks that Guru.dll exists beside the program and that GuruInterface reports it
		/// installed, starts it, sends the patient, then writes a JPEG copy of each selected image
		/// beside the original and sends each copy. MVRestore runs whenever the start succeeded,
		/// even if sending the patient fails; any exception shows the same install message.
		/// </summary>
		public void LaunchGuruWithSelectedPatientAndImages(IntPtr handleToParent)
		{
			try
			{
				string path = RegFuncs.GetPelneroExePath();
				string guruFullPath = path + "Guru.dll";
				if (!File.Exists(guruFullPath))
				{
					MessageBox.Show("Please install Guru", "Pelnero Dental Systems",
						MessageBoxButtons.OK, MessageBoxIcon.Information);

					return;
				}

				GuruInterface.E_MV_ERROR retVal;

				// Check for presence of Guru
				if (GuruInterface.MVIsInstalled() != 1)
				{
					MessageBox.Show("Please install Guru", "Pelnero Dental Systems",
						MessageBoxButtons.OK, MessageBoxIcon.Information);

					return;
				}

				// Run Guru
				retVal = GuruInterface.MVStart(IntPtr.Zero, null, 0);
                if (retVal != GuruInterface.E_MV_ERROR.MV_SUCCESS)
				{
					return;
				}

				// send patient information
				GuruInterface.MVPatientData patData = new GuruInterface.MVPatientData();
				patData.LastName = m_Patient.LastName;
				patData.FirstName = m_Patient.FirstName;
				patData.MiddleName = m_Patient.MiddleName;
				patData.ID = Convert.ToString(m_Patient.PatientId);
				patData.Directory = RegFuncs.GetPelneroExePath(); 
                // Patient directory is the program path plus Show\Temp\PATED\.
                patData.Directory += @"Show\Temp\PATED\";
				retVal = GuruInterface.MVSendPatient(patData);
				// Images are sent only when the patient was accepted.
				if (retVal == GuruInterface.E_MV_ERROR.MV_SUCCESS)
				{
					foreach (ImageInfo image in SelectedImagesInfoList)
					{
						// e.g. dir\x.tif produces dir\x.jpg written in the same folder, which is
						// the path sent below.
						string imageDir = Path.GetDirectoryName(image.Filepath);
						string imageNameWithExtensionJPG = Path.GetFileNameWithoutExtension(image.Filepath) + ".jpg";
						string imageFullPath = imageDir + "\\" + imageNameWithExtensionJPG;
						Service.MakeJPEGCopyOfImage(m_Patient.PatientId, image.Id, imageFullPath);
						
						// Both lengths count the characters plus one for the terminator.
						GuruInterface.MVSendFileW(imageFullPath, (uint)imageFullPath.Length+1, image.Name, (uint)image.Name.Length+1);
					}
				}
				// restore Guru
				GuruInterface.MVRestore();
			}
			catch
			{
				// Any exception in the sequence, including a missing native entry point, ends here
				// with the same install message.
				MessageBox.Show("Please install Guru", "Pelnero Dental Systems",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
