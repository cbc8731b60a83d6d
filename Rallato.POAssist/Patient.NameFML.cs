namespace Rallato.POAssist
{
    public partial class Patient
    {
        /// <summary>First name, middle name and last name, single-spaced ("Ann M Lee"), as Provider.Name_FML.</summary>
        public string Name_FML
        {
            get { return string.Join(" ", new[] { FirstName, MiddleName, LastName }).Replace("  ", " ").Trim(); }
        }
    }
}
