// Stand-in for the DirectShow wrapper (DShowWrapper): the interfaces, enums and helper types that the Guru
// viewer's DSMovie (236) calls, with the members it calls.
using System;
using System.Drawing;

namespace DShowWrapper
{
    public static class DSResults
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int VFW_E_NOT_FOUND = unchecked((int)0x80040216);
        public const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
    }

    public enum FILTER_STATE { State_Stopped = 0, State_Paused = 1, State_Running = 2 }

    public enum VMR9Mode { VMR9Mode_Windowed = 1, VMR9Mode_Windowless = 2, VMR9Mode_Renderless = 4 }

    [Flags]
    public enum AM_SEEKING_SeekingFlags { AM_SEEKING_NoPositioning = 0, AM_SEEKING_AbsolutePositioning = 1, AM_SEEKING_RelativePositioning = 2 }

    public class DsGuid
    {
        public DsGuid(string guid) { Guid = new Guid(guid); }
        public Guid Guid { get; private set; }
    }

    public class DsRectangle
    {
        public DsRectangle(Rectangle rect) { Rectangle = rect; }
        public Rectangle Rectangle { get; private set; }
    }

    /// <summary>Registers a graph in the running object table: there is none here, so nothing is registered.</summary>
    public class DsROTEntry : IDisposable
    {
        public void Dispose() { }
    }

    public interface IPin
    {
        int ConnectedTo(out IPin pin);
    }

    public interface IEnumPins
    {
        int Next(int count, out IPin pin, out uint fetched);
    }

    public interface IBaseFilter
    {
        int EnumPins(out IEnumPins pins);
    }

    public interface IGraphBuilder
    {
        int AddSourceFilter(string fileName, string filterName, out IBaseFilter filter);
        int AddFilter(IBaseFilter filter, string name);
    }

    public interface IMediaControl
    {
        int Run();
        int Pause();
        int Stop();
        int StopWhenReady();
        int GetState(int msTimeout, out FILTER_STATE state);
    }

    public interface IMediaSeeking
    {
        int GetDuration(out long duration);
        int GetPositions(out long current, out long stop);
        int SetPositions(ref long current, AM_SEEKING_SeekingFlags currentFlags, ref long stop, AM_SEEKING_SeekingFlags stopFlags);
    }

    public interface IMediaEventEx
    {
        int GetEvent(out int eventCode, out IntPtr param1, out IntPtr param2, int msTimeout);
        int FreeEventParams(int eventCode, IntPtr param1, IntPtr param2);
        int SetNotifyWindow(IntPtr hwnd, int msg, IntPtr instanceData);
    }

    public interface IVMRFilterConfig
    {
        int SetRenderingMode(VMR9Mode mode);
    }

    public interface IVMRFilterConfig9
    {
        int SetRenderingMode(VMR9Mode mode);
    }

    public interface IVMRWindowlessControl
    {
        int GetNativeVideoSize(out int width, out int height, out int arWidth, out int arHeight);
        int SetVideoPosition(DsRectangle source, DsRectangle destination);
        int SetVideoClippingWindow(IntPtr hwnd);
        int RepaintVideo(IntPtr hwnd, IntPtr hdc);
        int GetCurrentImage(out IntPtr dib);
    }

    public interface IVMRWindowlessControl9
    {
        int GetNativeVideoSize(out int width, out int height, out int arWidth, out int arHeight);
        int SetVideoPosition(DsRectangle source, DsRectangle destination);
        int SetVideoClippingWindow(IntPtr hwnd);
        int RepaintVideo(IntPtr hwnd, IntPtr hdc);
        int GetCurrentImage(out IntPtr dib);
    }

    public interface ICaptureGraphBuilder2
    {
        int SetFilterGraph(IGraphBuilder graph);
        int RenderStream(DsGuid category, DsGuid mediaType, object source, IBaseFilter compressor, IBaseFilter renderer);
    }
}
