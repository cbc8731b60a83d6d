/*
 * ORM mapping of an operatory_view row, exposed as IOperatoryControlData, with Opid as key column
 * and automatic timestamping switched off.
 */
using Rallato.Common;
using Rallato.Common.Controls.Core;
using Rallato.Common.ORM;
using Rallato.Common.ORM.Attributes;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.Controls.Core.DataProviders.Data
{
    [TableMapping("operatory_view")]
    [IgnoreAutoTimestamp]
    public class OperatoryRecord : PersistData, IOperatoryControlData
    {
        public OperatoryRecord()
        {            
        }

        [ColumnMapping("Opid")]
        [KeyColumn]
        public string OperatoryId { get; set; }

        /// <summary>
        /// A byte, so the mapped Idnum values must fall within 0 to 255.
        /// </summary>
        [ColumnMapping("Idnum")]
        public byte IdNum { get; set; }

        [ColumnMapping("Title")]
        public string Title { get; set; }
    }
}
