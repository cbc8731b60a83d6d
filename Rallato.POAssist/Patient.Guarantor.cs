using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>
    /// The patient's family: its guarantor (the head of the family account, from admin.patient's
    /// guarid and isguar, read once on first use) and its name in "Last, First M." form.
    /// </summary>
    public partial class Patient
    {
        private bool _familyLoaded;
        private int _guarantorId;
        private bool _isGuarantor;

        public int GuarantorId
        {
            get { LoadFamily(); return _guarantorId; }
            set { _familyLoaded = true; _guarantorId = value; }
        }

        public bool IsGuarantor
        {
            get { LoadFamily(); return _isGuarantor; }
        }

        /// <summary>The guarantor's patient (an invalid patient when there is none).</summary>
        public Patient Guarantor
        {
            get { return GuarantorId == PatientId ? this : new Patient(GuarantorId); }
        }

        /// <summary>"Last, First M. " with its trailing space: the form that 018's SelectPatientRecord.Name_LFM gives, with which picked names are compared.</summary>
        public string Name_LFM
        {
            get
            {
                string name = LastName + ", " + FirstName + " ";
                if (!string.IsNullOrEmpty(MiddleName))
                {
                    name += MiddleName + ". ";
                }
                return name;
            }
        }

        private void LoadFamily()
        {
            if (_familyLoaded || PatientId == 0)
            {
                return;
            }

            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT guarid, isguar FROM admin.patient WHERE patid = ?";
                    IDbDataParameter id = command.CreateParameter();
                    id.ParameterName = "@patid";
                    id.Value = PatientId;
                    command.Parameters.Add(id);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            _guarantorId = reader.IsDBNull(0) ? 0 : Convert.ToInt32(reader.GetValue(0));
                            _isGuarantor = !reader.IsDBNull(1) && Convert.ToBoolean(reader.GetValue(1));
                        }
                    }
                }
            }
            _familyLoaded = true;
        }
    }
}
