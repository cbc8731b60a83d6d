/*
 * Describes one provider in a list, with ids, name parts, site and flags, and builds a display
 * name from a format that can be replaced.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    public class ProviderListItem
    {
        public string LocalProviderId1 { get; set; }

        public string LocalProviderId2 { get; set; }

        public string DisplayId { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string Title { get; set; }

        public string SiteName { get; set; }

        public bool? Enabled { get; set; }

        public bool Staff { get; set; }



        /// <summary>
        /// The format indices are 0 first, 1 middle, 2 last and 3 title, so the default gives the
        /// last name, title, a comma, then the first and middle names. A new format that uses an
        /// index above 3 makes FullName throw FormatException.
        /// </summary>
        private string fullNameFormat = "{2} {3}, {0} {1}";
        public string FullName
        {
            get
            {
                // Custom provider display name format "{2} {3}, {0} {1}"
                    
                return string.Format(fullNameFormat, FirstName, MiddleName, LastName, Title);
            }
        }

        public void SetFullNameFormat(string newFormat)
        {
            fullNameFormat = newFormat;
        }



        public ProviderListItem()
        {
            LastName = "";
        }
    }
}
