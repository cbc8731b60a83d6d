/*
 * Gives a read-only view of one patient, loaded by id through the assistant Patient object, for
 * the family edit screens. PopulateData must be called before use. Most properties fall back to 0,
 * null, empty, MinValue or an Undefined or Unknown enum when nothing is loaded, but AddressId,
 * FamilyList, the four insured ids and the two note flags read the patient directly. Insurance and
 * open-claim checks go to the injected warning DAO, and the injected date drives the age
 * calculation. CreatePatientInfoDao builds sibling instances that share that date and DAO.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rallato.Common.Patient;
using Rallato.POAssist;

namespace FamilyEdit.Data
{
    public class PatientInfoDao : IPatientInfoDao
    {
        private Patient _poAssistPatient;
        private readonly DateTime _today;
        private readonly IFamilyEditWarningDao _familyEditWarning;

        /// <summary>
        /// The reference date is fixed at construction, so every Age computed by this instance uses
        /// the same today.
        /// </summary>
        public PatientInfoDao(DateTime today, IFamilyEditWarningDao familyEditWarning)
        {
            _today = today;
            _familyEditWarning = familyEditWarning;
            IsMovingFromFam1ToFam2 = false;
            IsMovingFromFam2ToFam1 = false;
        }

        public void PopulateData(int patId)
        {
            // Replaces any previously loaded patient; each call builds a new Patient for the given
            // id.
            _poAssistPatient = new Patient(patId);            
        }

        public int PatId
        {
            get { return _poAssistPatient == null ? 0 : _poAssistPatient.PatientId; }
        }

        public int GuarId
        {
            get { return _poAssistPatient == null ? 0 : _poAssistPatient.GuarantorId; }
        }
        
        public string ProvId1
        {
            get { return _poAssistPatient == null ? string.Empty : _poAssistPatient.PrimaryProviderId; }
        }

        public string LastName
        {
            get { return _poAssistPatient == null ? null : _poAssistPatient.LastName; }
        }

        public string FirstName
        {
            get { return _poAssistPatient == null ? null : _poAssistPatient.FirstName; }
        }

        public string MI
        {
            get { return _poAssistPatient == null ? null : _poAssistPatient.MiddleName; }
        }

        public string PreferredName
        {
            get { return _poAssistPatient == null ? null : _poAssistPatient.PreferredName; }
        }

        public string Name_LFM
        {
            get { return _poAssistPatient == null ? null : _poAssistPatient.Name_LFM; }
        }

        public bool IsHofH
        {
            get { return _poAssistPatient != null && _poAssistPatient.IsGuarantor; }
        }

        public bool HasInsurance
        {
            // The null check runs first, so an unloaded instance reports false without asking the
            // warning DAO.
            get { return _poAssistPatient != null && _familyEditWarning.HasInsurance(_poAssistPatient.PatientId); }
        }

        public bool IsInsSubcriber
        {
            get { return _poAssistPatient != null && _poAssistPatient.IsInsSubcriber; }
        }

        public int Age
        {
            get
            {
                // BirthDate is MinValue when no patient is loaded, and that date yields an age of
                // 0.
                if (BirthDate == DateTime.MinValue)
                    return 0;
                // Subtracts the years and takes one off when this year's birthday has not been
                // reached. Birth month 6 day 15 with today month 6 day 14 and a year gap of 34
                // gives 33; on day 15 it gives 34.
                return (BirthDate.Month < _today.Month ||
                        (BirthDate.Month == _today.Month && BirthDate.Day <= _today.Day))
                    ? _today.Year - BirthDate.Year
                    : _today.Year - BirthDate.Year - 1;
            }
        }

        public DateTime BirthDate
        {
            get { return _poAssistPatient == null ? DateTime.MinValue : _poAssistPatient.BirthDate; }
        }

        public EPatientStatus PatientStatus
        {
            get { return _poAssistPatient == null ? EPatientStatus.Undefined : _poAssistPatient.Status; }
        }

        public EFamilyPosition FamilyPosition
        {
            get { return _poAssistPatient == null ? EFamilyPosition.Unknown : _poAssistPatient.FamPos; }
        }

        public int AddressId
        {
            get { return _poAssistPatient.AddressId; }
        }

        public bool HasOpenClaims
        {
            get
            {
                // Only the PendingLedgerClaims bit of the flags returned by the warning DAO
                // matters; other pending items set alongside it do not change the result.
                return _poAssistPatient != null && (_familyEditWarning.HasUnPaidClaim(EPatientEditFlavor.TwoFamilyMixPatientEdit,_poAssistPatient.PatientId) & EPendingLedgerItems.PendingLedgerClaims) == EPendingLedgerItems.PendingLedgerClaims;
            }
        }

        public Image PatientImage
        {
            get
            {
                const int width = 40;
                const int height = 40;
                return _poAssistPatient == null ? null : _poAssistPatient.GetPatientPicture(width, height, false);
            }

        }

        public IEnumerable<int> FamilyList
        {
            get
            {
                // Keeps only the patient ids of the family members, in the order the Patient's
                // FamilyList yields them.
                var intList = new List<int>();
                var familyList = _poAssistPatient.FamilyList;
                foreach (var patient in familyList)
                    intList.Add(patient.PatientId);
                return intList;
            }
        }

        public IPatientInfoDao CreatePatientInfoDao(int patId)
        {
            // The new instance shares this one's date and warning DAO, so its Age and insurance
            // checks agree with this instance.
            var patInfoDao = new PatientInfoDao(_today, _familyEditWarning);
            patInfoDao.PopulateData(patId);
            return patInfoDao;
        }

        public int PrimInsuredId
        {
            get { return _poAssistPatient.PrimInsuredId; }
        }

        public int SecInsuredId
        {
            get { return _poAssistPatient.SecInsuredId; }
        }

        public int PrimMedInsuredId
        {
            get { return _poAssistPatient.PrimMedInsuredId; }
        }

        public int SecMedInsuredId
        {
            get { return _poAssistPatient.SecMedInsuredId; }
        }

        public bool HasGuarNote
        {
            get { return _poAssistPatient.HasGuarantorNote; }
        }

        public bool HasBillingStatementNote
        {
            get { return _poAssistPatient.HasBillingStatementNote; }
        }

        /// <summary>
        /// Both flags start false in the constructor and are plain settable state; nothing in this
        /// class reads them.
        /// </summary>
        public bool IsMovingFromFam1ToFam2 { get; set; }

        public bool IsMovingFromFam2ToFam1 { get; set; }
    }
}
