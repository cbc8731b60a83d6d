using System.Web.Script.Serialization;
using Pelnero.Tracing.EventTracking.Pendo;

namespace Rallato.Updater.MiscClasses
{
    /// <summary>
    /// Fires when the HttpDownloader changes file status 
    /// <para>- Success<br></br>- Failed<br></br>- Cancelled<br></br>- Patch Downloaded<br></br>- Link Download Error</para>
    /// </summary>
    public delegate void FileStatusChanged(DownloadArgs da);


    /// <summary>
    /// Fires when the percent done value of unpacking updates some percentage of completion
    /// </summary>
    public delegate void UpdateProgressPercentDone(UpdateProgressPercentDoneEventArgs ea);
}
