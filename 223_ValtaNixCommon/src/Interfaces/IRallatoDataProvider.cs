/*
 * Declares a data-access contract: connection control, raw command creation, single-record loads
 * returning interface wrappers, and list queries over patients, contacts, insurance plans and
 * appointments.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Common.eDexEntities;

namespace ValtaNix.Common.Interfaces
{
    public interface IRallatoDataProvider
    {

        /// <summary>
        /// Connection lifetime is exposed as two separate calls, and CreateCommand hands back a
        /// plain IDbCommand.
        /// </summary>
        void OpenConnection();
        void CloseConnection();
        System.Data.IDbCommand CreateCommand();
       

        // Basic Loads
        List<T> LoadAll<T>();
        IRallatoPatient GetPatientByID(int id);
        IRallatoPatient GetPatientByGuid(string guid);
        IRallatoEmployer GetEmployerByID(int id);
        IRallatoInsurance GetInsuranceByID(int id);
        IRallatoLab GetLabByID(int id);
        /// <summary>
        /// Staff and providers are keyed by string ids; apart from GetPatientByGuid, the other
        /// single-record loads take int ids.
        /// </summary>
        IRallatoStaff GetStaffByID(string id);
        IRallatoProvider GetProviderByID(string id);
        IRallatoContactCategory GetCategoryByID(int id);
        IRallatoContact GetContactByID(int id);
        IRallatoNoteTemplate GetNoteTemplateByID(int id);
        /// <summary>
        /// Extended notes can be fetched by a contact id and category id pair, or by the note's own
        /// id.
        /// </summary>
        IRallatoExtendedNote GetExtendedNote(int ContactID, int CategoryID);
        IRallatoExtendedNote GetExtendedNoteByID(int id);
        IRallatoReferral GetReferralByID(int id);
        IRallatoAppointment GetAppointmentByID(int id);
        IRallatoNote GetAppointmentNoteByID(int id);

        // GetList Overloads
        List<IRallatoPatient> GetAllPatientsByStatus(int StatusID);
        List<IRallatoPatient> GetAllPatientsByProvider(string ProvID);
        List<IRallatoPatient> GetAllPatientsByReferredByID(int ReferralID);
        List<IRallatoPatient> GetAllPatientsByReferredToID(int ReferralID);
        List<IRallatoPatient> GetAllPatientsByEmployer(int EmployerID);
        List<IRallatoPatient> GetAllPatientsByInsuranceID(int ID);
        List<IRallatoContact> GetAllContactsByCategoryID(int id);


        // special query overloads
        List<IRallatoPatient> GetPatientListByGaurID(int id, int excludeid);
        List<IRallatoInsurance> GetEmployerLinkedInsurancePlans(int id);
        /// <summary>
        /// Takes a DateTime cut-off for appointments edited since then.
        /// </summary>
        List<IRallatoAppointment> GetAppointmentsEditedSince(DateTime time);
    }
}
