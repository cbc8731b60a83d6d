/*
 * Implements IRallatoDataProvider over one Manager and the single Connection it creates during
 * construction, which every query below shares. Reads fetch persistence records (v_ views or eDex
 * records) and wrap each one in a class that callers see only through its interface. Most methods
 * catch any exception and pass it to RepairConnection. That method closes and reopens the shared
 * connection when the message matches one of two known texts, and the caller then tries again; any
 * other exception is rethrown. Constructors create the connection but do not open it, so opening
 * and closing are left to OpenConnection and CloseConnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValtaNix.Common.Interfaces;
using ValtaNix.Common.Classes;
using Rallato.PORep.ViewBasedClasses;
using Rallato.Persist;
using System.Data;
using ValtaNix.Common.Exceptions;
using Rallato.Persist.Core;
using Rallato.Common.eDexEntities;
using Rallato.PORep.eDex;

namespace ValtaNix.Common {
    /// <summary>
    /// An implementation of the data provider interface.
    /// </summary>
    internal class RallatoDataProvider : IRallatoDataProvider
    {
        /// <summary>
        /// Both fields are set once in the constructors; afterwards only the connection's open
        /// state changes, through OpenConnection, CloseConnection and RepairConnection.
        /// </summary>
        Manager _manager;
        Connection _connection;

        /// <summary>
        /// constructor, creates the provider object with no connection string.
        /// </summary>
        internal RallatoDataProvider()
        {
           // Uses the Manager constructor that takes no arguments.
           _manager = new Manager();
           CreateConnection();
        }

        internal RallatoDataProvider(string username, string password)
        {
            _manager = new Manager(username, password);
            CreateConnection();
        }

        /// <summary>
        /// constructor that creates the data provider object from a connection string.
        /// </summary>
        /// <param name="connString">Connection string used to create the data source.</param>
        internal RallatoDataProvider(string connString)
        {
            // Uses the same two-string Manager overload as the username and password constructor.
            // The literal "CONNECT" goes in the first slot and the connection string in the
            // second.
            _manager = new Manager("CONNECT", connString);
            CreateConnection();
        }

        /// <summary>
        /// Every constructor calls this after assigning _manager, because it reads that field;
        /// calling it earlier would dereference null.
        /// </summary>
        private void CreateConnection() {
            _connection = _manager.CreateConnection();
        }

        #region Utilities
        /// <summary>
        /// RepairConnection also calls Open, so after a successful repair the connection is open
        /// whatever state the caller left it in.
        /// </summary>
        public void OpenConnection() {
            _connection.Open();
        }
        public void CloseConnection() {
            _connection.Close();
        }
        /// <summary>
        /// Commands are created on the shared connection, so they run under the same state the
        /// repair logic closes and reopens.
        /// </summary>
        public IDbCommand CreateCommand() {
            return _connection.CreateCommand();
        }
        #endregion

        #region Load All entities functions
        public List<I> LoadAll<I, T, Y>(bool retry = true) {
            List<I> returnObjects = new List<I>();

            try {
                Type typeParameterType = typeof(T);
                // Starts from an empty collection and appends the fetched entities, so an empty
                // table gives an empty list rather than null.
                EntityCollection<Y> returnedRecords = EntityCollection<Y>.EmptyCollection();
                returnedRecords.AddRange(_connection.GetEntities<Y>());
                foreach (Y record in returnedRecords) {
                    returnObjects.Add((I)System.Activator.CreateInstance(typeParameterType, new object[] { record }));
                }
            } catch (Exception ex) {
                if (retry && RepairConnection(ex)) {
                    // The second attempt's list replaces whatever was built before the failure, so
                    // partial results are never returned.
                    returnObjects = LoadAll<I, T, Y>(false);
                } else {
                    throw ex;
                }
            }
            return returnObjects;
        }

        /// <summary>
        /// Only these two message substrings count as repairable; the check is ordinal and
        /// case-sensitive. Closing first ends what the connection holds open, such as the data
        /// reader the second message names, before Open starts it fresh. Returning false leaves the
        /// connection as it was.
        /// </summary>
        private bool RepairConnection(Exception e) {
            if (e.Message.Contains("ctorc-treeACE does not support nested transaction") || 
                e.Message.Contains("There is already an open DataReader associated with this Connection which must be closed first")) {
                //repair connection
                _connection.Close();
                _connection.Open();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dispatches on exact equality with an interface type, so T must be the interface itself,
        /// not a class that implements it. For example, LoadAll&lt;IRallatoLab&gt;() becomes
        /// LoadAll&lt;IRallatoLab, Lab, v_Lab&gt;(), which fetches every v_Lab record and wraps
        /// each in a Lab.
        /// </summary>
        public List<T> LoadAll<T>() {
            Type typeParameterType = typeof(T);
            
            if (typeParameterType == typeof(IRallatoPatient))
                return LoadAll<T, Patient, v_Patient>();

            if (typeParameterType == typeof(IRallatoEmployer))
                return LoadAll<T, Employer, v_Employer>();

            // Insurance is the one pairing whose wrapper and record names differ: InsuranceCarrier
            // wraps v_InsurancePlan.
            if (typeParameterType == typeof(IRallatoInsurance))
                return LoadAll<T, InsuranceCarrier, v_InsurancePlan>();

            if (typeParameterType == typeof(IRallatoProvider))
                return LoadAll<T, Provider, v_Provider>();

            if (typeParameterType == typeof(IRallatoStaff))
                return LoadAll<T, Staff, v_Staff>();
            
            if (typeParameterType == typeof(IRallatoReferral))
                return LoadAll<T, Referral, v_Referral>();

            if (typeParameterType == typeof(IRallatoLab))
                return LoadAll<T, Lab, v_Lab>();

            // The eDex interfaces pair with eDex record classes rather than v_ views.
            if (typeParameterType == typeof(IRallatoContactCategory))
                return LoadAll<T, eDexCategory, eDexCategoryRecord>();

            if (typeParameterType == typeof(IRallatoContact))
                return LoadAll<T, eDexContact, eDexContactRecord>();

            if (typeParameterType == typeof(IRallatoExtendedNote))
                return LoadAll<T, eDexNote, eDexNoteRecord>();

            if (typeParameterType == typeof(IRallatoNoteTemplate))
                return LoadAll<T, eDexNoteTemplate, eDexNoteTemplateRecord>();

            if (typeParameterType == typeof(IRallatoAppointment))
                return LoadAll<T, Appointment, v_Appointment>();

            if (typeParameterType == typeof(IRallatoDef_ApptStatus))
                return LoadAll<T, DEF_ApptStatus, v_DEF_ApptStatus>();

            // An interface not listed above gives an empty list rather than an exception, so a
            // caller cannot tell an unsupported type from an empty table.
            return new List<T>();
        }

        #endregion

        #region Get by ID functions
        /// <summary>
        /// Unlike LoadAll, the Get methods retry without a flag. Most recurse after every
        /// successful repair, so a fault that keeps producing a matching message keeps recursing.
        /// </summary>
        public IRallatoPatient GetPatientByID(int id) {
            // The record is built straight from the id, not through _connection. The retry is a
            // single inline call, so a second failure leaves this method without any further
            // repair.
            try {
                return new Patient(new v_Patient(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return new Patient(new v_Patient(id));
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Same single inline retry as GetPatientByID, keyed by a guid string instead of an int.
        /// </summary>
        public IRallatoPatient GetPatientByGuid(string guid) {
            try {
                return new Patient(new v_Patient(guid));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return new Patient(new v_Patient(guid));
                } else {
                    throw e;
                }
            }
        }

        public IRallatoEmployer GetEmployerByID(int id) {
            try {
                // The fetched entity goes to the wrapper without a null check, unlike the three
                // eDex lookups below that substitute a blank record.
                return new Employer(_connection.GetEntity<v_Employer>(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetEmployerByID(id);
                } else {
                    throw e;
                }
            }
        }

        public IRallatoInsurance GetInsuranceByID(int id) {
            try {
                return new InsuranceCarrier(_connection.GetEntity<v_InsurancePlan>(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetInsuranceByID(id);
                } else {
                    throw e;
                }
            }
        }

        public IRallatoLab GetLabByID(int id) {
            try {
                return new Lab(_connection.GetEntity<v_Lab>(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetLabByID(id);
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Staff and providers are keyed by string ids; the other lookups use ints.
        /// </summary>
        public IRallatoStaff GetStaffByID(string id) {
            try {
                return new Staff(_connection.GetEntity<v_Staff>(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetStaffByID(id);
                } else {
                    throw e;
                }
            }
        }

        public IRallatoProvider GetProviderByID(string id) {
            try {
                return new Provider(_connection.GetEntity<v_Provider>(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetProviderByID(id);
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// GetCategoryByID, GetContactByID and GetNoteTemplateByID are the only lookups that
        /// replace a null fetch with a blank record before wrapping it.
        /// </summary>
        public IRallatoContactCategory GetCategoryByID(int id) {
            try {
                eDexCategoryRecord rec = _connection.GetEntity<eDexCategoryRecord>(id);
                if (rec == null) rec = new eDexCategoryRecord(); //set to blank so our eDex object generates a new record
                return new eDexCategory(rec);
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetCategoryByID(id);
                } else {
                    throw e;
                }
            }
        }

        public IRallatoContact GetContactByID(int id) {
            try {
                eDexContactRecord rec = _connection.GetEntity<eDexContactRecord>(id);
                if (rec == null) rec = new eDexContactRecord(); //set to blank so our eDex object generates a new record
                return new eDexContact(rec);
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetContactByID(id);
                } else {
                    throw e;
                }
            }
        }

        public IRallatoNoteTemplate GetNoteTemplateByID(int id) {
            try {
                eDexNoteTemplateRecord rec = _connection.GetEntity<eDexNoteTemplateRecord>(id);
                if (rec == null) rec = new eDexNoteTemplateRecord(); //set to blank so our eDex object generates a new record
                return new eDexNoteTemplate(rec);
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetNoteTemplateByID(id);
                } else {
                    throw e;
                }
            }
        }

        public IRallatoReferral GetReferralByID(int id) {
            try {
                return new Referral(_connection.GetEntity<v_Referral>(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetReferralByID(id);
                } else {
                    throw e;
                }
            }
        }

        public IRallatoAppointment GetAppointmentByID(int id) {
            try {
                return new Appointment(_connection.GetEntity<v_Appointment>(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetAppointmentByID(id);
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// The record type here is vNoteRec_Appt, and it is wrapped as Note_Appointment.
        /// </summary>
        public IRallatoNote GetAppointmentNoteByID(int id) {
            try {
                return new Note_Appointment(_connection.GetEntity<vNoteRec_Appt>(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetAppointmentNoteByID(id);
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Looks up by the pair of contact and category ids, building the record from them instead
        /// of calling _connection.GetEntity.
        /// </summary>
        public IRallatoExtendedNote GetExtendedNote(int ContactID, int CategoryID) {
            try {
                return new eDexNote(new eDexNoteRecord(ContactID, CategoryID));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetExtendedNote(ContactID, CategoryID);
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// No blank-record substitution here, so the fetched record is wrapped as returned, unlike
        /// GetCategoryByID.
        /// </summary>
        public IRallatoExtendedNote GetExtendedNoteByID(int id) {
            try {
                return new eDexNote(_connection.GetEntity<eDexNoteRecord>(id));
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetExtendedNoteByID(id);
                } else {
                    throw e;
                }
            }
        }

        #endregion

        #region Get all by [type] functions

        /// <summary>
        /// StatusID is cast to byte before becoming the enum. In the default unchecked context, 257
        /// becomes 1, so only 0 to 255 reach the query unchanged.
        /// </summary>
        public List<IRallatoPatient> GetAllPatientsByStatus(int StatusID) {
            try {
                EntityCollection<v_Patient> records = v_Patient.GetPatListByStatus((Rallato.Common.Patient.EPatientStatus)(byte)StatusID, _connection);
                List<IRallatoPatient> returnList = new List<IRallatoPatient>();
                foreach (v_Patient rec in records) {
                    returnList.Add(new Patient(rec));
                }
                return returnList;
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetAllPatientsByStatus(StatusID);
                } else {
                    throw e;
                }
            }
        }
        /// <summary>
        /// The patient list methods below all query through the shared _connection and wrap each
        /// v_Patient in a Patient, in the order the query returns them.
        /// </summary>
        public List<IRallatoPatient> GetAllPatientsByProvider(string ProvID) {
            try {
                EntityCollection<v_Patient> records = v_Patient.GetPatListByProvider(ProvID, _connection);
                List<IRallatoPatient> returnList = new List<IRallatoPatient>();
                foreach (v_Patient rec in records) {
                    returnList.Add(new Patient(rec));
                }
                return returnList;
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetAllPatientsByProvider(ProvID);
                } else {
                    throw e;
                }
            }
        }

        public List<IRallatoPatient> GetAllPatientsByReferredByID(int ReferralID) {
            try {
                EntityCollection<v_Patient> records = v_Patient.GetPatListByReferredByID(ReferralID, _connection);
                List<IRallatoPatient> returnList = new List<IRallatoPatient>();
                foreach (v_Patient rec in records) {
                    returnList.Add(new Patient(rec));
                }
                return returnList;
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetAllPatientsByReferredByID(ReferralID);
                } else {
                    throw e;
                }
            }
        }

        public List<IRallatoPatient> GetAllPatientsByReferredToID(int ReferralID) {
            try {
                EntityCollection<v_Patient> records = v_Patient.GetPatListByReferredToID(ReferralID, _connection);
                List<IRallatoPatient> returnList = new List<IRallatoPatient>();
                foreach (v_Patient rec in records) {
                    returnList.Add(new Patient(rec));
                }
                return returnList;
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetAllPatientsByReferredToID(ReferralID);
                } else {
                    throw e;
                }
            }
        }

        public List<IRallatoPatient> GetAllPatientsByEmployer(int EmployerID) {
            try {
                EntityCollection<v_Patient> records = v_Patient.GetPatListByEmployer(EmployerID, _connection);
                List<IRallatoPatient> returnList = new List<IRallatoPatient>();
                foreach (v_Patient rec in records) {
                    returnList.Add(new Patient(rec));
                }
                return returnList;
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetAllPatientsByEmployer(EmployerID);
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// This query returns a List rather than an EntityCollection and is checked for null. A
        /// null result gives an empty list, while the other list methods iterate their result
        /// without that check.
        /// </summary>
        public List<IRallatoPatient> GetAllPatientsByInsuranceID(int id) {
            try {
                List<v_Patient> records = v_Patient.GetPatListByInsuranceID(id, _connection);
                List<IRallatoPatient> returnList = new List<IRallatoPatient>();
                if (records == null) { return returnList; }
                foreach (v_Patient rec in records) {
                    returnList.Add(new Patient(rec));
                }
                return returnList;
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetAllPatientsByInsuranceID(id);
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Both ids are forwarded as given to GetPatListByGuarID.
        /// </summary>
        public List<IRallatoPatient> GetPatientListByGaurID(int id, int excludeid) {
            try {
                EntityCollection<v_Patient> records = v_Patient.GetPatListByGuarID(id, excludeid, _connection);
                List<IRallatoPatient> returnList = new List<IRallatoPatient>();
                foreach (v_Patient rec in records) {
                    returnList.Add(new Patient(rec));
                }
                return returnList;
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetPatientListByGaurID(id, excludeid);
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Wraps each contact record in an eDexContact. An empty category gives an empty list.
        /// </summary>
        public List<IRallatoContact> GetAllContactsByCategoryID(int id) {
            try {
                EntityCollection<eDexContactRecord> records = eDexContactRecord.GetContactsByCategoryID(id, _connection);
                List<IRallatoContact> returnList = new List<IRallatoContact>();
                foreach (eDexContactRecord rec in records) {
                    returnList.Add(new eDexContact(rec));
                }
                return returnList;
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetAllContactsByCategoryID(id);
                } else {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Insurance plans linked to the employer id come back as InsuranceCarrier wrappers over
        /// v_InsurancePlan records.
        /// </summary>
        public List<IRallatoInsurance> GetEmployerLinkedInsurancePlans(int id) {
            try {
                EntityCollection<v_InsurancePlan> records = v_InsurancePlan.GetEmployerLinkedInsurancePlans(id, _connection);
                List<IRallatoInsurance> returnList = new List<IRallatoInsurance>();
                foreach (v_InsurancePlan rec in records) {
                    returnList.Add(new InsuranceCarrier(rec));
                }
                return returnList;
            } catch (Exception e) {
                if (RepairConnection(e)) {
                    return GetEmployerLinkedInsurancePlans(id);
                } else {
                    throw e;
                }
            }
        }
        #endregion

        #region Custom ID functions
        /// <summary>
        /// Has no try/catch, so connection faults skip RepairConnection and reach the caller
        /// unchanged.
        /// </summary>
        public List<IRallatoAppointment> GetAppointmentsEditedSince(DateTime time) {
            List<IRallatoAppointment> returnApps = new List<IRallatoAppointment>();
            List<v_Appointment> apps = v_Appointment.LoadAppointmentsModifiedSince(time, _connection);
            foreach (v_Appointment app in apps) {
                returnApps.Add(new Appointment(app));
            }
            return returnApps;
        }

        #endregion


        #region Create Entities
        /// <summary>
        /// A Patient around a null record serves only to call CreateNewPatient, whose return value
        /// is what reaches the caller. _connection is not used and no repair is attempted.
        /// </summary>
        public IRallatoPatient CreatePatient(string fname, string lname, string provid, int linktoid) {
            return (new Patient(null)).CreateNewPatient(fname, lname, provid, linktoid);
        }

        /// <summary>
        /// Same pattern as CreatePatient, starting from an existing appointment id instead of
        /// names.
        /// </summary>
        public IRallatoPatient CreatePatientFromAppt(int apptid, int linktoid) {
            return (new Patient(null)).CreateNewPatientFromAppt(apptid, linktoid);
        }
        #endregion
    }
}
