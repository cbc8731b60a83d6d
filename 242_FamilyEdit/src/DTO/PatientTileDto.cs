/*
 * Describes one patient tile in the family-edit panels: ids, selection state, names,
 * head-of-household flag, insurance and claims flags, age, status, family position, picture, the
 * panel it sits in, and the insured ids used for linked-insurance checks.
 */
using FamilyEdit.Business;
using FamilyEdit.Interfaces;
using System.Drawing;

namespace FamilyEdit.DTO
{
    public class PatientTileDto : IPatientTileEllenia
    {
        public int Patid { get; set; }
        public int Guarid { get; set; }
        public bool IsSelected { get; set; }
        public bool CanSelect { get; set; }

        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MI { get; set; }
        public string PreferredName { get; set; }
        public bool IsHOH { get; set; }
        public bool HasInsurance { get; set; }
        public bool IsInsuredParty { get; set; }
        public int Age { get; set; }
        public Rallato.Common.Patient.EPatientStatus Status { get; set; }
        public Rallato.Common.Patient.EFamilyPosition FamilyPosition { get; set; }
        public bool HasOpenClaims { get; set; }
        public Image PatientPicture { get; set; }
        public WhichPanelImIn WhichPanelImIn { get; set; }
        public InsuranceIdDto InsuranceIdDto { get; set; }
    }
}
