using Rallato.Common.Progress;
using Rallato.Persist;

namespace Rallato.Office.API.InactivateProvider.Models
{
    /// <summary>
    /// Represents a <see cref="ProcedureCode"/>.
    /// </summary>
    [TableMapping("ProcCode")]
    public class ProcedureCode : PersistData
    {
        /// <summary>
        /// Gets or sets the code identifier.
        /// </summary>
        [ColumnMapping("ProcCodeId"), KeyColumn]
        public virtual int CodeId
        {
            // SetValue is used instead of plain assignment in every setter here.
            get { return _codeId; } set { SetValue(ref _codeId, value); }
        }
        private int _codeId;

        /// <summary>
        /// Gets or sets the ADA code.
        /// </summary>
        [ColumnMapping("ADACode")]
        public virtual string ADACode
        {
            get { return _adaCode; } set { SetValue(ref _adaCode, value); }
        }
        private string _adaCode;

        /// <summary>
        /// Gets or sets the description of the code.
        /// </summary>
        [ColumnMapping("Descript")]
        public virtual string Description
        {
            get { return _description; } set { SetValue(ref _description, value); }
        }
        private string _description;

        /// <summary>
        /// Maps to the treatmentarea column as the enum type.
        /// </summary>
        [ColumnMapping("treatmentarea")]
        public virtual EProcedureTreatmentArea TreatmentArea
        {
            get { return _treatmentArea; } set { SetValue(ref _treatmentArea, value); }
        }
        private EProcedureTreatmentArea _treatmentArea;

        /// <summary>
        /// Maps to the addtlcodesflag column as the enum type.
        /// </summary>
        [ColumnMapping("addtlcodesflag")]
        public virtual EAdditionalCodesFlag AdditionalCodesFlag
        {
            get { return _additionalCodesFlag; } set { SetValue(ref _additionalCodesFlag, value); }
        }
        private EAdditionalCodesFlag _additionalCodesFlag;
    }
}
