/*
 * Declares managed wrappers for two COM coclasses, so .NET code can create and drive an external
 * application and its core control. Each method is an extern InternalCall stub that the runtime
 * forwards to the COM object behind the instance. On the way, object parameters are converted to
 * and from VARIANTs, and string parameters to and from BSTRs, as the MarshalAs attributes say.
 * Neither class keeps any managed state, so anything carried from one call to the next lives in
 * the COM server. ApplicationClass also exposes two events, which the runtime wires to the
 * server's source interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lanravik
{
	/// <summary>
	/// Creating an instance with new asks COM for the coclass registered under this GUID.
	/// ClassInterfaceType.None means no class interface is generated, so callers reach members
	/// through IApplication, Application or the event interface. The source-interface string is a
	/// null-separated list of interface names ending in an extra null, and it names the event
	/// interface that the two events at the end of the class bind to.
	/// </summary>
	[ComImport, ComSourceInterfaces("Lanravik.IApplicationEvents\0\0"), Guid("E83A9180-5A1A-45AF-8D55-00841FE3FD18"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class ApplicationClass : IApplication, Application, IApplicationEvents_Event
	{
		/// <summary>
		/// Each DispId must match the server's type library, because late-bound callers dispatch by
		/// these numbers and not by method name.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		public virtual extern void OleMinimizeApp();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
		public virtual extern void OleMaximizeApp();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
		public virtual extern void OleSendToBackApp();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
		public virtual extern void OleBringToFrontApp();
		/// <summary>
		/// The patient code goes in as a VARIANT and the result comes back as one, so the caller
		/// must check and cast the returned object itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object OleOpenPatient([In, MarshalAs(UnmanagedType.Struct)] object PatCode);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
		public virtual extern void OleSetPatientName([In, MarshalAs(UnmanagedType.Struct)] object Patient);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
		public virtual extern void OleSetPracticionnerName([In, MarshalAs(UnmanagedType.Struct)] object Pract);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
		public virtual extern void OleLoadLanguage([In, MarshalAs(UnmanagedType.Struct)] object Language);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
		public virtual extern void OleLoadPicLib([In, MarshalAs(UnmanagedType.Struct)] object PicLib);
		/// <summary>
		/// DispIds 5 and 6 appear here, out of numeric order. A dispatch call uses the id, not the
		/// position of the declaration, so changing these numbers would send calls to the wrong
		/// server method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
		public virtual extern void OleBeginTransaction();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
		public virtual extern void OleEndTransaction();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
		public virtual extern void OleSetPatientDateOfBirth([In, MarshalAs(UnmanagedType.Struct)] object DateOfBirth);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
		public virtual extern void OleSetPatientSex([In, MarshalAs(UnmanagedType.Struct)] object Sex);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
		public virtual extern void OleSetPatientRace([In, MarshalAs(UnmanagedType.Struct)] object Race);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
		public virtual extern void OleSetPatientBiologicalAge([In, MarshalAs(UnmanagedType.Struct)] object BiologicalAge);
		/// <summary>
		/// Every input and output here is a VARIANT. The server writes the four out values, and the
		/// int result is handed back as the server gives it, for the caller to interpret.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
		public virtual extern int OleFindFirstImage_TeethRange([In, MarshalAs(UnmanagedType.Struct)] object iTeethRange, [In, MarshalAs(UnmanagedType.Struct)] object iExact, [MarshalAs(UnmanagedType.Struct)] out object oMihFile, [MarshalAs(UnmanagedType.Struct)] out object oStampFile, [MarshalAs(UnmanagedType.Struct)] out object oImageFile, [MarshalAs(UnmanagedType.Struct)] out object oTeethRange);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
		public virtual extern int OleFindNextImage_TeethRange([MarshalAs(UnmanagedType.Struct)] out object oMihFile, [MarshalAs(UnmanagedType.Struct)] out object oStampFile, [MarshalAs(UnmanagedType.Struct)] out object oImageFile, [MarshalAs(UnmanagedType.Struct)] out object oTeethRange);
		/// <summary>
		/// Takes no arguments, so the search it closes can only be identified by state held inside
		/// the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
		public virtual extern void OleFindClose_TeethRange();
		/// <summary>
		/// Unlike the teeth-range variant, it takes no filter input, and all three file values come
		/// back as out VARIANTs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
		public virtual extern int OleFindFirstImage([MarshalAs(UnmanagedType.Struct)] out object MihFile, [MarshalAs(UnmanagedType.Struct)] out object StampFile, [MarshalAs(UnmanagedType.Struct)] out object ImageFile);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
		public virtual extern int OleFindNextImage([MarshalAs(UnmanagedType.Struct)] out object MihFile, [MarshalAs(UnmanagedType.Struct)] out object StampFile, [MarshalAs(UnmanagedType.Struct)] out object ImageFile);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
		public virtual extern void OleFindClose();
		/// <summary>
		/// The viewport is picked by a plain int, while the image name is passed as a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
		public virtual extern int OleLoadImageInViewport([In] int ViewportNr, [In, MarshalAs(UnmanagedType.Struct)] object ImageName);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
		public virtual extern int OleViewportFullScreen([In] int ViewportNr);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
		public virtual extern int OleMacroExecute_Name([In, MarshalAs(UnmanagedType.Struct)] object MacroName);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
		public virtual extern int OleMacroExecute_Nr([In] int MacroNr);
		/// <summary>
		/// Mixes out VARIANTs with one plain out int: MacroHotkey arrives as a 32-bit integer,
		/// while the name, file name and system-wide flag arrive as objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
		public virtual extern int OleMacroGetInfo([In] int MacroNr, [MarshalAs(UnmanagedType.Struct)] out object MacroName, [MarshalAs(UnmanagedType.Struct)] out object MacroFileName, out int MacroHotkey, [MarshalAs(UnmanagedType.Struct)] out object MacroHotkeySystemWide);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
		public virtual extern int OleMacroReloadList();
		/// <summary>
		/// MacroNr and MacroFileName are outputs that the server fills in. The name, hotkey and
		/// system-wide flag are inputs, with the hotkey passed as an int, as OleMacroGetInfo
		/// returns it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(28)]
		public virtual extern int OleMacroCreate(out int MacroNr, [In, MarshalAs(UnmanagedType.Struct)] object MacroName, [MarshalAs(UnmanagedType.Struct)] out object MacroFileName, [In] int MacroHotkey, [In, MarshalAs(UnmanagedType.Struct)] object MacroHotkeySystemWide);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(29)]
		public virtual extern int OleMacroAddMacroEntry([In] int MacroNr, [In, MarshalAs(UnmanagedType.Struct)] object MacroEntry, out int MacroEntryNr);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(30)]
		public virtual extern int OleMacroDelete_Nr([In] int MacroNr);
		/// <summary>
		/// Each of the five arguments is marshaled as a 32-bit unsigned integer, so callers convert
		/// handles and message values to uint before the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
		public virtual extern int OleClientWindowHandle([In] uint WindowHandle, [In] uint NotifyEventID, [In] uint NotifyMessage, [In] uint NotifyWParam, [In] uint NotifyLParam);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
		public virtual extern int OleExportImage([In, MarshalAs(UnmanagedType.Struct)] object MihImageName, [In, MarshalAs(UnmanagedType.Struct)] object ExportImageName, [In] int ExportImageType, [In] int ExportImageQuality, [In] int ExportImageOptions);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
		public virtual extern void OleGetPatientName([MarshalAs(UnmanagedType.Struct)] out object oPatient);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
		public virtual extern void OleGetPatientDateOfBirth([MarshalAs(UnmanagedType.Struct)] out object oDateOfBirth);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(35)]
		public virtual extern void OleGetPicLib([MarshalAs(UnmanagedType.Struct)] out object oPicLib);
		/// <summary>
		/// Under COM interop's default marshaling, the bool goes out as a VARIANT_BOOL. The two
		/// root folders, the image name and the destination folder are VARIANTs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(36)]
		public virtual extern int OleTransferImage([In, MarshalAs(UnmanagedType.Struct)] object SourceRootFolder, [In, MarshalAs(UnmanagedType.Struct)] object MihImageName, [In, MarshalAs(UnmanagedType.Struct)] object DestinationRootFolder, [In, MarshalAs(UnmanagedType.Struct)] object DestinationFolder, [In] bool EraseSourceAfterTransfer);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
		public virtual extern void OleSetCredentials([In, MarshalAs(UnmanagedType.Struct)] object Credentials, [In, MarshalAs(UnmanagedType.Struct)] object MagicWord);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(38)]
		public virtual extern int OleSetConfigOption([In] int ConfigOption, [In, MarshalAs(UnmanagedType.Struct)] object ConfigValue);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(39)]
		public virtual extern int OleGetConfigOption([In] int ConfigOption, [MarshalAs(UnmanagedType.Struct)] out object oConfigValue);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
		public virtual extern int OleGetImageInfo([In, MarshalAs(UnmanagedType.Struct)] object ImageName, [In] int ImageInfoFilter, [MarshalAs(UnmanagedType.Struct)] out object oImageInfo);
		/// <summary>
		/// From here on, DispIds jump past the 1–40 block. A new member must use the id the server
		/// defines, not the next free number.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(201)]
		public virtual extern void OleSetPatientSSN([In, MarshalAs(UnmanagedType.Struct)] object SSN);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(202)]
		public virtual extern int OleImportImage([In, MarshalAs(UnmanagedType.Struct)] object ImageName, [In, MarshalAs(UnmanagedType.Struct)] object ImageInfo, [In] bool ForceGrayscale);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(203)]
		public virtual extern int OleGetModuleList([MarshalAs(UnmanagedType.Struct)] out object oModuleList);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(204)]
		public virtual extern int OleGetApplicationInfo([In] int ApplicationInfoFilter, [MarshalAs(UnmanagedType.Struct)] out object oApplicationInfo);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(205)]
		public virtual extern void OleSetPatientNameEX([In, MarshalAs(UnmanagedType.Struct)] object Title, [In, MarshalAs(UnmanagedType.Struct)] object FirstName, [In, MarshalAs(UnmanagedType.Struct)] object LastName);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(206)]
		public virtual extern void OleSetPatientLifeForm([In, MarshalAs(UnmanagedType.Struct)] object LifeForm);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(207)]
		public virtual extern void OleAdvUnlock([In, MarshalAs(UnmanagedType.Struct)] object Code);
		/// <summary>
		/// Same shape as OleFindFirstImage, but with a leading PicLib VARIANT that picks the
		/// library to search.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(208)]
		public virtual extern int OleAdvFindFirstImage([In, MarshalAs(UnmanagedType.Struct)] object PicLib, [MarshalAs(UnmanagedType.Struct)] out object MihFile, [MarshalAs(UnmanagedType.Struct)] out object StampFile, [MarshalAs(UnmanagedType.Struct)] out object ImageFile);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(209)]
		public virtual extern int OleAdvFindNextImage([MarshalAs(UnmanagedType.Struct)] out object MihFile, [MarshalAs(UnmanagedType.Struct)] out object StampFile, [MarshalAs(UnmanagedType.Struct)] out object ImageFile);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(210)]
		public virtual extern void OleAdvFindClose();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(211)]
		public virtual extern int OleAdvFindFirstImage_TeethRange([In, MarshalAs(UnmanagedType.Struct)] object PicLib, [In, MarshalAs(UnmanagedType.Struct)] object iTeethRange, [In, MarshalAs(UnmanagedType.Struct)] object iExact, [MarshalAs(UnmanagedType.Struct)] out object oMihFile, [MarshalAs(UnmanagedType.Struct)] out object oStampFile, [MarshalAs(UnmanagedType.Struct)] out object oImageFile, [MarshalAs(UnmanagedType.Struct)] out object oTeethRange);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(212)]
		public virtual extern int OleAdvFindNextImage_TeethRange([MarshalAs(UnmanagedType.Struct)] out object oMihFile, [MarshalAs(UnmanagedType.Struct)] out object oStampFile, [MarshalAs(UnmanagedType.Struct)] out object oImageFile, [MarshalAs(UnmanagedType.Struct)] out object oTeethRange);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(213)]
		public virtual extern void OleAdvFindClose_TeethRange();
		/// <summary>
		/// Unlike most methods here, both paths are typed strings marshaled as BSTRs, so callers
		/// pass strings rather than arbitrary objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(214)]
		public virtual extern void OleAddFileToPatientFolder([In, MarshalAs(UnmanagedType.BStr)] string SrcFilePath, [In, MarshalAs(UnmanagedType.BStr)] string DstFolder);
		/// <summary>
		/// The language goes in as a plain int but comes back from OleGetPatientLanguage as a
		/// VARIANT, so reading it back needs a cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(215)]
		public virtual extern void OleSetPatientLanguage([In] int Language);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(216)]
		public virtual extern void OleGetPatientLanguage([MarshalAs(UnmanagedType.Struct)] out object Language);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(217)]
		public virtual extern void OleSetPatientXML([In, MarshalAs(UnmanagedType.Struct)] object XML);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(218)]
		public virtual extern void OleMacroRecord([In] int MacroNr);
		/// <summary>
		/// Looks the macro up by name rather than by number, and returns five out VARIANTs
		/// describing its button.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(219)]
		public virtual extern int OleMacroGetButtonInfo([In, MarshalAs(UnmanagedType.Struct)] object MacroName, [MarshalAs(UnmanagedType.Struct)] out object ShowButton, [MarshalAs(UnmanagedType.Struct)] out object ButtonImageName, [MarshalAs(UnmanagedType.Struct)] out object ButtonText, [MarshalAs(UnmanagedType.Struct)] out object ButtonFontColor, [MarshalAs(UnmanagedType.Struct)] out object ButtonFontSize);
		/// <summary>
		/// The event is extern because the runtime, not managed code, adds and removes handlers by
		/// connecting to the server through the source interface named on the class.
		/// </summary>
		public virtual extern event IApplicationEvents_OleMacroRecordedEventEventHandler OleMacroRecordedEvent;
		public virtual extern event IApplicationEvents_OleMacroDeletedEventEventHandler OleMacroDeletedEvent;
	}

	/// <summary>
	/// Like ApplicationClass, new creates the COM object registered under this GUID, and members
	/// are reached through ICoreCtrl or CoreCtrl because no class interface is generated.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("5669D4AA-DEE2-41FC-BFB5-18CD62E13E92")]
	public class CoreCtrlClass : ICoreCtrl, CoreCtrl
	{
		/// <summary>
		/// PreserveSig makes the int the method's raw native return value, so the script's result
		/// code comes back as a number instead of being turned into an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		public virtual extern int ExecuteScript([In, MarshalAs(UnmanagedType.BStr)] string Script);
		/// <summary>
		/// OptionType travels beside the VARIANT value, and GetOption hands back the same pair, so
		/// an option's value and its type code move together.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetOption([In] int OptionNr, [In, MarshalAs(UnmanagedType.Struct)] object OptionValue, [In] int OptionType);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetOption([In] int OptionNr, [MarshalAs(UnmanagedType.Struct)] out object OptionValue, out int OptionType);
		/// <summary>
		/// With PreserveSig, the BSTR is the method's direct native return value, and it is
		/// converted to a managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetLanguage([In] int ComponentCode, [In] int TranslationNr);
		/// <summary>
		/// All three values are inputs, and the GUID is passed as text in a BSTR rather than as a
		/// Guid value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddDeviceIdAndDescription([In, MarshalAs(UnmanagedType.BStr)] string StrGUID, [In] int DeviceId, [In, MarshalAs(UnmanagedType.BStr)] string Description);
	}
}
