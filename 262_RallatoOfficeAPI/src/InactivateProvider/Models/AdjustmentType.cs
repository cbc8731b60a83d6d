namespace Rallato.Office.API.InactivateProvider.Models
{
    using System.Text.RegularExpressions;

    using Rallato.POAssist.Repository;
    using Rallato.Common.Finance;
    using Rallato.PORep.Misc;

    /// <summary>
    /// Class AdjustmentType.
    /// </summary>
    /// <seealso cref="PersistentWrapperBase{DefAdjustmentRecord}" />
    public class AdjustmentType : PersistentWrapperBase<DefAdjustmentRecord>, IAdjustmentType
    {
        private string _description;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdjustmentType"/> class.
        /// </summary>
        /// <param name="record">The record.</param>
        public AdjustmentType(DefAdjustmentRecord record)
        {
            this.Record = record;

            // The first character of the stored description is taken as the charge marker and
            // dropped. Only that character is removed, so leading whitespace before the sign would
            // shift the text.
            this._description = string.IsNullOrWhiteSpace(this.Record.Description) ? string.Empty :
                this.Record.Description.Substring(1);

            // Whitespace is removed before the check, so " +Fee" counts as a charge. A description
            // with no leading + is treated as a credit.
            this.IsChargeType = this.Record.Description != null && Regex.Replace(this.Record.Description, "\\s+", "").StartsWith("+");
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get => _description;
            set
            {
                // The sign is put back on write, so Record.Description always begins with + or -,
                // depending on IsChargeType at the moment of the set.
                var symbol = IsChargeType ? "+" : "-";
                _description = value;
                Record.Description = symbol + value;
            }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public byte Id
        {
            get => Record.DefId;
            set => Record.DefId = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is charge type.
        /// </summary>
        /// <value><c>true</c> if this instance is charge type; otherwise, <c>false</c>.</value>
        public bool IsChargeType { get; set; }
    }
}
