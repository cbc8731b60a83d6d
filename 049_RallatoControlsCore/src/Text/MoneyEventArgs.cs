/*
 * Money counterparts of the decimal types: an exception that records a value and a lower and upper
 * bound under the fixed message "Money value is out of range", and event arguments that carry one
 * decimal amount. Values are stored exactly as given, with no rounding, currency or range
 * handling, and every property has a public setter.
 */
using System;

namespace Rallato.Controls.Core.Text
{
    public class MoneyOutOfRangeException : Exception
    {

        #region Data Members

        private decimal _value;
        private decimal _lowerRange;
        private decimal _upperRange;

        #endregion


        #region [ Constructor(s) ]


        /// <summary>
        /// Only stores the three arguments, without checking that value lies outside the range or
        /// that lowerRange is below upperRange.
        /// </summary>
        public MoneyOutOfRangeException(decimal value, decimal lowerRange, decimal upperRange) :
            base("Money value is out of range")
        {
            this._value = value;
            this._lowerRange = lowerRange;
            this._upperRange = upperRange;
        }


        #endregion


        #region [ Public Properties ]

        public decimal Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public decimal LowerRange
        {
            get { return _lowerRange; }
            set { _lowerRange = value; }
        }

        public decimal UpperRange
        {
            get { return _upperRange; }
            set { _upperRange = value; }
        }

        #endregion


    }

    public class MoneyEventArgs : System.EventArgs
    {
        #region [ Private  Class Members ]

        private decimal m_value;

        #endregion

        #region [ Construction ]

        /// <summary>
        /// Value stays 0m until it is set.
        /// </summary>
        public MoneyEventArgs() : base()
        {
        }

        public MoneyEventArgs(decimal a_value) : base()
        {
            m_value = a_value;
        }

        #endregion

        #region [ Properties ]

        public decimal Value
        {
            get { return m_value; }
            set { m_value = value; }
        }



        #endregion
    }
}
