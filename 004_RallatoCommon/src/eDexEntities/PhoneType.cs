/*
 * Phone number kinds, each with a Description attribute that holds its display label.
 */
using System.ComponentModel;
namespace Rallato.Common.eDexEntities
{
    public enum PhoneType
    {
        [Description("Home")]
        Home,
        [Description("Work")]
        Work,
        /// <summary>
        /// The label here reads Home Fax, so it differs from the member name.
        /// </summary>
        [Description("Home Fax")]
        Fax,
        [Description("Mobile")]
        Mobile,
        [Description("Work Fax")]
        WorkFax,
        [Description("Pager")]
        Pager,
        [Description("Preferred")]
        Preferred,
        [Description("Other")]
        Other
    }
}
