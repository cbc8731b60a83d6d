/*
 * Data carrier for one string key and value pair, tied to a lookup by its DHNSLookupID. All three
 * start null.
 */
namespace BRIVINO.Common.Model
{
    public class NodeMetaData
    {
        private string dHNSLookupID = null;
        private string key = null;
        private string value = null;
        
        public string DHNSLookupID
        {
            get { return dHNSLookupID; }
            set { dHNSLookupID = value; }
        }


        public string Key
        {
            get { return key; }
            set { key = value; }
        }


        public string Value
        {
            get { return this.value; }
            // The field is named value, so the setter needs this. to tell it apart from the
            // implicit value parameter.
            set { this.value = value; }
        }
    }
}
