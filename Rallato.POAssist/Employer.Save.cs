using Rallato.PORep;

namespace Rallato.POAssist
{
    public partial class Employer
    {
        private EmployerRecord Record => record ?? (record = new EmployerRecord());

        /// <summary>Adds the employer (admin.employer) when it has no id yet, else writes its fields back.</summary>
        internal bool Save()
        {
            return Record.EmployerId == 0 ? Record.Insert() : Record.Update();
        }
    }
}
