using System;
using System.Data;
using Rallato.Persist.Core;
using Rallato.POAssist.Progress;

namespace Rallato.POAssist
{
    /// <summary>
    /// A patient of the practice (a family member on the request-to-pay screen), read from the
    /// practice database by its id: names and SSN from admin.patient, its GUID, primary provider,
    /// address, birth date, e-mail and phones from admin.v_patient. An id that no row holds gives an invalid patient.
    /// </summary>
    public partial class Patient
    {
        private readonly PatientProgress _progress = new PatientProgress();

        public Patient()
        {
        }

        public Patient(int patientId)
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT p.lastname, p.firstname, p.mi, p.ssn, v.patient_guid, v.provider_id, "
                        + "v.address_line1, v.address_line2, v.city, v.state, v.zipcode, v.birth_date, v.email, v.home_phone, v.mobile_phone, v.work_phone, v.other_phone, p.addrid "
                        + "FROM admin.patient p LEFT JOIN admin.v_patient v ON v.patient_id = p.patid WHERE p.patid = ?";
                    IDbDataParameter id = command.CreateParameter();
                    id.ParameterName = "@patid";
                    id.Value = patientId;
                    command.Parameters.Add(id);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            PatientId = patientId;
                            LastName = Text(reader, 0);
                            FirstName = Text(reader, 1);
                            MiddleName = Text(reader, 2);
                            ActualSSN = Text(reader, 3);
                            PatientIdentifier = Text(reader, 4);
                            PrimaryProviderId = Text(reader, 5);
                            Address = new Address { Street = Text(reader, 6), Street2 = Text(reader, 7), City = Text(reader, 8), State = Text(reader, 9), Zip = Text(reader, 10), Phone = Text(reader, 13) };
                            BirthDate = reader.IsDBNull(11) ? DateTime.MinValue : Convert.ToDateTime(reader.GetValue(11));
                            Email_Address = Text(reader, 12);
                            HomePhone = Text(reader, 13);
                            MobilePhone = Text(reader, 14);
                            WorkPhone = Text(reader, 15);
                            OtherPhone = Text(reader, 16);
                            Address.AddressId = reader.IsDBNull(17) ? 0 : Convert.ToInt32(reader.GetValue(17));
                        }
                    }
                }
            }
        }

        private static string Text(IDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? string.Empty : Convert.ToString(reader.GetValue(column)).Trim();
        }

        /// <summary>Raised when the patient's information changes (profile, new or changed patient).</summary>
        public event InfoChanged InfoChangedEvent;

        public int PatientId { get; set; }

        /// <summary>The patient's GUID.</summary>
        public string PatientIdentifier { get; set; } = string.Empty;

        public string FirstName { get; set; } = string.Empty;

        public string LastName { get; set; } = string.Empty;

        public string MiddleName { get; set; } = string.Empty;

        public string ActualSSN { get; set; } = string.Empty;

        public string PrimaryProviderId { get; set; } = string.Empty;

        /// <summary>The patient's mailing address (from admin.v_patient).</summary>
        public Address Address { get; set; } = new Address();

        /// <summary>DateTime.MinValue when the birth date is not known.</summary>
        public DateTime BirthDate { get; set; }

        public string Email_Address { get; set; } = string.Empty;

        public string HomePhone { get; set; } = string.Empty;

        public string MobilePhone { get; set; } = string.Empty;

        public string WorkPhone { get; set; } = string.Empty;

        public string OtherPhone { get; set; } = string.Empty;

        /// <summary>A patient is valid once it stands for a patient row (a non-zero id).</summary>
        public bool IsValid
        {
            get { return PatientId != 0; }
        }

        public PatientProgress Progress
        {
            get { _progress.PatientId = PatientId; return _progress; }
        }

        /// <summary>Tells the listeners that this patient's information changed.</summary>
        public void OnInfoChanged(EInfoChangedReason reason)
        {
            InfoChangedEvent?.Invoke(this, new POAEventArgs(reason));
        }
    }
}
