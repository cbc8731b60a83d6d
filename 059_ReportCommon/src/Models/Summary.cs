using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.Common.Models
{
    /// <summary>
    /// One summary row: a label, the number of transactions and their amount, the total that the amount
    /// is a part of (its percentage), and the rows of a sub-calculator under it.
    /// </summary>
    public class Summary
    {
        public Summary()
        {
        }

        public Summary(string title, int count, decimal amount) : this(title, count, amount, amount)
        {
        }

        public Summary(string title, int count, decimal amount, decimal total)
        {
            Label = title;
            CountValue = count;
            AmountValue = amount;
            TotalValue = total;
        }

        public string Label { get; set; }

        public string Count { get => CountValue.ToString("N0"); set { } }

        public string Amount { get => AmountValue.ToString("C"); set { } }

        public string Percent { get => PercentOfTotal.ToString("P"); set { } }

        /// <summary>The amount's share of the total (0.25 for a quarter).</summary>
        [XmlIgnore]
        public decimal PercentOfTotal => TotalValue == 0m ? 0m : AmountValue / TotalValue;

        [XmlIgnore]
        public int CountValue { get; set; }

        [XmlIgnore]
        public decimal AmountValue { get; set; }

        [XmlIgnore]
        public decimal TotalValue { get; set; }

        public string SortId { get; set; }

        [XmlIgnore]
        public object UniqueId { get; set; }

        [XmlElement("Summary")]
        public List<Summary> Items { get; set; } = new List<Summary>();

        public void AddRange(IEnumerable<Summary> items)
        {
            Items.AddRange(items);
        }
    }
}
