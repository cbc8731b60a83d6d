/*
 * Maps rows of the payplan table, keyed by patient id and provider id together, to editable
 * payment-plan records. Most setters compare with their backing field and set Dirty only on a
 * change, and the two key setters also set KeyValueChanged. DoNotBillIns is not a payplan column;
 * it is read from the ProcCode table through ProcCodeId. LoadByPatId returns all plans of one
 * patient as a plain list.
 */
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.XMLEngine;

namespace Rallato.PORep.Production
{
    [TableMapping("payplan")]
    [DefineFilter(LOAD_BY_PATID, "Patid = ?", "@Patid" )]
    public class PayPlanRecord : Persistent
    {
        #region Constants
        /// <summary>
        /// Filter name used by LoadByPatId; it must match the DefineFilter attribute above.
        /// </summary>
        internal const string LOAD_BY_PATID = "LoadByPatId";
        /// <summary>
        /// Backing fields for the mapped properties, declared inside the Constants region.
        /// </summary>
        private int _patientId;
        private int _guarantorId;
        private string _providerId;
        private System.DateTime _payPlanDate;
        private decimal _total;
        private decimal _chargeAmount;
        private System.DateTime _firstchargedate;
        private decimal _initcharge;
        private System.DateTime _lastchargedate;
        private decimal _lastcharge;
        private decimal _totalcharges;
        private string _proccode;
        private byte _totalchargesnum;
        private byte _chargesmadenum;
        private byte _chargesremnum;
        private byte _autoflag;
        private byte _payplantype;
        private int _procCodeId;
        private bool _doNotBillIns;
        #endregion

        public PayPlanRecord() {}

        public PayPlanRecord(int patientId, string providerId)
        {
            // Key values are passed in the order the key properties are declared: patient id
            // first, then provider id.
            Load<PayPlanRecord>(patientId, providerId);
        }

