using Rallato.Common;
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// A billing type of the practice: a FullDef row whose DefType is BillingType.
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.BillingType)]
    public class DefBillingTypeRecord : Persistent
    {
        private byte _defid;
        private string _description;
        public DefBillingTypeRecord() { }

        [ColumnMapping("defid")]
        [KeyColumn]
        public byte DefId
        {
            get { return _defid; }
            set
            {
                if (_defid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _defid = value;
                }
            }
        }

        [ColumnMapping("descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        /// <summary>
        /// The number and the description, as the billing type lists show them ("2 - Insurance").
        /// </summary>
        public string NumberedDescription
        {
            get { return string.Format("{0} - {1}", DefId, Description); }
        }
    }
}
