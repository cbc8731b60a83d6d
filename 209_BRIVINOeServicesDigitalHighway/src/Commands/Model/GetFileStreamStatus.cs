/*
 * Carries a total size and a current size, both as long values.
 */
namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    public class GetFileStreamStatus
    {
        public long TotalSize
        {
            get;
            set;
        }

        public long CurrentSize
        {
            get;
            set;
        }
    }
}
