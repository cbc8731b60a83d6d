/*
 * Holds one Time string with no change notification.
 */
namespace UpdateManager.Shell.ViewModel
{
    public class TimeViewModel
    {
        public string Time { get; set; }
    }
}
