/*
 * Describes one patient tile: ids, selection flags, names, head-of-household, insurance flags,
 * age, status, family position, open claims, picture, panel and insurance ids.
 */
using Rallato.Common.Patient;
using FamilyEdit.Business;
using FamilyEdit.DTO;
using System.Drawing;

namespace FamilyEdit.Interfaces
{
  public interface IPatientTileEllenia
  {
    int Patid { get; set; }
    int Guarid { get; set; }
    /// <summary>
    /// IsSelected and CanSelect are separate, so a tile can be shown but kept from being selected.
    /// </summary>
    bool IsSelected{ get; set; }
    bool CanSelect { get; set; }
    string LastName { get; set; }
    string FirstName { get; set; }
    string MI { get; set; }
    string PreferredName { get; set; }
    bool IsHOH { get; set; }
    bool HasInsurance { get; set; }
    bool IsInsuredParty { get; set; }
    int Age { get; set; }
    EPatientStatus Status { get; set; }
    EFamilyPosition FamilyPosition { get; set; }
    bool HasOpenClaims { get; set; }
    Image PatientPicture { get; set; }
    WhichPanelImIn WhichPanelImIn { get; set; }
    InsuranceIdDto InsuranceIdDto { get; set; }
  }
}
