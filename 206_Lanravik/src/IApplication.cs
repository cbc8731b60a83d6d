/*
 * Declares the automation interface of a COM application object, covering window control, patient
 * data, image searches, export and transfer, macros and configuration. TypeLibType 0x1040 marks it
 * dual and dispatchable, and no InterfaceType overrides the default. The runtime therefore calls
 * members through vtable slots in declaration order, so members must not be reordered even where
 * DispIds are out of sequence. Most values cross as VARIANTs, held here as object. On a member
 * without PreserveSig, an int return is the native retval and a failing HRESULT becomes an
 * exception. The search "next" calls take no search input, so the COM object itself holds the
 * search position between calls.
 */
namespace Lanravik
{
    using System;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;

    [Guid("64654312-C42E-4919-BA1B-7FB9A08A69C4"), TypeLibType((short) 0x1040), ComImport]
    public interface IApplication
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void OleMinimizeApp();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void OleMaximizeApp();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void OleSendToBackApp();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void OleBringToFrontApp();
        /// <summary>
        /// The result comes back as a VARIANT through the retval, so the caller gets a boxed object
        /// whose type the native side chooses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object OleOpenPatient([In, MarshalAs(UnmanagedType.Struct)] object PatCode);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void OleSetPatientName([In, MarshalAs(UnmanagedType.Struct)] object Patient);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void OleSetPracticionnerName([In, MarshalAs(UnmanagedType.Struct)] object Pract);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void OleLoadLanguage([In, MarshalAs(UnmanagedType.Struct)] object Language);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        void OleLoadPicLib([In, MarshalAs(UnmanagedType.Struct)] object PicLib);
        /// <summary>
        /// DispIds 5 and 6 come after 7 through 11. The declaration position, not the DispId, fixes
        /// the vtable slot, so this pair must stay here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void OleBeginTransaction();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void OleEndTransaction();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void OleSetPatientDateOfBirth([In, MarshalAs(UnmanagedType.Struct)] object DateOfBirth);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        void OleSetPatientSex([In, MarshalAs(UnmanagedType.Struct)] object Sex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        void OleSetPatientRace([In, MarshalAs(UnmanagedType.Struct)] object Race);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        void OleSetPatientBiologicalAge([In, MarshalAs(UnmanagedType.Struct)] object BiologicalAge);
        /// <summary>
        /// iTeethRange and iExact go in as the filter. Each hit returns three file outs plus
        /// oTeethRange, all as VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)]
        int OleFindFirstImage_TeethRange([In, MarshalAs(UnmanagedType.Struct)] object iTeethRange, [In, MarshalAs(UnmanagedType.Struct)] object iExact, [MarshalAs(UnmanagedType.Struct)] out object oMihFile, [MarshalAs(UnmanagedType.Struct)] out object oStampFile, [MarshalAs(UnmanagedType.Struct)] out object oImageFile, [MarshalAs(UnmanagedType.Struct)] out object oTeethRange);
        /// <summary>
        /// Takes no filter or handle, so it continues whatever teeth-range search the object
        /// currently holds. A failing HRESULT throws instead of returning.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
        int OleFindNextImage_TeethRange([MarshalAs(UnmanagedType.Struct)] out object oMihFile, [MarshalAs(UnmanagedType.Struct)] out object oStampFile, [MarshalAs(UnmanagedType.Struct)] out object oImageFile, [MarshalAs(UnmanagedType.Struct)] out object oTeethRange);
        /// <summary>
        /// Takes no arguments and ends the teeth-range search held by the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)]
        void OleFindClose_TeethRange();
        /// <summary>
        /// Unfiltered counterpart of the teeth-range search, with the same three file outs but no
        /// range. Its DispIds read 0x13, 20 and 0x15, which are 19, 20 and 21 in sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)]
        int OleFindFirstImage([MarshalAs(UnmanagedType.Struct)] out object MihFile, [MarshalAs(UnmanagedType.Struct)] out object StampFile, [MarshalAs(UnmanagedType.Struct)] out object ImageFile);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        int OleFindNextImage([MarshalAs(UnmanagedType.Struct)] out object MihFile, [MarshalAs(UnmanagedType.Struct)] out object StampFile, [MarshalAs(UnmanagedType.Struct)] out object ImageFile);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x15)]
        void OleFindClose();
        /// <summary>
        /// ViewportNr is a plain int while ImageName crosses as a VARIANT. The int result is the
        /// retval.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x16)]
        int OleLoadImageInViewport([In] int ViewportNr, [In, MarshalAs(UnmanagedType.Struct)] object ImageName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)]
        int OleViewportFullScreen([In] int ViewportNr);
        /// <summary>
        /// A macro can be run by VARIANT name here or by int number in OleMacroExecute_Nr.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x18)]
        int OleMacroExecute_Name([In, MarshalAs(UnmanagedType.Struct)] object MacroName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)]
        int OleMacroExecute_Nr([In] int MacroNr);
        /// <summary>
        /// Reads one macro by number. MacroHotkey comes back as a plain int, while the system-wide
        /// flag comes back as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a)]
        int OleMacroGetInfo([In] int MacroNr, [MarshalAs(UnmanagedType.Struct)] out object MacroName, [MarshalAs(UnmanagedType.Struct)] out object MacroFileName, out int MacroHotkey, [MarshalAs(UnmanagedType.Struct)] out object MacroHotkeySystemWide);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b)]
        int OleMacroReloadList();
        /// <summary>
        /// MacroNr and MacroFileName are outputs filled by the application, while name, hotkey and
        /// system-wide flag go in. MacroNr has the same int form that OleMacroAddMacroEntry,
        /// OleMacroRecord and OleMacroDelete_Nr take.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c)]
        int OleMacroCreate(out int MacroNr, [In, MarshalAs(UnmanagedType.Struct)] object MacroName, [MarshalAs(UnmanagedType.Struct)] out object MacroFileName, [In] int MacroHotkey, [In, MarshalAs(UnmanagedType.Struct)] object MacroHotkeySystemWide);
        /// <summary>
        /// Adds one VARIANT entry to macro MacroNr and reports the entry's number in MacroEntryNr.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)]
        int OleMacroAddMacroEntry([In] int MacroNr, [In, MarshalAs(UnmanagedType.Struct)] object MacroEntry, out int MacroEntryNr);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(30)]
        int OleMacroDelete_Nr([In] int MacroNr);
        /// <summary>
        /// The window handle, event ID, message and both message parameters all cross as 32-bit
        /// uint values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)]
        int OleClientWindowHandle([In] uint WindowHandle, [In] uint NotifyEventID, [In] uint NotifyMessage, [In] uint NotifyWParam, [In] uint NotifyLParam);
        /// <summary>
        /// Both image names are VARIANTs, while the export type, quality and options are plain
        /// ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x20)]
        int OleExportImage([In, MarshalAs(UnmanagedType.Struct)] object MihImageName, [In, MarshalAs(UnmanagedType.Struct)] object ExportImageName, [In] int ExportImageType, [In] int ExportImageQuality, [In] int ExportImageOptions);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)]
        void OleGetPatientName([MarshalAs(UnmanagedType.Struct)] out object oPatient);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x22)]
        void OleGetPatientDateOfBirth([MarshalAs(UnmanagedType.Struct)] out object oDateOfBirth);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)]
        void OleGetPicLib([MarshalAs(UnmanagedType.Struct)] out object oPicLib);
        /// <summary>
        /// EraseSourceAfterTransfer crosses as a bool. Source and destination are each given as
        /// separate VARIANT folder and name parts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x24)]
        int OleTransferImage([In, MarshalAs(UnmanagedType.Struct)] object SourceRootFolder, [In, MarshalAs(UnmanagedType.Struct)] object MihImageName, [In, MarshalAs(UnmanagedType.Struct)] object DestinationRootFolder, [In, MarshalAs(UnmanagedType.Struct)] object DestinationFolder, [In] bool EraseSourceAfterTransfer);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x25)]
        void OleSetCredentials([In, MarshalAs(UnmanagedType.Struct)] object Credentials, [In, MarshalAs(UnmanagedType.Struct)] object MagicWord);
        /// <summary>
        /// ConfigOption selects the setting in both directions. Here the value goes in as a
        /// VARIANT, and OleGetConfigOption returns one through oConfigValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x26)]
        int OleSetConfigOption([In] int ConfigOption, [In, MarshalAs(UnmanagedType.Struct)] object ConfigValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x27)]
        int OleGetConfigOption([In] int ConfigOption, [MarshalAs(UnmanagedType.Struct)] out object oConfigValue);
        /// <summary>
        /// ImageInfoFilter is passed alongside the image name, and the result arrives in oImageInfo
        /// as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
        int OleGetImageInfo([In, MarshalAs(UnmanagedType.Struct)] object ImageName, [In] int ImageInfoFilter, [MarshalAs(UnmanagedType.Struct)] out object oImageInfo);
        /// <summary>
        /// DispIds jump here from 40 to 0xc9, which is 201, and run on to 0xdb, which is 219.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9)]
        void OleSetPatientSSN([In, MarshalAs(UnmanagedType.Struct)] object SSN);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xca)]
        int OleImportImage([In, MarshalAs(UnmanagedType.Struct)] object ImageName, [In, MarshalAs(UnmanagedType.Struct)] object ImageInfo, [In] bool ForceGrayscale);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcb)]
        int OleGetModuleList([MarshalAs(UnmanagedType.Struct)] out object oModuleList);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcc)]
        int OleGetApplicationInfo([In] int ApplicationInfoFilter, [MarshalAs(UnmanagedType.Struct)] out object oApplicationInfo);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)]
        void OleSetPatientNameEX([In, MarshalAs(UnmanagedType.Struct)] object Title, [In, MarshalAs(UnmanagedType.Struct)] object FirstName, [In, MarshalAs(UnmanagedType.Struct)] object LastName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        void OleSetPatientLifeForm([In, MarshalAs(UnmanagedType.Struct)] object LifeForm);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcf)]
        void OleAdvUnlock([In, MarshalAs(UnmanagedType.Struct)] object Code);
        /// <summary>
        /// Unlike OleFindFirstImage, this search takes PicLib as input. Its next and close calls
        /// follow at 0xd1 and 210, which is 0xd2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)]
        int OleAdvFindFirstImage([In, MarshalAs(UnmanagedType.Struct)] object PicLib, [MarshalAs(UnmanagedType.Struct)] out object MihFile, [MarshalAs(UnmanagedType.Struct)] out object StampFile, [MarshalAs(UnmanagedType.Struct)] out object ImageFile);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd1)]
        int OleAdvFindNextImage([MarshalAs(UnmanagedType.Struct)] out object MihFile, [MarshalAs(UnmanagedType.Struct)] out object StampFile, [MarshalAs(UnmanagedType.Struct)] out object ImageFile);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(210)]
        void OleAdvFindClose();
        /// <summary>
        /// Combines the PicLib input with the teeth-range filter and returns the same four outs as
        /// OleFindFirstImage_TeethRange.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd3)]
        int OleAdvFindFirstImage_TeethRange([In, MarshalAs(UnmanagedType.Struct)] object PicLib, [In, MarshalAs(UnmanagedType.Struct)] object iTeethRange, [In, MarshalAs(UnmanagedType.Struct)] object iExact, [MarshalAs(UnmanagedType.Struct)] out object oMihFile, [MarshalAs(UnmanagedType.Struct)] out object oStampFile, [MarshalAs(UnmanagedType.Struct)] out object oImageFile, [MarshalAs(UnmanagedType.Struct)] out object oTeethRange);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd4)]
        int OleAdvFindNextImage_TeethRange([MarshalAs(UnmanagedType.Struct)] out object oMihFile, [MarshalAs(UnmanagedType.Struct)] out object oStampFile, [MarshalAs(UnmanagedType.Struct)] out object oImageFile, [MarshalAs(UnmanagedType.Struct)] out object oTeethRange);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd5)]
        void OleAdvFindClose_TeethRange();
        /// <summary>
        /// The only member of this interface whose inputs are marshalled as BSTR strings instead of
        /// VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd6)]
        void OleAddFileToPatientFolder([In, MarshalAs(UnmanagedType.BStr)] string SrcFilePath, [In, MarshalAs(UnmanagedType.BStr)] string DstFolder);
        /// <summary>
        /// Language goes in as an int, but OleGetPatientLanguage returns it as a VARIANT, so the
        /// caller has to unbox it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd7)]
        void OleSetPatientLanguage([In] int Language);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd8)]
        void OleGetPatientLanguage([MarshalAs(UnmanagedType.Struct)] out object Language);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd9)]
        void OleSetPatientXML([In, MarshalAs(UnmanagedType.Struct)] object XML);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xda)]
        void OleMacroRecord([In] int MacroNr);
        /// <summary>
        /// Looks up a macro by name rather than number and returns five VARIANT outs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xdb)]
        int OleMacroGetButtonInfo([In, MarshalAs(UnmanagedType.Struct)] object MacroName, [MarshalAs(UnmanagedType.Struct)] out object ShowButton, [MarshalAs(UnmanagedType.Struct)] out object ButtonImageName, [MarshalAs(UnmanagedType.Struct)] out object ButtonText, [MarshalAs(UnmanagedType.Struct)] out object ButtonFontColor, [MarshalAs(UnmanagedType.Struct)] out object ButtonFontSize);
    }
}
