using Rallato.PORep;

namespace Rallato.POAssist
{
    /// <summary>A patient's employer (admin.employer); not valid when the employer id is 0 or the row is missing.</summary>
    public partial class Employer
    {
        private readonly EmployerRecord record;

        public Employer(int employerId)
            : this(employerId > 0 ? new EmployerRecord(employerId) : null)
        {
        }

        internal Employer(EmployerRecord record)
        {
            this.record = record;
        }

        public bool IsValid => record != null && record.EmployerId > 0;
        public string Name => record?.Name;
        public string Street => record?.Street;
        public string Street2 => record?.Street2;
        public string City => record?.City;
        public string State => record?.State;
        public string Zip => record?.Zip;
        public string Phone => record?.Phone;
    }
}
