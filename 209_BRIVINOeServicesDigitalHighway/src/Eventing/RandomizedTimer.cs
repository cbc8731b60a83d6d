using System;
using System.Timers;


namespace BRIVINO.eServices.DigitalHighway.Eventing
{
   /// <summary>
   /// Custom version of Timer that randomizes the Interval based on the
   /// amount of variance allowed. Example: interval = 1000, varianceAllowed = .1, so 
   /// the timer will fire between 900 ms and 1100 ms.
   /// </summary>
   public class RandomizedTimer : Timer
   {
      #region Fields

      /// <summary>
      /// The nominal interval; the base timer receives a skewed value derived from it.
      /// </summary>
      private double interval = 100.0;      // The number of milliseconds for the interval

      private double variance;              // The amount of variance allowed

      /// <summary>
      /// A public instance field that the constructor overwrites with the caller's minimum.
      /// </summary>
      public int MIN_INTERVAL = 1;  // minimum interval allowed
      /// <summary>
      /// Upper bound taken from the base Timer's Interval limit.
      /// </summary>
      public static readonly int MAX_INTERVAL = 1073741823;  //Nasty big number of 1073741823  (Just under 350 days)   See Timer Interval documentation on msdn

      #endregion

      #region Constructor

      ///<summary>
      /// Constructor that defines the minimum interval used to validate the interval
      ///</summary>
      public RandomizedTimer( int minAllowableIntervalInMilliseconds )
      {
         MIN_INTERVAL = minAllowableIntervalInMilliseconds;
      }



      #endregion

      #region Properties

      /// <summary>
      /// The amount between zero and 1 to randomize the timing interval. Example:
      /// 0 = no randomization; .1 = Randomize by up to +10% or -10%.
      /// ALSO- randomly reset the timer so that every time you set the variance
      /// the timer is randomized.
      /// </summary>
      public double Variance
      {
         get { return variance; }
         set
         {
            // Zero and one are both allowed; zero gives a fixed interval.
            if (value > 1.0 || value < 0.0)
            {
               throw new ArgumentException("Variance cannot be greater than 1 or less than 0.");
            }
            variance = value;
            // Every variance change draws a new skewed interval.
            Randomize();
         }
      }

      /// <summary>
      /// Our "real" interval that takes variance into account. Every time you
      /// set this value variance is taken into account when the timer is
      /// actually set.
      /// </summary>
      public new double Interval
      {
         get { return this.interval; }

         // we store the actual interval in the "interval" variable...but actually set the VarianceSkewedInterval
         set
         {
            // Only the nominal interval is checked; the skewed value can drop below MIN_INTERVAL
            // when variance is high.
            if (value < MIN_INTERVAL || value > MAX_INTERVAL)
               throw new ArgumentException("Interval must be equal to or more than " + MIN_INTERVAL + " milliseconds or less than or equal to " + MAX_INTERVAL + " milliseconds.");

            interval = value;  //here we store the interval locally in "interval"
            Randomize();
         }
      }

      /// <summary>
      /// Get the underlying Timer Interval
      /// </summary>
      public double VarianceSkewedInterval
      {
         get { return base.Interval; }
         private set { base.Interval = value; }
      }

      #endregion

      #region Mehod

      // Figure out the randomized interval to pass to our superclass
      private void Randomize()
      {
         // Seeded with the current second, so calls within the same second draw the same value.
         Random random = new Random(DateTime.Now.Second);

         // The upper bound of Random.Next is exclusive: interval 1000 with variance 0.1 gives 900
         // to 1099; with variance 0 both bounds are 1000 and 1000 is returned.
         this.VarianceSkewedInterval = Math.Max(1, random.Next((int)(this.interval - (this.Variance * this.interval)),
                                                   (int)(this.interval + (this.Variance * this.interval))));
      }

      /// <summary>
      /// Randonmize the interval prior to starting
      /// </summary>
      public new void Start()
      {
         // Re-randomized on each start, so successive runs fire at different intervals.
         this.Randomize();
         base.Start();
      }

      #endregion

   }
}
