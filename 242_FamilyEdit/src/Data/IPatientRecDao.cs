/*
 * Describes a patient record that can be loaded by patient id, inserted, updated, and listed by
 * guarantor id, using a connection the caller passes in. It carries the address, guarantor, family
 * and patient ids, two head-of-household flags, four insurance ids with their relations, and an
 * alert value.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.Common.Patient;

namespace FamilyEdit.Data
{
    public interface IPatientRecDao
    {
        int AddressId { get; set; }

        /// <summary>
        /// Read-only: callers can test whether the address changed but cannot set the flag.
        /// </summary>
        bool AddressHasChanged { get; }

        int GuarId { get; set; }

        int FamilyId { get; set; }

        int PatId { get; set; }

        string PrimProviderId { get; }

        /// <summary>
        /// IsHoH and IsHeadOfHouse are separate settable members, and nothing here ties them
        /// together.
        /// </summary>
        bool IsHoH { get; set; }

        bool IsHeadOfHouse { get; set; }

        int PrInsID { get; set; }

        int ScInsID { get; set; }

        ERelationToPatient PrInsRel { get; set; }

        ERelationToPatient ScInsRel { get; set; }

        int PrMedInsID { get; set; }

        int ScMedInsID { get; set; }

        ERelationToPatient PrMedInsRel { get; set; }

        ERelationToPatient ScMedInsRel { get; set; }

        EPatientAlert PatientAlert { get; set; }

        /// <summary>
        /// Insert returns nothing, so the only write call here that reports an outcome is
        /// UpdateRecord.
        /// </summary>
        void Insert(IConnection con);

        void LoadPatientRecord(int patId, IConnection con);

        /// <summary>
        /// An existing instance is needed to obtain another one.
        /// </summary>
        IPatientRecDao GetNewPatientRecDao();

        bool UpdateRecord(IConnection con);
        
        List<IPatientRecDao> LoadByGuarId(int guarId, IConnection con);
    }
}
