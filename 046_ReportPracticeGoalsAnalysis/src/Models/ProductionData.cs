/*
 * One goal-versus-production row. The base class takes goal and production, and the constructors
 * set display text for a single date, a date range or a free label. The label constructor leaves
 * Date at its default.
 */
using Report.Common.Models;
using System;
using System.Xml.Serialization;

namespace Report.PracticeGoalsAnalysis.Models
{
    public class ProductionData : GoalVarianceAmount
    {
        public ProductionData()
        {
        }

        public ProductionData(string dateDisplay, decimal goal, decimal production) : this(default(DateTime), goal, production)
        {
            DateDisplay = dateDisplay;
        }

        public ProductionData(DateTime date, decimal goal, decimal production) : base(goal, production)
        {
            Date = date;
            DateDisplay = date.ToString("d");
            // A zero goal is shown as 100 percent rather than divided; otherwise, e.g. production
            // 1500 over goal 2000 formats 0.75 as a percent in the current culture.
            Percent = goal == 0 ? string.Format("{0:P}", 1) : (production / goal).ToString("P");
        }

        public ProductionData(DateTime dateStart, DateTime dateEnd, decimal goal, decimal production) : this(dateStart, goal, production)
        {
            DateEnd = dateEnd;
            // DateDisplay already holds the start date in short form, so the result reads start -
            // end.
            DateDisplay = string.Format("{0} - {1:d}", DateDisplay, dateEnd);
        }

        public string DateDisplay { get; set; }

        public string Percent { get; set; }
        [XmlIgnore]
        public DateTime Date { get; set; }
        [XmlIgnore]
        public DateTime DateEnd { get; set; }
    }
}
