/*
 * Maps practice settings (name, address, phone, contact and officer ids, bank number, fiscal
 * month) onto columns of the rsc view through persistence attributes. The two constant column
 * parameters supply fixed values for rsctype and rscid alongside those columns.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.Office.API.PracticeSetup.Data
{
    [ViewMapping("rsc")]
    [ConstantColumnParameter("rsctype", 0)]
    [ConstantColumnParameter("rscid", "-PR-")]
    public class PracticeRecord
    {
        public PracticeRecord()
        {
        }

        [ColumnMapping("Practicename")]
        public string PracticeName { get; set; }

        [ColumnMapping("Street1")]
        public string Street1 { get; set; }

        [ColumnMapping("City")]
        public string City { get; set; }

        [ColumnMapping("Phoneext")]
        public string PhoneExt { get; set; }

        [ColumnMapping("State")]
        public string State { get; set; }

        /// <summary>
        /// FormatAsZip and FormatAsPhone mark these two fields for zip and phone formatting by the
        /// persistence layer.
        /// </summary>
        [ColumnMapping("Zipcode")]
        [FormatAsZip]
        public string ZipCode { get; set; }

        [ColumnMapping("Phone")]
        [FormatAsPhone]
        public string Phone { get; set; }

        [ColumnMapping("Street2")]
        public string Street2 { get; set; }

        [ColumnMapping("Medicaid")]
        public string AdministrativeContactId { get; set; }

        [ColumnMapping("Drugid")]
        public string HipaaOfficerId { get; set; }

        [ColumnMapping("DepositSlip")]
        public string BankNumber { get; set; }

        /// <summary>
        /// FiscalMonth is a byte, so the stored column value must fit in 0 to 255.
        /// </summary>
        [ColumnMapping("rscclass")]
        public byte FiscalMonth { get; set; }
    }
}
