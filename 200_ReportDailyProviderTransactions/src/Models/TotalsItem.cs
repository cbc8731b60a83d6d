/*
 * One named total holding a decimal value and a cached display string that is refreshed each time
 * Value is set.
 */
using System;

namespace Report.DailyProviderTransactions.Models
{
    [Serializable]
    public class TotalsItem
    {
        public TotalsItem()
            : this(string.Empty, 0, false)
        { }

        public TotalsItem(string name)
            : this(name, 0, false)
        { }

        public TotalsItem(string name, bool isHighlighted)
            : this(name, 0, isHighlighted)
        { }

        public TotalsItem(string name, decimal value, bool isHighlighted)
        {
            Name = name;
            // DisplayFormat is set before Value because the Value setter formats with it;
            // reversing the two lines would format the initial value without "N".
            DisplayFormat = "N";
            Value = value;
            IsHighlighted = isHighlighted;
        }

        public string Name { get; set; }

        private decimal _value;
        public decimal Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // DisplayValue is recomputed only here, so changing DisplayFormat alone leaves the
                // old text. For example, 1234.5 with "N" gives "1,234.50" under an en-US culture.
                DisplayValue = _value.ToString(DisplayFormat);
            }
        }

        public string DisplayValue { get; set; }

        public bool IsHighlighted { get; set; }

        public string DisplayFormat { get; set; }
        }
}
