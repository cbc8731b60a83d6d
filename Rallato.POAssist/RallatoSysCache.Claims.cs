using System.Collections.Generic;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.PORep.Practice;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist
{
    public static partial class RallatoSysCache
    {
        /// <summary>Drops what is cached, so the next read comes from the database again.</summary>
        public static void Refresh()
        {
            Users.Refresh();
            ProcedureCodes.Refresh();
        }
    }

    /// <summary>The practice's address and its administrative contact, from the Office section of the settings (as its title).</summary>
    public partial class RallatoSysPractice
    {
        public string Street => RegFuncs.GetInfString("Office", "Street", string.Empty);

        public string Street2 => RegFuncs.GetInfString("Office", "Street2", string.Empty);

        public string City => RegFuncs.GetInfString("Office", "City", string.Empty);

        public string State => RegFuncs.GetInfString("Office", "State", string.Empty);

        public string ZipCode => RegFuncs.GetInfString("Office", "ZipCode", string.Empty);

        /// <summary>The provider id of the practice's administrative contact.</summary>
        public string AdminContact => RegFuncs.GetInfString("Office", "AdminContact", string.Empty);
    }

    public partial class RallatoSysUsers
    {
        /// <summary>Every provider and staff member that is not inactive.</summary>
        public List<Provider> AllActive => LoadByFilter(EUserFilter.PrimarySecondaryStaff | EUserFilter.ExternalStaff);
    }

    public partial class Provider
    {
        private string _npi;

        /// <summary>The provider's NPI (its national insurance plan id).</summary>
        public string NPI => _npi ?? (_npi = new ProviderRecord(ProviderId).NationalInsurancePlanId ?? string.Empty);
    }

    public partial class Patient
    {
        /// <summary>The patient read as by <see cref="Patient(int)"/>; it reads through a connection of its own.</summary>
        public Patient(int patientId, IConnection connection)
            : this(patientId)
        {
        }
    }
}
