namespace Rallato.Office.API.InactivateProvider.Models
{
    using System;

    using Rallato.Common.Finance;
    using Rallato.Common.Progress;
    using Rallato.Persist;

    /// <summary>
    /// Represents a single line in the FullProcLog table.
    /// Property Amount is the money value, not the procedure fee.
    /// </summary>
    [TableMapping("FullProcLog")]
    [DefineFilter(ProviderIdFilter, "provid = ?", "@GuarId")]
    public class Transaction : PersistData, ITransactionEntry
    {
        /// <summary>
        /// Gets the name ProviderId Filter.
        /// </summary>
        public const string ProviderIdFilter = nameof(ProviderIdFilter);

        private int _procedureId;
        private decimal _amount;
        private DateTime _createDate;
        private DateTime _date;
        private string _providerId;
        private int _patientId;
        private int _guarantorId;
        private int _linkedToPatientID;
        private EProcLogClass _procLogClass;
        private EChartStatus _chartStatus;
        private byte _procLogOrder;

        /// <summary>
        /// Gets or sets the ProcedureId of the Transaction ("ProcId" column).
        /// </summary>
        [ColumnMapping("ProcId")]
        [KeyColumn]
        public int ProcedureId
        {
            get
            {
                return this._procedureId;
            }

            set
            {
                this.SetValue(ref this._procedureId, value);
            }
        }

        /// <summary>
        /// Gets or sets the money value of the Transaction ("Amt" column).
        /// </summary>
        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get
            {
                return this._amount;
            }

            set
            {
                this.SetValue(ref this._amount, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="GuarantorId"/> of the Transaction ("GuarId" column).
        /// </summary>
        [ColumnMapping("GuarId")]
        public int GuarantorId
        {
            get
            {
                return this._guarantorId;
            }

            set
            {
                this.SetValue(ref this._guarantorId, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="PatientId"/> of the Transaction ("PatId" column).
        /// </summary>
        [ColumnMapping("PatId")]
        public int PatientId
        {
            get
            {
                return this._patientId;
            }

            set
            {
                this.SetValue(ref this._patientId, value);
            }
        }

        /// <summary>
        /// Gets or sets the linked ID of the Transaction ("ProcCodeId" column).
        /// </summary>
        [ColumnMapping("ProcCodeId")]
        public int LinkedToPatientID
        {
            get
            {
                return this._linkedToPatientID;
            }

            set
            {
                this.SetValue(ref this._linkedToPatientID, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ProviderId"/> of the Transaction ("ProvId" column).
        /// </summary>
        [ColumnMapping("ProvId")]
        public string ProviderId
        {
            get
            {
                return this._providerId;
            }

            set
            {
                this.SetValue(ref this._providerId, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CreateDate"/> of the Transaction ("CreateDate" column).
        /// </summary>
        [ColumnMapping("CreateDate")]
        public DateTime CreateDate
        {
            get
            {
                return this._createDate;
            }

            set
            {
                this.SetValue(ref this._createDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Date"/> of the Transaction (the date of the procedure, "ProcDate" column).
        /// </summary>
        [ColumnMapping("ProcDate")]
        public DateTime Date
        {
            get
            {
                return this._date;
            }

            set
            {
                this.SetValue(ref this._date, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ProcLogClass"/> of the Transaction.
        /// </summary>
        [ColumnMapping("procLogClass")]
        public EProcLogClass ProcLogClass
        {
            get
            {
                return this._procLogClass;
            }

            set
            {
                this.SetValue(ref this._procLogClass, value);
            }
        }

        /// <summary>
        /// Gets or sets chart status for type Payment, Refund, Adjustment and Writeoff. (php,eob,int,com,chg).
        /// </summary>
        [ColumnMapping("ChartStatus")]
        public EChartStatus ChartStatus
        {
            get
            {
                return this._chartStatus;
            }

            set
            {
                this.SetValue(ref this._chartStatus, value);
            }
        }

        /// <summary>
        /// Gets or sets the log entry code number (ProcLogOrder).
        /// </summary>
        [ColumnMapping("ProcLogOrder")]
        public byte ProcLogOrder
        {
            get
            {
                return this._procLogOrder;
            }

            set
            {
                this.SetValue(ref this._procLogOrder, value);
            }
        }
    }
}
