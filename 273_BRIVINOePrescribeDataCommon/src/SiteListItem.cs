/*
 * Describes one site in a list: two local ids, short and full names, a MemberOf value, city and
 * state, an optional enabled flag and a grouping.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    public class SiteListItem
    {
        public string LocalSiteId1 { get; set; }

        public string LocalSiteId2 { get; set; }

        public string SiteShortName { get; set; }

        public string SiteName { get; set; }

        public string MemberOf { get; set; }        

        public string City { get; set; }

        public string State { get; set; }

        public bool? Enabled { get; set; }

        public SiteGrouping Grouping { get; set; }



        public SiteListItem()
        {
        }
    }
}
