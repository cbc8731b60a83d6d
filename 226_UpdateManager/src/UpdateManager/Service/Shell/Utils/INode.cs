/*
 * Contract for a check that is started with StartCheck and reports its outcome through the
 * OnCheckFinished event, whose delegate is declared alongside.
 */
namespace UpdateManager.Service.Shell.Utils
{
    internal interface INode
    {
        #region events
        event NodeCheckFinishedHandler OnCheckFinished;        
        #endregion
       
        void StartCheck();             
    }

    public delegate void NodeCheckFinishedHandler(object myObject, NodeCheckFinishedEventArgs myArgs);
}
