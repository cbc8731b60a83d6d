/*
 * Report zoom modes as an int; ZoomPercent uses a percentage value.
 */
namespace Rallato.Common.ReportViewControl
{
    public enum EZoomOptions : int
    {
        Error = 0
        , 
        ZoomPercent
        , 
        ZoomFullPage
        , 
        ZoomPageWidth
    }
}
