#pragma warning disable CS1591

namespace Lanravik
{
    /// <summary>
    /// ComImport plus the Guid make new ViewportCtrlClass() create the registered COM object
    /// instead of running managed constructor code. ClassInterfaceType.None means no class
    /// interface is generated for this type. FCanCreate marks the coclass as creatable.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("97859C98-07DF-4890-A3A7-A356C8A5FB07")]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class ViewportCtrlClass : global::Lanravik.IViewportCtrl, global::Lanravik.ViewportCtrl
    {
        /// <summary>
        /// ViewportNr records 255 as its default value in metadata, as it does in Reload and Clear.
        /// Only callers that read DefaultParameterValue apply that default, and what any index
        /// selects is decided by the native object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ForceRepaint([global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.DefaultParameterValueAttribute(((byte)(255)))] byte ViewportNr);
        
        /// <summary>
        /// The three bools after the index are independent switches sent in one call. Like every
        /// bool here without MarshalAs, they cross as COM VARIANT_BOOL values, so the native side
        /// sees -1 for true and 0 for false.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Reload([global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.DefaultParameterValueAttribute(((byte)(255)))] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool LoadModifiedBitmap, [global::System.Runtime.InteropServices.InAttribute()] bool RebuildStamp, [global::System.Runtime.InteropServices.InAttribute()] bool ReloadMIH);
        
        /// <summary>
        /// Takes only the index and returns nothing, so a native failure is visible only as the
        /// exception raised from its HRESULT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Clear([global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.DefaultParameterValueAttribute(((byte)(255)))] byte ViewportNr);
        
        /// <summary>
        /// From here on ViewportNr has no recorded default, so each caller must supply it.
        /// AutoRepaint is only forwarded; whether a repaint happens is decided on the native side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void VerticalMirror([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Has the same signature as VerticalMirror, so code that picks one of the two at run time
        /// can pass identical arguments to either.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void HorizontalMirror([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Angle is a 32-bit int passed by value with no range check in managed code; if the native
        /// side rejects a value, it comes back as an exception from the HRESULT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Rotate([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Angle, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Takes only the index and AutoRepaint, so the caller has no parameter to tune the
        /// operation.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Invert([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Dim is a byte, so the signature limits it to 0..255 before the call. A C# int must be
        /// cast first, and an unchecked cast wraps: 257 becomes 1.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Average([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte Dim, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Shares Average's parameter list, including the byte Dim with the same 0..255 limit and
        /// the same wrap when an int is cast down.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Median([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte Dim, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Value is an int with no managed-side limit. HistoContrast and GammaCorrection use the
        /// same shape of index, int Value and AutoRepaint.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Sharpen([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Value, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Like Invert, it takes only the index and AutoRepaint.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Despeckle([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Radius is a double, so a value such as 1.5 reaches the native side without rounding.
        /// UnsharpMask's Radius, by contrast, is an integral short.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GaussianBlur([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] double Radius, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Mode and Fract are bytes (0..255) and Radius is a 16-bit short (-32768..32767). A wider
        /// value has to be cast down in managed code before the call, and the cast truncates it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void UnsharpMask([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte Mode, [global::System.Runtime.InteropServices.InAttribute()] byte Fract, [global::System.Runtime.InteropServices.InAttribute()] short Radius, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// No bounds are passed here, whereas HistoStretch takes explicit LimLow and LimHigh ints.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StretchIntensity([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Takes only the index and AutoRepaint, like StretchIntensity.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void HistoEqualize([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Value is forwarded as a raw int, with the same shape as Sharpen.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void HistoContrast([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Value, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// FilterType is a plain int rather than an enum, so the compiler does not restrict it and
        /// the valid codes exist only on the native side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SpatialFilter([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int FilterType, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// The answer arrives through an out bool because the native return slot carries the
        /// HRESULT. The marshaler converts the returned VARIANT_BOOL into Loaded.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PictureLoaded([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, out bool Loaded);
        
        /// <summary>
        /// Value is passed without any managed scaling, so the integer given is exactly what the
        /// native side receives.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GammaCorrection([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Value, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// BeginVal and EndVal go through unchanged, and nothing here orders them.
        /// GetIntConWindowingValues later reports windowing start and end values through out
        /// parameters.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void HighColorWindowingSet([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int BeginVal, [global::System.Runtime.InteropServices.InAttribute()] int EndVal, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Takes only the index, with no AutoRepaint flag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SyncZoom([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr);
        
        /// <summary>
        /// FileNameType is a byte passed unchanged. The native BSTR result is copied into a managed
        /// string and the BSTR is freed by the marshaler, so the caller holds only the managed
        /// string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void FileName([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte FileNameType, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.OutAttribute()] out string FileName);
        
        /// <summary>
        /// ExportFileName is marshaled to a BSTR for the duration of the call. The three int
        /// settings are forwarded unvalidated, and IncludeAnnotations crosses as a VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ExportViewportToFile([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string ExportFileName, [global::System.Runtime.InteropServices.InAttribute()] int ExportFileType, [global::System.Runtime.InteropServices.InAttribute()] int ExportQuality, [global::System.Runtime.InteropServices.InAttribute()] int ExportPixelDepth, [global::System.Runtime.InteropServices.InAttribute()] bool IncludeAnnotations);
        
        /// <summary>
        /// Both thresholds are bytes and so are confined to 0..255, unlike the int bounds taken by
        /// HighColorWindowingSet.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void HighColorAutoWindowingSet([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte BWThreshold, [global::System.Runtime.InteropServices.InAttribute()] byte CountsThreshold, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// The path crosses as a BSTR and managed code does not check it. Any failure in the native
        /// load surfaces as an exception via the HRESULT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void LoadImage([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// All four ints, Reserved included, are forwarded by value in declaration order ahead of
        /// AutoRepaint.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Shadow([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Angle, [global::System.Runtime.InteropServices.InAttribute()] int Threshold, [global::System.Runtime.InteropServices.InAttribute()] int Flags, [global::System.Runtime.InteropServices.InAttribute()] int Reserved, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// PreserveSig hands back the native int return directly, with no HRESULT translation. A
        /// failure therefore does not throw here, and the caller must interpret the returned value
        /// itself.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int Filter_GetMarker([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr);
        
        /// <summary>
        /// This setter is not PreserveSig, so a native failure throws, unlike with
        /// Filter_GetMarker. Marker is a byte, like the value Filter_SetNextMarker returns, while
        /// Filter_GetMarker returns an int.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Filter_SetMarker([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte Marker);
        
        /// <summary>
        /// This is also PreserveSig, so the byte returned is the raw native result and no exception
        /// is raised on failure. RangeStart and RangeLen are each confined to 0..255 by their byte
        /// type.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern byte Filter_SetNextMarker([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte RangeStart, [global::System.Runtime.InteropServices.InAttribute()] byte RangeLen);
        
        /// <summary>
        /// ExFNr travels with four ints, two doubles and a BSTR string in one call. All of them are
        /// forwarded as given, and the native side decides which ones it reads.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ApplyExF([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int ExFNr, [global::System.Runtime.InteropServices.InAttribute()] int iParam01, [global::System.Runtime.InteropServices.InAttribute()] int iParam02, [global::System.Runtime.InteropServices.InAttribute()] int iParam03, [global::System.Runtime.InteropServices.InAttribute()] int iParam04, [global::System.Runtime.InteropServices.InAttribute()] double dParam01, [global::System.Runtime.InteropServices.InAttribute()] double dParam02, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strParams, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// The four ints go in the order Intensity, Contrast, Wb, We. GetIntConWindowingValues
        /// returns its four outs in the matching order Int, Con, WindowingStart, WindowingEnd.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void IntConWindowing([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Intensity, [global::System.Runtime.InteropServices.InAttribute()] int Contrast, [global::System.Runtime.InteropServices.InAttribute()] int Wb, [global::System.Runtime.InteropServices.InAttribute()] int We, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// LimLow and LimHigh are passed as raw ints, with no managed check of their order or
        /// range.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void HistoStretch([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int LimLow, [global::System.Runtime.InteropServices.InAttribute()] int LimHigh, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Text and FontName are ref BSTRs, so C# callers must pass string variables, not literals.
        /// The box is given by Left, Top, Width and Height. FontColor is a uint tagged with the
        /// stdole OLE_COLOR alias, a 32-bit colour value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DrawSimpleText([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Text, [global::System.Runtime.InteropServices.InAttribute()] int Left, [global::System.Runtime.InteropServices.InAttribute()] int Top, [global::System.Runtime.InteropServices.InAttribute()] int Width, [global::System.Runtime.InteropServices.InAttribute()] int Height, [global::System.Runtime.InteropServices.InAttribute()] int TextAlign, [global::System.Runtime.InteropServices.InAttribute()] int TextStyle, [global::System.Runtime.InteropServices.InAttribute()] int TextAngle, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FontName, [global::System.Runtime.InteropServices.InAttribute()] int FontStyle, [global::System.Runtime.InteropServices.InAttribute()] int FontSize, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.ComAliasName("stdole.OLE_COLOR")] uint FontColor, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// This method is not PreserveSig, so the native out-retval becomes the int return value
        /// and a failing HRESULT throws. SpecialName marks it as a property-style accessor method.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        public virtual extern int get_ImageHeight([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr);
        
        /// <summary>
        /// The four numeric parameters are C# long, 64 bits wide, unlike the int geometry in
        /// DrawSimpleText. sParam01 is a ref BSTR like Text there.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DrawSimpleTextEnc([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sParam01, [global::System.Runtime.InteropServices.InAttribute()] long iParam01, [global::System.Runtime.InteropServices.InAttribute()] long iParam02, [global::System.Runtime.InteropServices.InAttribute()] long iParam03, [global::System.Runtime.InteropServices.InAttribute()] long iParam04, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);
        
        /// <summary>
        /// Both strings cross as BSTRs and Position as a raw int. The last flag is AllowRefresh
        /// rather than AutoRepaint.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Filter_AddLine([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FilterScriptName, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FilterLine, [global::System.Runtime.InteropServices.InAttribute()] int Position, [global::System.Runtime.InteropServices.InAttribute()] bool AllowRefresh);
        
        /// <summary>
        /// One call fills all four out ints, so reading the whole set costs a single crossing into
        /// the native object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetIntConWindowingValues([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, out int Int, out int Con, out int WindowingStart, out int WindowingEnd);
        
        /// <summary>
        /// The marshaler converts the COM DATE value returned by the native side into a
        /// System.DateTime for ImgDate.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ImageDate([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, out System.DateTime ImgDate);
        
        /// <summary>
        /// The BSTR result is converted and freed in the same way as in FileName, leaving the
        /// caller only a managed string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ImageType([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.OutAttribute()] out string ImgType);
        
        /// <summary>
        /// The value comes back through an out int rather than as a return value, unlike
        /// get_ImageHeight.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ImagePixelPerMeter([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, out int ImgPixelperMeter);
    }
}

#pragma warning restore CS1591
