/*
 * Pairs a provider id with an account state that the attributes tie to the UserInfo table's
 * AccountState column through ProvId; the ProviderId override passes straight through to the base
 * property and only adds the key and column attributes.
 */
using Rallato.Persist;
using Rallato.Common.Security;
using Rallato.Persist.Core;
using System.Xml.Serialization;

namespace Rallato.PORep.Practice
{
    public class ProviderAccountStateRecord : ProviderRecord
    {
        [ForeignColumn("UserInfo", "AccountState", "ProvId")]
        public EAccountState AccountState { get; set; }

        [ForeignKey("UserInfo", "ProvId"), ColumnMapping("ProvId")]
        public override string ProviderId
        {
            get { return base.ProviderId; }
            set { base.ProviderId = value; }
        }

        public ProviderAccountStateRecord() : base() { }
    }
}
