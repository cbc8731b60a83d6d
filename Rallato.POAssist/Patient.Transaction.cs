using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Documents;
using Rallato.Common.Patient;
using Rallato.Persist.Core;
using Rallato.PORep.ViewBasedClasses;
using Rallato.POAssist.Account;

namespace Rallato.POAssist
{
    /// <summary>
    /// The patient as the ledger sees it: status, display names with chart number and status marks,
    /// and the family (the patients of admin.v_patient with the same guarantor).
    /// </summary>
    public partial class Patient : ITransactionPatient
    {
        private List<Patient> _familyList;

        public EPatientStatus PatientStatus => Status;

        /// <summary>"Last, First M. (Preferred)" and the chart number in brackets when there is one.</summary>
        public string Name_LFMP_Chart
        {
            get
            {
                string name = Name_LFM.TrimEnd();
                if (!string.IsNullOrEmpty(PreferredName))
                    name += " (" + PreferredName + ")";
                if (!string.IsNullOrEmpty(ChartNum))
                    name += " [" + ChartNum + "]";
                return name;
            }
        }

        /// <summary>Name_LFMP_Chart with "*" before an inactive and "**" before an archived patient.</summary>
        public string Name_LFMP_Chart_WithStatusMarks
        {
            get
            {
                switch (Status)
                {
                    case EPatientStatus.Inactive: return "*" + Name_LFMP_Chart;
                    case EPatientStatus.Archived: return "**" + Name_LFMP_Chart;
                    default: return Name_LFMP_Chart;
                }
            }
        }

        public DocumentAttachmentKey AttachmentKey => new DocumentAttachmentKey { Type = EAttachmentEntityType.Patient, ForiegnKey = PatientId };

        public string Name_AttachmentNode => Name_LFMP_Chart;

        public string Name_TitleBar => Name_LFM;

        /// <summary>Every patient of the family, the guarantor first, then by name.</summary>
        public List<Patient> FamilyList
        {
            get
            {
                if (_familyList == null)
                {
                    if (PatientId == 0 || GuarantorId == 0)
                        return _familyList = new List<Patient>();
                    using (Connection connection = Manager.GetNewConnection())
                    {
                        _familyList = v_Patient.GetPatListByGuarID(GuarantorId, 0, connection).Cast<v_Patient>()
                            .Select(p => p.Patient_id == PatientId ? this : new Patient(p.Patient_id))
                            .OrderBy(p => p.PatientId == GuarantorId ? 0 : 1).ThenBy(p => p.Name_LFM).ToList();
                    }
                }
                return _familyList;
            }
        }

        /// <summary>The family without its inactive and archived patients.</summary>
        public Patient[] ActiveFamilyMembers => FamilyList.Where(p => p.Status != EPatientStatus.Inactive && p.Status != EPatientStatus.Archived).ToArray();

        IEnumerable<ITransactionPatient> ITransactionPatient.FamilyList => FamilyList;
    }
}
