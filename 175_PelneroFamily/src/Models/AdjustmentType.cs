using Rallato.Common.Finance;
using Rallato.POAssist.Repository;
using Rallato.PORep.Misc;
using System.Text.RegularExpressions;

namespace Pelnero.Family.Models
{
    /// <summary>
    /// Wraps an adjustment definition whose stored description begins with a '+' for charge types
    /// and a '-' for credit types.
    /// </summary>
    public class AdjustmentType : PersistentWrapperBase<DefAdjustmentRecord>, IAdjustmentType
    {
        private string _description;

        #region Constructors

        public AdjustmentType(DefAdjustmentRecord record)
        {
            Record = record;
            // Drops the first character, taken to be the sign. For example "+Writeoff" becomes
            // "Writeoff". Whitespace before the sign is not removed.
            _description = string.IsNullOrWhiteSpace(Record.Description) ? string.Empty : Record.Description.Substring(1);
            // Whitespace is removed before the sign check, so " +X" still counts as a charge type.
            IsChargeType = Record.Description != null && Regex.Replace(Record.Description, @"\s+", "").StartsWith("+");
        }
        #endregion

        #region Properties

        public string Description
        {
            get { return _description; }
            // The setter puts the sign in front of the stored text only, so the getter returns
            // the text without its sign, as right after construction.
            set
            {
                string prefix = IsChargeType ? "+" : "-";
                _description = value;
                Record.Description = prefix + value;
            }
        }

        public byte Id
        {
            get { return Record.DefId; }
            set { Record.DefId = value; }
        }

        public bool IsChargeType { get; set; }

        #endregion
    }
}
