namespace Rallato.POAssist
{
    public partial class ReferralEntity
    {
        /// <summary>"Title Last, First M", the parts that are empty left out.</summary>
        public string Name_TLFM
        {
            get
            {
                string name = string.IsNullOrEmpty(Title) ? LastName : Title + " " + LastName;
                if (!string.IsNullOrEmpty(FirstName))
                    name += ", " + FirstName;
                if (!string.IsNullOrEmpty(MiddleInitial))
                    name += " " + MiddleInitial;
                return name.Trim();
            }
        }
    }
}
