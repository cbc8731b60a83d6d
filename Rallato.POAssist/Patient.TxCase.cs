using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>
    /// What the treatment case report reads of a patient: the name with title, the chart number and
    /// the benefits paid this year under other plans (admin.patient primbenefits / secbenefits).
    /// </summary>
    public partial class Patient
    {
        private bool _benefitsLoaded;
        private decimal _primaryBenefits;
        private decimal _secondaryBenefits;

        /// <summary>"First M. Last, Title" (no comma part when the patient has no title).</summary>
        public string Name_FMLT
        {
            get
            {
                string name = string.Join(" ", new[] { FirstName, string.IsNullOrEmpty(MiddleName) ? string.Empty : MiddleName + ".", LastName }).Replace("  ", " ").Trim();
                return string.IsNullOrEmpty(Title) ? name : name + ", " + Title;
            }
        }

        public string ChartNumber
        {
            get { return ChartNum; }
        }

        public decimal PrimaryBenefits
        {
            get { LoadBenefits(); return _primaryBenefits; }
        }

        public decimal SecondaryBenefits
        {
            get { LoadBenefits(); return _secondaryBenefits; }
        }

        private void LoadBenefits()
        {
            if (_benefitsLoaded || PatientId == 0)
                return;
            _benefitsLoaded = true;
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT primbenefits, secbenefits FROM admin.patient WHERE patid = ?";
                    IDbDataParameter id = command.CreateParameter();
                    id.ParameterName = "@patid";
                    id.Value = PatientId;
                    command.Parameters.Add(id);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            _primaryBenefits = reader.IsDBNull(0) ? 0m : Convert.ToDecimal(reader.GetValue(0));
                            _secondaryBenefits = reader.IsDBNull(1) ? 0m : Convert.ToDecimal(reader.GetValue(1));
                        }
                    }
                }
            }
        }
    }
}
