/*
 * Declares COM interfaces, matched by GUID to existing native interfaces, plus one event delegate,
 * so managed code can call into native COM objects or implement callbacks for them. One group is
 * dual, dispatch-enabled and carries DispIds; the other declares members with InternalCall, so the
 * runtime supplies their bodies and routes calls through the native vtable. Data crosses the
 * boundary as BSTR strings, VARIANT-marshaled objects, ints, ushorts and Guids. No managed state
 * is held here: any cursor or counter behind a "Next" or "Reset" member lives inside the COM
 * object. Member declaration order fixes vtable slots, so members must not be reordered or
 * removed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lanravik
{
	/// <summary>
	/// Kept out of COM type export; both object parameters arrive as VARIANTs alongside the integer
	/// macro number.
	/// </summary>
	[ComVisible(false)]
	public delegate void IApplicationEvents_OleMacroRecordedEventEventHandler([In] int MacroNr, [In][MarshalAs(UnmanagedType.Struct)] object MacroName, [In][MarshalAs(UnmanagedType.Struct)] object MacroBody);

	/// <summary>
	/// The GUID is the interface identity used when the runtime queries a COM object for it, so
	/// changing it breaks the cast from any native object.
	/// </summary>
	[ComImport, Guid("7C0638E7-BD40-465E-8D89-C1E7A2496EC2"), TypeLibType((short)4160)]
	public interface IControlButtonHandler
	{
		[DispId(1)]
		void ButtonExecute([In] int Tag, [In] int ChildIndex);

		[DispId(2)]
		void ButtonSubMenuExecute([In] int ButtonTag, [In] int ButtonSubMenuTag);
	}

	[ComImport, Guid("B08BB6C0-E956-4356-93B4-185D000B7EA2"), TypeLibType((short)4160)]
	public interface IControlCoreShutDown
	{
		[DispId(201)]
		void CoreShutDown();
	}

	[ComImport, Guid("0324366E-2ACC-4416-9F5A-B15571225E49"), TypeLibType((short)4160)]
	public interface IControlCoreStartup
	{
		[DispId(1)]
		int CoreStartup();
	}

	[ComImport, Guid("FFEC1FCC-1971-4689-A79F-8EDECC5F1924"), TypeLibType((short)4160)]
	public interface IControlImageAnalytics
	{
		[DispId(201)]
		Guid ImageAnalyticsGetGUID([In] int WhichGUID);

		/// <summary>
		/// The int return is marshaled as an error code, while the value and its type code come
		/// back through the two out parameters.
		/// </summary>
		[DispId(202)]
		[return: MarshalAs(UnmanagedType.Error)]
		int ImageAnalyticsGetOption([In] int OptionNr, [MarshalAs(UnmanagedType.Struct)] out object OptionValue, out int OptionType);
	}

	[ComImport, Guid("B57941B9-2EBC-4507-92B4-55226889EFA6"), TypeLibType((short)4160)]
	public interface IControlMacroHandler
	{
		[DispId(1)]
		void EngageMacro();
	}

	[ComImport, Guid("CA7454A9-D587-41F8-AAD8-9786AFEF8CDE"), TypeLibType((short)4160)]
	public interface IControlMenuHandler
	{
		/// <summary>
		/// Checked is marshaled both ways, so the callee can read the current state and overwrite
		/// it. Both pool strings come back as BSTRs that the marshaler turns into managed strings.
		/// </summary>
		[DispId(1)]
		void MenuExecute(
			[In] int Tag,
			[In, Out] ref bool Checked,
			[MarshalAs(UnmanagedType.BStr)] out string ActiveMenuInPool,
			[MarshalAs(UnmanagedType.BStr)] out string ActiveButtonInPool);
	}

	[ComImport, Guid("D0467317-9972-4330-8E34-5D26DE59A6F4"), TypeLibType((short)4160)]
	public interface IControlPatientLoaded
	{
		[DispId(201)]
		int PatientLoaded();
	}

	[ComImport, Guid("448C239B-5EE9-4D4E-96FD-D9E846B6390A"), TypeLibType((short)4160)]
	public interface IControlPlugin
	{
		/// <summary>
		/// DispIds run 2, 4, 5, 1, 3, 201 while the declaration order differs. Late-bound calls
		/// resolve by DispId, but vtable calls resolve by position, so both must stay as declared.
		/// </summary>
		[DispId(2)]
		int RegisterMenus(
			[MarshalAs(UnmanagedType.BStr)] out string ResidentMenuCaption,
			[MarshalAs(UnmanagedType.BStr)] out string ParentMenuID,
			out int ParentMenuLookupMethod,
			out int Tag,
			out bool EventHandler,
			[MarshalAs(UnmanagedType.BStr)] out string SetsMenuPools,
			[MarshalAs(UnmanagedType.BStr)] out string SetsButtonPools);

		/// <summary>
		/// Picture travels as a VARIANT, so the managed object must be something the marshaler can
		/// place in one.
		/// </summary>
		[DispId(4)]
		int RegisterButtons(
			[MarshalAs(UnmanagedType.Struct)] out object Picture,
			out int Tag,
			[MarshalAs(UnmanagedType.BStr)] out string Hint,
			out int ParentTag,
			out bool Default,
			out bool TriggerOnChildClick);

		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetPluginIcon();

		[DispId(1)]
		int RegisterButtonSubMenus(
			[MarshalAs(UnmanagedType.BStr)] out string Caption,
			out int ButtonTag,
			out int ButtonSubMenuTag);

		[DispId(3)]
		int RegisterFileType(
			[MarshalAs(UnmanagedType.BStr)] out string FileExt,
			[MarshalAs(UnmanagedType.BStr)] out string Script);

		[DispId(201)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetPluginDeviceIDs();
	}

	[ComImport, Guid("BF1B015A-E26F-4DF3-8FE7-2770FB050B4C"), TypeLibType((short)4160)]
	public interface IControlPostAcquire
	{
		[DispId(1)]
		Guid PostAcquireGetCLID();

		[DispId(2)]
		int PostAcquireOperations(out int ID, out int Tag);
	}

	/// <summary>
	/// Members here have no DispIds on methods and are called only through the vtable, so slot
	/// order is the whole contract.
	/// </summary>
	[ComImport, Guid("7CCEF10E-5AB0-4A43-BAFD-6B58A54848B3"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface ICoreCtrl
	{
		/// <summary>
		/// PreserveSig hands back the native int as is, so a failure code is returned to the caller
		/// instead of being thrown as an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int ExecuteScript([In][MarshalAs(UnmanagedType.BStr)] string Script);

		/// <summary>
		/// OptionValue is a VARIANT and OptionType is passed beside it, the same pairing that
		/// GetOption returns through its out parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetOption([In] int OptionNr, [In][MarshalAs(UnmanagedType.Struct)] object OptionValue, [In] int OptionType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetOption([In] int OptionNr, [MarshalAs(UnmanagedType.Struct)] out object OptionValue, out int OptionType);

		/// <summary>
		/// With PreserveSig the native method returns the BSTR directly. No HRESULT is checked, so
		/// this call cannot raise a COM exception for a failure code.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLanguage([In] int ComponentCode, [In] int TranslationNr);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void AddDeviceIdAndDescription([In][MarshalAs(UnmanagedType.BStr)] string StrGUID, [In] int DeviceId, [In][MarshalAs(UnmanagedType.BStr)] string Description);
	}

	/// <summary>
	/// Next takes no position argument, so each call's result depends on where the native object's
	/// own cursor stands after Reset and any earlier Next calls.
	/// </summary>
	[ComImport, Guid("6F643DDC-64FA-47D8-AE01-A283F940A51F"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface IEnumCoreData
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Reset();

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Next(out int ID, [MarshalAs(UnmanagedType.Struct)] out object Value);
	}

	[ComImport, Guid("9DD49DA4-A3DD-41A5-A586-8D4A598C38BD"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface IFloaterCtrl
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int ChangeButtonIcon([In] int Tag, [In] int PluginNr, [In][MarshalAs(UnmanagedType.Struct)] object Picture);

		/// <summary>
		/// CodeAddRemove is an unsigned 32-bit value passed through unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AddRemoveGlow([In] int Tag, [In] int PluginNr, [In] uint CodeAddRemove);
	}

	[ComImport, Guid("0C0E85C6-714A-4921-9F23-A863C2969D2B"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface IImageLibCtrl
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Refresh();
	}

	[ComImport, Guid("24795B3C-DDA4-4811-9025-438B7759CE0A"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface IMacroCtrl
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void MacroCode([MarshalAs(UnmanagedType.BStr)] out string Code);
	}

	[ComImport, Guid("4CDCA9AF-0190-463E-83EC-57B1DC893568"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface IPlugin
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetDescription([MarshalAs(UnmanagedType.BStr)] out string Description);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void CreatePanel([In] int Width, [In] int Height);

		/// <summary>
		/// Only a setter is declared, so managed callers can assign DestPanel but cannot read it
		/// back through this interface.
		/// </summary>
		[DispId(8)]
		int DestPanel
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// The getter uses PreserveSig, so the returned int is the native return value and not a
		/// value taken from a retval slot after an error check.
		/// </summary>
		[DispId(9)]
		int ResHandle { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

		/// <summary>
		/// No PreserveSig here, so a failing HRESULT surfaces as an exception and the Guid comes
		/// from the retval slot.
		/// </summary>
		[DispId(10)]
		Guid PluginCtrlCLID { [MethodImpl(MethodImplOptions.InternalCall)] get; }

		[DispId(11)]
		int Version { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

		[DispId(1)]
		int MainHandle
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(2)]
		ushort PluginType { [MethodImpl(MethodImplOptions.InternalCall)]get; }

		[DispId(3)]
		ushort PluginCaps { [MethodImpl(MethodImplOptions.InternalCall)]get; }

		[DispId(4)]
		ushort PluginNr { [MethodImpl(MethodImplOptions.InternalCall)]get; }
	}

	[ComImport, Guid("B6BC5DDC-9F21-46F8-8D08-F0F6E866DEC4"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface IPluginInfo
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetTotalNrOfPlugins(out int TotalNr);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetGeneralPluginInfo(
			[In] int PluginNr,
			[MarshalAs(UnmanagedType.BStr)] out string Description,
			out int Version,
			out ushort PluginType,
			out ushort PluginCaps,
			out Guid PluginClass);

		/// <summary>
		/// No index is passed, so which plugin's data comes back is decided by state inside the COM
		/// object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetNextPostAcquirePluginInfo(
			out Guid PluginGUID,
			out Guid PluginCtrlGUID,
			out Guid PostAcquireGUID,
			out int ID,
			out int Tag);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void ResetPostAcquirePluginInfoCounter();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetAllDeviceIds([In] int PluginNr);

		/// <summary>
		/// CorePluginNr goes in and PluginNr comes out as a separate value, so the two numbers
		/// should not be used interchangeably.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetGeneralPluginInfoVer2(
			[In] int CorePluginNr,
			[MarshalAs(UnmanagedType.BStr)] out string Description,
			out int Version,
			out ushort PluginType,
			out ushort PluginCaps,
			out Guid PluginClass,
			out int PluginNr);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetDetailPlugininfo(
			[In] int CorePluginNr,
			[MarshalAs(UnmanagedType.BStr)] out string Description,
			out int Version,
			out ushort PluginType,
			out ushort PluginCaps,
			out Guid PluginClass,
			out Guid PluginCtrlGUID,
			out int PluginNr);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetImageAnalyticsPluginInfo(
			out Guid PluginGUID,
			out Guid PluginCtrlGUID,
			out Guid ImageAnalyticsGUID);
	}

	[ComImport, Guid("256A1C5C-98E0-471E-9F8A-66C114976CC5"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface ISplashCtrl
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetMessageDescription([In][MarshalAs(UnmanagedType.BStr)] string Description);
	}

	[ComImport, Guid("96594307-07CE-46EA-84C1-89842237DB50"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface IStatusCtrl
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AddImage([In][MarshalAs(UnmanagedType.BStr)] string MihFileName, [In] int StatusNr);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void LoadStatus([In][MarshalAs(UnmanagedType.BStr)] string Name);

		/// <summary>
		/// The int is the raw native return, and recFilterData is a VARIANT whose content depends
		/// on Mode.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int GetFilterData([In] int Mode, [MarshalAs(UnmanagedType.Struct)] out object recFilterData);

		/// <summary>
		/// On COM interfaces a bool parameter is marshaled by default as VARIANT_BOOL, not as a
		/// 4-byte Win32 BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void StopRefresh([In] bool bStop);
	}

	[ComImport, Guid("8E608AFD-7B06-4226-8772-5889E68A2B85"), TypeLibType((short)256), InterfaceType((short)1)]
	public interface IUnicodeCtrl
	{
		/// <summary>
		/// The entry is returned as a BSTR. The marshaler copies it into a managed string and frees
		/// the native one.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetLanguageEntry(
			[In] int Module,
			[In] int LanguageEntryNr,
			[MarshalAs(UnmanagedType.BStr)] out string EntryValue);
	}
}