        #region Public Properties
        [ColumnMapping("Patid"), KeyColumn]
        public int PatientId
        {
            get { return _patientId ; }
            set
            {
                if (_patientId != value)
                {
                    // Changing either key part sets KeyValueChanged as well as Dirty; the other
                    // setters set only Dirty.
                    KeyValueChanged = true;
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        [ColumnMapping("Guarid")]
        public int GuarantorId
        {
            get { return _guarantorId; }
            set
            {
                if (_guarantorId != value)
                {
                    Dirty = true;
                    _guarantorId = value;
                }
            }
        }


        [ColumnMapping("Provid"), KeyColumn]
        public string ProviderId
        {
            get { return _providerId; }
            set
            {
                if (_providerId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _providerId = value;
                }
            }
        }

        [ColumnMapping("Payplandate")]
        public System.DateTime PayPlanDate
        {
            get { return _payPlanDate; }
            set
            {
                if (_payPlanDate != value)
                {
                    Dirty = true;
                    _payPlanDate = value;
                }
            }
        }

        [ColumnMapping("Total")]
        public decimal Total
        {
            get { return _total; }
            set
            {
                if (_total != value)
                {
                    Dirty = true;
                    _total = value;
                }
            }
        }

        [ColumnMapping("Chargeamt")]
        public decimal ChargeAmount
        {
            get { return _chargeAmount; }
            set
            {
                if (_chargeAmount != value)
                {
                    Dirty = true;
                    _chargeAmount = value;
                }
            }
        }

        [ColumnMapping("Firstchargedate")]
        public System.DateTime Firstchargedate
        {
            get { return _firstchargedate; }
            set
            {
                if (_firstchargedate != value)
                {
                    Dirty = true;
                    _firstchargedate = value;
                }
            }
        }

        [ColumnMapping("Initcharge")]
        public decimal Initcharge
        {
            get { return _initcharge; }
            set
            {
                if (_initcharge != value)
                {
                    Dirty = true;
                    _initcharge = value;
                }
            }
        }

        [ColumnMapping("Lastchargedate")]
        public System.DateTime Lastchargedate
        {
            get { return _lastchargedate; }
            set
            {
                if (_lastchargedate != value)
                {
                    Dirty = true;
                    _lastchargedate = value;
                }
            }
        }

        [ColumnMapping("Lastcharge")]
        public decimal Lastcharge
        {
            get { return _lastcharge; }
            set
            {
                if (_lastcharge != value)
                {
                    Dirty = true;
                    _lastcharge = value;
                }
            }
        }

        [ColumnMapping("Totalcharges")]
        public decimal Totalcharges
        {
            get { return _totalcharges; }
            set
            {
                if (_totalcharges != value)
                {
                    Dirty = true;
                    _totalcharges = value;
                }
            }
        }

        [ColumnMapping("Proccode")]
        public string Proccode
        {
            get { return _proccode; }
            set
            {
                if (_proccode != value)
                {
                    Dirty = true;
                    _proccode = value;
                }
            }
        }

        /// <summary>
        /// Totalchargesnum, Chargesmadenum and Chargesremnum are bytes, so each count is limited to
        /// 0 through 255.
        /// </summary>
        [ColumnMapping("Totalchargesnum")]
        public byte Totalchargesnum
        {
            get { return _totalchargesnum; }
            set
            {
                if (_totalchargesnum != value)
                {
                    Dirty = true;
                    _totalchargesnum = value;
                }
            }
        }

        [ColumnMapping("Chargesmadenum")]
        public byte Chargesmadenum
        {
            get { return _chargesmadenum; }
            set
            {
                if (_chargesmadenum != value)
                {
                    Dirty = true;
                    _chargesmadenum = value;
                }
            }
        }

        [ColumnMapping("Chargesremnum")]
        public byte Chargesremnum
        {
            get { return _chargesremnum; }
            set
            {
                if (_chargesremnum != value)
                {
                    Dirty = true;
                    _chargesremnum = value;
                }
            }
        }

        [ColumnMapping("Autoflag")]
        public byte Autoflag
        {
            get { return _autoflag; }
            set
            {
                if (_autoflag != value)
                {
                    Dirty = true;
                    _autoflag = value;
                }
            }
        }

        [ColumnMapping("Payplantype")]
        public byte Payplantype
        {
            get { return _payplantype; }
            set
            {
                if (_payplantype != value)
                {
                    Dirty = true;
                    _payplantype = value;
                }
            }
        }
        /// <summary>
        /// ProcCodeId
        /// </summary>
        [XMLSingleNode("ProcCodeId")]
        [ForeignKey("ProcCode", "ProcCodeId")]
        [ColumnMapping("ProcCodeId")]
        public int ProcCodeId
        {
            get => _procCodeId;

            set
            {
                // Sets Dirty even when the value is unchanged, unlike the other setters in this
                // class.
                Dirty = true;
                _procCodeId = value;
            }
        }

        /// <summary>
        /// Has no ColumnMapping. The value comes from DoNotBillInsFlag in the ProcCode row whose
        /// ProcCodeId matches this record's, so it follows ProcCodeId rather than a payplan column.
        /// </summary>
        [XMLSingleNode("doNotBillInsFlag")]
        [ForeignColumn("ProcCode", "DoNotBillInsFlag", "ProcCodeId")]
        public bool DoNotBillIns
        {
            get { return _doNotBillIns; }
            set
            {
                if (_doNotBillIns != value)
                {
                    Dirty = true;
                    _doNotBillIns = value;
                }
            }
        }

        #endregion

        public static List<PayPlanRecord> LoadByPatId(int patId, IConnection con)
        {
            var list = new List<PayPlanRecord>();
            // Runs the patient filter on the given connection.
            var planEntities = EntityCollection<PayPlanRecord>.LoadByFilter(con, LOAD_BY_PATID, patId);

            // Copies each loaded record into the new List; the list holds the loaded objects
            // themselves.
            foreach (var planEntity in planEntities)
            {
                list.Add(planEntity);
            }

            return list;
        }
    }
}
