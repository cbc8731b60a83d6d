namespace Brivino.Pos.Entities
{
    /// <summary>
    /// PosPatient Information.
    /// </summary>
    public class PatientData : NamedReceiptBase
    {
        /// <summary>
        /// Gets or sets the patient's PatNum.
        /// </summary>
        public int PatientId
        {
            get;
            set;
        }



        /// <summary>
        /// Gets or sets the guarantor's PatNum.
        /// </summary>
        public int GuarantorId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the patient's name.
        /// </summary>
        public string PatientName
        {
            get;
            set;
        }



        /// <summary>
        /// Gets or sets the guarantor's name.
        /// </summary>
        public string GuarantorName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the patient zip code.
        /// </summary>
        public string ZipCode
        {
            get; set;
        }

        /// <summary>
        /// Gets the name of the patient and or guarantor.
        /// </summary>
        /// <returns>Name of the patient.</returns>
        public override string GetName()
        {
            // Only the patient name is returned; GuarantorName is never used, even when the
            // guarantor is the party named on the receipt.
            return PatientName;
        }
    }
}
