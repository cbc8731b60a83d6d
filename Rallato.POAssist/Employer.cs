using Rallato.PORep;

namespace Rallato.POAssist
{
    /// <summary>A patient's employer (admin.employer); not valid when the employer id is 0 or the row is missing.</summary>
    public partial class Employer
    {
        private EmployerRecord record;

        public Employer(int employerId)
            : this(employerId > 0 ? new EmployerRecord(employerId) : null)
        {
        }

        internal Employer(EmployerRecord record)
        {
            this.record = record;
        }

        public bool IsValid => record != null && record.EmployerId > 0;
        public string Name { get => record?.Name; set => Record.Name = value; }
        public string Street { get => record?.Street; set => Record.Street = value; }
        public string Street2 { get => record?.Street2; set => Record.Street2 = value; }
        public string City { get => record?.City; set => Record.City = value; }
        public string State { get => record?.State; set => Record.State = value; }
        public string Zip { get => record?.Zip; set => Record.Zip = value; }
        public string Phone { get => record?.Phone; set => Record.Phone = value; }
    }
}
