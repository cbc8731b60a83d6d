// Stand-in for the DirectShow wrapper (DShowWrapper): the COM classes. This host has no DirectShow codecs or
// renderers: the filter graph accepts an existing file as its source, and creating a renderer (or the
// capture graph builder that connects one) fails as an unregistered COM class does.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace DShowWrapper
{
    public class FilterGraph : IGraphBuilder
    {
        public int AddSourceFilter(string fileName, string filterName, out IBaseFilter filter)
        {
            filter = null;
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return DSResults.VFW_E_NOT_FOUND;
            filter = new FileSourceFilter(fileName);
            return DSResults.S_OK;
        }

        public int AddFilter(IBaseFilter filter, string name)
        {
            return filter == null ? DSResults.E_FAIL : DSResults.S_OK;
        }
    }

    /// <summary>The file source of a graph: it reads the file, and has no pin connected, as nothing renders it.</summary>
    public class FileSourceFilter : IBaseFilter
    {
        public FileSourceFilter(string fileName) { FileName = fileName; }
        public string FileName { get; private set; }

        public int EnumPins(out IEnumPins pins)
        {
            pins = null;
            return DSResults.E_FAIL;
        }
    }

    internal static class NoRenderer
    {
        public static COMException Error(string name)
        {
            return new COMException(name + " is not available: this host has no DirectShow renderer.", DSResults.REGDB_E_CLASSNOTREG);
        }
    }

    public class VideoMixingRenderer9 : IBaseFilter
    {
        public VideoMixingRenderer9() { throw NoRenderer.Error("Video Mixing Renderer 9"); }
        public int EnumPins(out IEnumPins pins) { pins = null; return DSResults.E_FAIL; }
    }

    public class VideoMixingRenderer : IBaseFilter
    {
        public VideoMixingRenderer() { throw NoRenderer.Error("Video Mixing Renderer"); }
        public int EnumPins(out IEnumPins pins) { pins = null; return DSResults.E_FAIL; }
    }

    public class DSoundRender : IBaseFilter
    {
        public DSoundRender() { throw NoRenderer.Error("DirectSound Renderer"); }
        public int EnumPins(out IEnumPins pins) { pins = null; return DSResults.E_FAIL; }
    }

    public class CaptureGraphBuilder2
    {
        public CaptureGraphBuilder2() { throw NoRenderer.Error("Capture Graph Builder 2"); }
    }
}
