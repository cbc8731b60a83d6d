/*
 * Load and print states of a report document as an int, with Error at 0.
 */
namespace Rallato.Common.ReportViewControl
{
    public enum EDocLoadState : int
    {
        Error = 0
        , 
        Loading
        , 
        Abort
        , 
        Completed
        , 
        PrintingCompleted
        , 
        PrintingCanceled
    }
}
