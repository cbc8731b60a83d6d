namespace Rallato.Office.API.InactivateProvider.Models
{
    using System;

    using Rallato.POAssist.Repository;
    using Rallato.PORep.Finance;

    /// <summary>
    /// Class Adjustment.
    /// </summary>
    /// <seealso cref="PersistentWrapperBase{AdjustmentsRecord}" />
    public class Adjustment : PersistentWrapperBase<AdjustmentsRecord>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Adjustment"/> class.
        /// </summary>
        public Adjustment()
        {
            Record = new AdjustmentsRecord();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Adjustment"/> class.
        /// </summary>
        /// <param name="record">The record.</param>
        public Adjustment(AdjustmentsRecord record)
        {
            Record = record;
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public int Id => Record.Id;

        /// <summary>
        /// Gets or sets the link entity identifier.
        /// </summary>
        /// <value>The link entity identifier.</value>
        public int LinkEntitytId
        {
            get => Record.LinkAdjustmentId;
            set => Record.LinkAdjustmentId = value;
        }

        /// <summary>
        /// Gets the create date.
        /// </summary>
        /// <value>The create date.</value>
        public DateTime CreateDate => Record.CreateDate;

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date
        {
            get => Record.Date;
            set => Record.Date = value;
        }

        /// <summary>
        /// Gets or sets the guarantor identifier.
        /// </summary>
        /// <value>The guarantor identifier.</value>
        public int GuarantorId
        {
            get => Record.GuarantorId;
            // Setting the guarantor also sets the patient ID to the same value, so both stay equal
            // whenever they are set through this property.
            set => Record.GuarantorId = Record.PatientId = value;
        }

        /// <summary>
        /// Gets or sets the linked to identifier.
        /// </summary>
        /// <value>The linked to identifier.</value>
        public int LinkedToId
        {
            get => Record.LinkedToId;
            set => Record.LinkedToId = value;
        }

        /// <summary>
        /// Gets or sets the provider identifier.
        /// </summary>
        /// <value>The provider identifier.</value>
        public string ProviderId
        {
            get => Record.ProviderId;
            set => Record.ProviderId = value;
        }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public decimal Amount
        {
            get => Record.Amount;
            set => Record.Amount = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is offsetting.
        /// </summary>
        /// <value><c>true</c> if this instance is offsetting; otherwise, <c>false</c>.</value>
        public bool IsOffsetting
        {
            get => Record.IsOffsetting;
            set => Record.IsOffsetting = value;
        }

        /// <summary>
        /// Gets or sets the definition identifier.
        /// </summary>
        /// <value>The definition identifier.</value>
        public sbyte DefinitionId
        {
            get => Record.DefinitionId;
            set => Record.DefinitionId = value;
        }

        /// <summary>
        /// Gets or sets the note.
        /// </summary>
        /// <value>The note.</value>
        public string Note
        {
            get => Record.NoteText;
            set => Record.NoteText = value;
        }
    }
}
