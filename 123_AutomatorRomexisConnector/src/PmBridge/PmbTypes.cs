using System.Runtime.InteropServices;

namespace Automator.RomexisConnector.PmBridge
{
    /// <summary>
    /// One slot of a study (viewset) layout, in the layout's own pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PmbRectStruct
    {
        public int x;
        public int y;
        public int w;
        public int h;
    }

    /// <summary>
    /// Raw image types of the bridge. The connector's acquisition switch sends 0, 1, 2, 3, 4, 7
    /// and 11 as such; 12 (not an image) stands as a constant in the connector.
    /// </summary>
    public enum DX_IMAGE_TYPE
    {
        INOVIEW_PANORAMIC = 0,
        INOVIEW_CEPHALOGRAM = 1,
        IMAGE = 2,
        XR_IMAGE = 3,
        INOVIEW_SCAN = 4,
        NON_SPECIFIC_IMAGE = 5,
        OPEN_IMAGE = 6,
        SCANNED_3D_MODEL = 7,
        INOVIEW_X3DPANORAMIC = 8,
        INOVIEW_X3DCEPHALOGRAM = 9,
        INOVIEW_RESTORATION = 10,
        INOVIEW_X3DSCAN = 11
    }

    /// <summary>
    /// Romexis modules that DxSelectRmxModule switches to.
    /// </summary>
    public enum DX_WINDOW_PLACEMENT
    {
        _SCANNED_MODELS_APP = 5
    }

    public enum WindowLayout
    {
        Dual = 2
    }

    public enum DX_IMAGE_VIEW_SIZE
    {
        MEDIUM_IMAGE = 1
    }

    public enum AW_SCALE_VALUES
    {
        REAL_SIZE = 0
    }

    public enum AW_INDICATION_VALUES
    {
        OFF = 0
    }

    public enum AW_SAVE_FORMAT
    {
        BMP = 0
    }
}
