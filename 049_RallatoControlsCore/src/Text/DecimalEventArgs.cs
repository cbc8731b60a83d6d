/*
 * Defines an exception that carries a decimal value together with the lower and upper bounds
 * passed with it, and event arguments that carry a single decimal value to handlers. Both keep
 * their values in plain fields behind public getters and setters, so a catch block or handler can
 * read or overwrite them.
 */
using System;


namespace Rallato.Controls.Core.Text
{

    public class DecimalOutOfRangeException : System.Exception
    {
        private decimal _value;
        private decimal _lowerRange;
        private decimal _upperRange;

        /// <summary>
        /// The constructor only stores its arguments. It never compares value with the bounds, and
        /// a lower bound above the upper one is accepted.
        /// </summary>
        public DecimalOutOfRangeException(decimal value, decimal lowerRange, decimal upperRange) :
            base("Decimal value is out of range")
        {
            this._value = value;
            this._lowerRange = lowerRange;
            this._upperRange = upperRange;
        }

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


    }

    public class DecimalEventArgs : EventArgs
    {
        private decimal m_value;

        /// <summary>
        /// Leaves Value at the decimal default, 0m.
        /// </summary>
        public DecimalEventArgs() : base()
        {
        }

        public DecimalEventArgs(decimal a_value) : base()
        {
            m_value = a_value;
        }

        public decimal Value
        {
            get { return m_value; }
            set { m_value = value; }
        }



    }
}
