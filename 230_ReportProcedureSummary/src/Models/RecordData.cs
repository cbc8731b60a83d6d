/*
 * Shared value types for report rows. RecordData pairs an id with period and year-to-date
 * ReportPartData and orders records naturally by id. ReportPartData turns a count and an amount
 * into the preformatted strings that the XML report carries. It also keeps the percent as a
 * number.
 */
using System;
using System.Xml.Serialization;
using Rallato.Common.Helpers;

namespace Report.ProcedureSummary.Models
{
    public class RecordData<T> : IComparable<RecordData<T>>
    {
        public RecordData()
        {
        }

        public RecordData(T id, ReportPartData completedProcedures, ReportPartData completedYTDProcedures)
        {
            this.Id = id;
            this.CompletedProcedures = completedProcedures;
            this.CompletedYTDProcedures = completedYTDProcedures;
        }

        /// <summary>
        /// Id is left out of the XML; only the two parts are written.
        /// </summary>
        [XmlIgnore]
        public T Id { get; set; }

        public ReportPartData CompletedProcedures { get; set; }

        public ReportPartData CompletedYTDProcedures { get; set; }

        public virtual int CompareTo(RecordData<T> other)
        {
            return new NaturalComparer().Compare(this.Id, other.Id);
        }
    }

    public class ReportPartData
    {
        public ReportPartData()
            : this(string.Empty)
        {
        }

        public ReportPartData(string title)
            : this(title, 0, 0m, 1m)
        {
        }

        public ReportPartData(string title, int quantity, decimal recordTotal)
            : this(title, quantity, recordTotal, recordTotal)
        {
            // The chained constructor divides recordTotal by max(recordTotal, 1), which is below 1
            // for totals under 1. This constructor therefore forces the result to 100 percent.
            this.PercentValue = 100m;
            this.Percent = 1M.ToString("P0");
        }

        public ReportPartData(string title, int quantity, decimal recordTotal, decimal total)
        {
            this.Title = title;
            // ToString without a culture formats with the current culture, so separators depend on
            // the machine running the report.
            this.Quantity = quantity.ToString("N0");
            this.Total = recordTotal.ToString("N");
            // Quantity is clamped to at least 1. For example, 4 items totalling 200 give an
            // average of 50, while 0 items give the record total itself.
            this.Average = (recordTotal / Math.Max(quantity, 1)).ToString("N");
            // The divisor is clamped to at least 1. For example, recordTotal 200 against a total
            // of 800 gives 0.25, so PercentValue is 25. A total of 1 or less divides by 1, so the
            // fraction equals recordTotal.
            var percentValue = recordTotal / Math.Max(total, 1m);
            this.PercentValue = 100m * percentValue;
            this.Percent = percentValue.ToString("P");
        }

        public string Title { get; set; }

        public string Quantity { get; set; }

        public string Total { get; set; }

        public string Average { get; set; }

        [XmlIgnore]
        public decimal PercentValue { get; set; }

        public string Percent { get; set; }
    }
}
