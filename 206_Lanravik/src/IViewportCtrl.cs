#pragma warning disable CS1591

namespace Lanravik
{
    /// <summary>
    /// The viewport control's interface, with the members of ViewportCtrlClass in their order. The
    /// type library's interface id is not in the tree, so no Guid is given here.
    /// </summary>
    public interface IViewportCtrl
    {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ForceRepaint([global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.DefaultParameterValueAttribute(((byte)(255)))] byte ViewportNr);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reload([global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.DefaultParameterValueAttribute(((byte)(255)))] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool LoadModifiedBitmap, [global::System.Runtime.InteropServices.InAttribute()] bool RebuildStamp, [global::System.Runtime.InteropServices.InAttribute()] bool ReloadMIH);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear([global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.DefaultParameterValueAttribute(((byte)(255)))] byte ViewportNr);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void VerticalMirror([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HorizontalMirror([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Angle, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Invert([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Average([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte Dim, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Median([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte Dim, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Sharpen([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Value, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Despeckle([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GaussianBlur([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] double Radius, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void UnsharpMask([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte Mode, [global::System.Runtime.InteropServices.InAttribute()] byte Fract, [global::System.Runtime.InteropServices.InAttribute()] short Radius, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StretchIntensity([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HistoEqualize([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HistoContrast([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Value, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SpatialFilter([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int FilterType, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PictureLoaded([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, out bool Loaded);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GammaCorrection([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Value, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HighColorWindowingSet([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int BeginVal, [global::System.Runtime.InteropServices.InAttribute()] int EndVal, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SyncZoom([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FileName([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte FileNameType, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.OutAttribute()] out string FileName);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ExportViewportToFile([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string ExportFileName, [global::System.Runtime.InteropServices.InAttribute()] int ExportFileType, [global::System.Runtime.InteropServices.InAttribute()] int ExportQuality, [global::System.Runtime.InteropServices.InAttribute()] int ExportPixelDepth, [global::System.Runtime.InteropServices.InAttribute()] bool IncludeAnnotations);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HighColorAutoWindowingSet([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte BWThreshold, [global::System.Runtime.InteropServices.InAttribute()] byte CountsThreshold, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadImage([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Shadow([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Angle, [global::System.Runtime.InteropServices.InAttribute()] int Threshold, [global::System.Runtime.InteropServices.InAttribute()] int Flags, [global::System.Runtime.InteropServices.InAttribute()] int Reserved, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int Filter_GetMarker([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Filter_SetMarker([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte Marker);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        byte Filter_SetNextMarker([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] byte RangeStart, [global::System.Runtime.InteropServices.InAttribute()] byte RangeLen);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ApplyExF([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int ExFNr, [global::System.Runtime.InteropServices.InAttribute()] int iParam01, [global::System.Runtime.InteropServices.InAttribute()] int iParam02, [global::System.Runtime.InteropServices.InAttribute()] int iParam03, [global::System.Runtime.InteropServices.InAttribute()] int iParam04, [global::System.Runtime.InteropServices.InAttribute()] double dParam01, [global::System.Runtime.InteropServices.InAttribute()] double dParam02, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strParams, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void IntConWindowing([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int Intensity, [global::System.Runtime.InteropServices.InAttribute()] int Contrast, [global::System.Runtime.InteropServices.InAttribute()] int Wb, [global::System.Runtime.InteropServices.InAttribute()] int We, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HistoStretch([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute()] int LimLow, [global::System.Runtime.InteropServices.InAttribute()] int LimHigh, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DrawSimpleText([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Text, [global::System.Runtime.InteropServices.InAttribute()] int Left, [global::System.Runtime.InteropServices.InAttribute()] int Top, [global::System.Runtime.InteropServices.InAttribute()] int Width, [global::System.Runtime.InteropServices.InAttribute()] int Height, [global::System.Runtime.InteropServices.InAttribute()] int TextAlign, [global::System.Runtime.InteropServices.InAttribute()] int TextStyle, [global::System.Runtime.InteropServices.InAttribute()] int TextAngle, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FontName, [global::System.Runtime.InteropServices.InAttribute()] int FontStyle, [global::System.Runtime.InteropServices.InAttribute()] int FontSize, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.ComAliasName("stdole.OLE_COLOR")] uint FontColor, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        int get_ImageHeight([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DrawSimpleTextEnc([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sParam01, [global::System.Runtime.InteropServices.InAttribute()] long iParam01, [global::System.Runtime.InteropServices.InAttribute()] long iParam02, [global::System.Runtime.InteropServices.InAttribute()] long iParam03, [global::System.Runtime.InteropServices.InAttribute()] long iParam04, [global::System.Runtime.InteropServices.InAttribute()] bool AutoRepaint);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Filter_AddLine([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FilterScriptName, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FilterLine, [global::System.Runtime.InteropServices.InAttribute()] int Position, [global::System.Runtime.InteropServices.InAttribute()] bool AllowRefresh);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetIntConWindowingValues([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, out int Int, out int Con, out int WindowingStart, out int WindowingEnd);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ImageDate([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, out System.DateTime ImgDate);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ImageType([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.OutAttribute()] out string ImgType);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ImagePixelPerMeter([global::System.Runtime.InteropServices.InAttribute()] byte ViewportNr, out int ImgPixelperMeter);
    }

    public interface ViewportCtrl : IViewportCtrl
    {
    }
}
