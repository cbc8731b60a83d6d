

/*
 * Seven aging periods stored as short values. Each BucketPeriod gives bounds as negative day
 * offsets, and the outermost bounds use ±32767.
 */
namespace Report.Common.Services
{
    public enum AgingBucket : short
    {
        [BucketPeriod(32767, -30)]
        From0To30 = 0,

        [BucketPeriod(-31, -60)]
        From31To60 = 1,

        [BucketPeriod(-61, -90)]
        From61To90 = 2,

        [BucketPeriod(-91, -120)]
        From91To120 = 3,

        [BucketPeriod(-121, -150)]
        From121To150 = 4,

        [BucketPeriod(-151, -180)]
        From151To180 = 5,

        [BucketPeriod(-181, -32767)]
        From181 = 6
    }
}
