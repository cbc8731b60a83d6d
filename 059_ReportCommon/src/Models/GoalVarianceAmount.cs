using System.Xml.Serialization;

namespace Report.Common.Models
{
    /// <summary>
    /// A production amount against its goal, with the variance (amount less goal); the Value members
    /// hold the numbers, the others the currency text that the report shows.
    /// </summary>
    public class GoalVarianceAmount
    {
        public GoalVarianceAmount()
        {
        }

        public GoalVarianceAmount(decimal? goal, decimal amount)
        {
            HasGoal = goal.HasValue;
            GoalValue = goal ?? 0m;
            AmountValue = amount;
            VarianceValue = AmountValue - GoalValue;
            Goal = GoalValue.ToString("C");
            Amount = AmountValue.ToString("C");
            Variance = VarianceValue.ToString("C");
        }

        public string Goal { get; set; }

        public string Amount { get; set; }

        public string Variance { get; set; }

        [XmlIgnore]
        public bool HasGoal { get; set; }

        [XmlIgnore]
        public decimal GoalValue { get; set; }

        [XmlIgnore]
        public decimal AmountValue { get; set; }

        [XmlIgnore]
        public decimal VarianceValue { get; set; }

        [XmlIgnore]
        public bool IsZero => GoalValue == 0m && AmountValue == 0m;
    }
}
