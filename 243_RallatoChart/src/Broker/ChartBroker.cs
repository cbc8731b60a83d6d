/*
 * Connects one Patient's POAssist change events to the plugin broker and answers broker requests
 * about that patient, its progress items and its dentition. Changing events become Validate calls,
 * and a refusal cancels the change. Changed events become Execute notifications, keyed by
 * subscription key and operation string, with payloads serialized to XML. Incoming requests are
 * routed by key to handlers that query, refresh, clear, select or edit through the shared
 * _patient. ProcedureHandler sets _suspendPrenotify while it applies its own edits, so those edits
 * are not sent back out for validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Rallato.Common.Broker;
using Rallato.Common.Forms;
using Rallato.Common.Mouth;
using Rallato.Common.Patient;
using Rallato.POAssist;
using Rallato.POAssist.DTOObjects;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Partners;

namespace Rallato.Chart.Broker
{
    internal class ChartBroker : StandardBroker
    {
        // subscription keys
        public const string PATIENT_KEY          = "Patient";
        /// <summary>
        /// The gate keeper compares against PROCEDURE_KEY to choose a security procedure, so
        /// changing its value changes which requests are permission-checked.
        /// </summary>
        public const string PROCEDURE_KEY         = "Procedure";
        public const string CNOTE_KEY              = "ClinicalNote";
        /// <summary>
        /// PERIO_KEY and RECALL_KEY are private, but GetKeyFromType still returns them, so perio
        /// exam and recall notifications go out under these values.
        /// </summary>
        private const string PERIO_KEY              = "PerioExam";
        public const string REFERRAL_KEY          = "Referral";
        private const string RECALL_KEY          = "Recall";
        public const string DENTITION_KEY          = "Dentition";
        public const string PROGRESSNOTES_KEY       = "ProgressNotes";
        public const string CLINICALNOTESCONTROL_KEY  = "ClinicalNotesControl";

        /// <summary>
        /// PROVIDER_KEY is registered only with the placeholder handler, and GetKeyFromType never
        /// returns it, so no change notification is sent under it.
        /// </summary>
        public const string PROVIDER_KEY          = "Provider";

        /// <summary>
        /// This is the one patient whose events are hooked in the constructor. Every handler reads
        /// or changes this instance, and procedure add and update target it unless a container
        /// names another patient ID.
        /// </summary>
        private Patient _patient;
        /// <summary>
        /// True only while ProcedureHandler runs, so progress-item changes made for broker requests
        /// skip the Validate prenotify; it is set back to false after all items are processed.
        /// </summary>
        private bool _suspendPrenotify;

        /// <summary>
        /// Patient, Progress, Progress.Items and Progress.Dentition are all dereferenced here to
        /// hook events, so none of them may be null.
        /// </summary>
        internal ChartBroker(Patient patient)
        {
            _patient = patient;

            // hook up our events we will need
            patient.InfoChangingEvent += Patient_InfoChangingEvent;
            patient.InfoChangedEvent += Patient_InfoChangedEvent;
            // The progress object and its item collection both feed the same changing handler,
            // which maps the changing object to a key through GetKeyFromType.
            patient.Progress.InfoChangingEvent += Progress_InfoChangingEvent;
            patient.Progress.Items.InfoChangingEvent += Progress_InfoChangingEvent;
            patient.Progress.Items.InfoChangedEvent += Items_InfoChangedEvent;
            patient.Progress.Dentition.InfoChangedEvent += Dentition_InfoChangedEvent;

            // register our explicit subscription keys
            RegisterStandardPOAssistCallback(PATIENT_KEY, PatientRequestHandler, false);
            RegisterNewSubscription(PATIENT_KEY, BROKER_CALLBACK_QUERY, PatientRequestHandler);
            // Keys bound to PlaceHolderHandler accept subscriptions but answer every request with
            // RequestHandlerNotFound.
            RegisterStandardPOAssistCallback(PROVIDER_KEY, PlaceHolderHandler);
            RegisterStandardPOAssistCallback(PROCEDURE_KEY, ProcedureHandler);
            RegisterStandardPOAssistCallback(CNOTE_KEY, PlaceHolderHandler);
            RegisterStandardPOAssistCallback(PERIO_KEY, PlaceHolderHandler);
            RegisterNewSubscription(REFERRAL_KEY, BROKER_CALLBACK_REFRESH, PlaceHolderHandler);
            RegisterStandardPOAssistCallback(RECALL_KEY, PlaceHolderHandler);
            // Dentition registers refresh, query and change only. The handler acts on query and
            // refresh, and a change request returns the initial Success with no added entry.
            RegisterNewSubscription(DENTITION_KEY, BROKER_CALLBACK_REFRESH, DentitionRequestHandler);
            RegisterNewSubscription(DENTITION_KEY, BROKER_CALLBACK_QUERY, DentitionRequestHandler);
            RegisterNewSubscription(DENTITION_KEY, BROKER_CALLBACK_CHANGE, DentitionRequestHandler);
            RegisterNewSubscription(PROGRESSNOTES_KEY, BROKER_CALLBACK_SELECTION, PlaceHolderHandler);
            RegisterNewSubscription(CLINICALNOTESCONTROL_KEY, BROKER_CALLBACK_SELECTION, PlaceHolderHandler);

            // if the plugin wants to write to or read from a DORVEFEN partner then they need this authorization.
            RegisterRequestGateKeeper(PROCEDURE_KEY, new GateKeeperHandler(new DorvefenGateKeeper().ValidatePermissionCallback));
        }

        /// <summary>
        /// Registers refresh, cleared and select for the key, and by default also add, delete and
        /// update. All of them point to the same handler, which then branches on the operation
        /// string.
        /// </summary>
        private void RegisterStandardPOAssistCallback(string key, SubscriptionRequestHandler callbackHandler, bool includeUpdateDeleteAdd = true)
        {
            RegisterNewSubscription(key, BROKER_CALLBACK_REFRESH, callbackHandler);
            RegisterNewSubscription(key, BROKER_CALLBACK_CLEARED, callbackHandler);
            RegisterNewSubscription(key, BROKER_CALLBACK_SELECT, callbackHandler);

            // usually we only are interested in these events for procedures as the rest are simply issued internally
            if (includeUpdateDeleteAdd)
            {
                RegisterNewSubscription(key, BROKER_CALLBACK_ADD, callbackHandler);
                RegisterNewSubscription(key, BROKER_CALLBACK_DELETE, callbackHandler);
                RegisterNewSubscription(key, BROKER_CALLBACK_UPDATE, callbackHandler);
            }
        }

        #region POAssist Event Handlers
        /// <summary>
        /// Forwards a dentition change as one Execute under DENTITION_KEY. Each modified object is
        /// cast to ToothChangeInfo; an object of another type throws, the catch only logs, and
        /// nothing is sent for that event. When ModifiedObjects is null nothing is sent either.
        /// </summary>
        private void Dentition_InfoChangedEvent(object changedObject, POAEventArgs e)
        {
            try
            {
                if (e.ModifiedObjects != null)
                {
                    var issues = new List<ToothChangeInfo>();
                    foreach (var item in e.ModifiedObjects)
                    {
                        issues.Add((ToothChangeInfo)item);
                    }

                    Execute(DENTITION_KEY, ToOperationString(e.Reason, e.Specifics), GenerateXMLForDentition(issues));
                }
            }
            catch (Exception problem) 
            {
                Console.WriteLine("unable to execute dentition notification : " + problem.Message);
            }
        }

        /// <summary>
        /// Concatenates one Pos/State pair per item, in list order, inside a single Dentition
        /// element. For two teeth the result is
        /// &lt;Dentition&gt;&lt;Pos&gt;a&lt;/Pos&gt;&lt;State&gt;x&lt;/State&gt;&lt;Pos&gt;b&lt;/Pos&gt;&lt;State&gt;y&lt;/State&gt;&lt;/Dentition&gt;,
        /// and an empty list gives &lt;Dentition&gt;&lt;/Dentition&gt;. Pairs are not wrapped per
        /// tooth, so readers must pair the elements by position.
        /// </summary>
        private string GenerateXMLForDentition(List<ToothChangeInfo> items)
        {
            string itemXML = string.Empty;
            foreach (ToothChangeInfo item in items)
            {
                itemXML += string.Format("<Pos>{0}</Pos><State>{1}</State>", item.ToothPosition, item.Dentition);
            }
            string result = "<Dentition>"+itemXML+"</Dentition>";
            return result;
        }

        /// <summary>
        /// An invalid patient is announced with an empty payload instead of serialized patient XML.
        /// </summary>
        void Patient_InfoChangedEvent(object changedObject, POAEventArgs e)
        {
            if (_patient.IsValid) Execute(PATIENT_KEY, ToOperationString(e.Reason, e.Specifics), TranslateObjectToXML(_patient) );
            else Execute(PATIENT_KEY, ToOperationString(e.Reason, e.Specifics), string.Empty);
        }

        #endregion

        #region Handlers for Broker Subscriptions
        /// <summary>
        /// Used for keys that can be subscribed to but are not served by this broker.
        /// </summary>
        private BrokerRequestResult PlaceHolderHandler(string key, string operation, object[] items)
        {
            return new BrokerRequestResult(EBrokerRequestResult.RequestHandlerNotFound); // just to shortcut a slightly larger function
        }

        private BrokerRequestResult DentitionRequestHandler(string key, string operation, object[] items)
        {
            // Starts as Success, so any operation not handled below still reports success without
            // a result entry.
            var ret = new BrokerRequestResult(EBrokerRequestResult.Success);
            try
            {
                if (operation == BROKER_CALLBACK_QUERY)
                {
                    var issues = new List<ToothChangeInfo>();
                    // Query reports every position from 1 through 32, cast to EToothPosition, so
                    // the result always holds 32 Pos/State pairs read from the current patient's
                    // dentition.
                    for (short tooth = 1; tooth <= 32; tooth++)
                    {
                        EToothPosition position = (EToothPosition)tooth;
                        issues.Add(new ToothChangeInfo(position, _patient.Progress.Dentition.GetDentitionState(position)));
                    }
                    GenerateXMLForDentition(issues);
                    ret.AddResult(EBrokerRequestResult.Success, GenerateXMLForDentition(issues));
                }
                else if (operation == BROKER_CALLBACK_REFRESH)
                {
                    // Refresh is applied to the whole patient object, not only its dentition.
                    _patient.Refresh();
                    ret.AddResult(EBrokerRequestResult.Success);

                }
            }
            catch (Exception problem)
            {
                Console.WriteLine("Error processing dentition broker request[" + operation + "] : " + problem.Message);
                ret.AddResult(EBrokerRequestResult.Failure, null, "Error processing dentition broker request[" + operation + "] : " + problem.Message);
            }
            return ret;
        }


        /// <summary>
        /// Query returns the patient as PatientDTO XML, cleared calls Clear(true), refresh reloads
        /// and select is delegated. Any other operation returns the initial Success untouched. An
        /// exception is logged and appended as a Failure entry.
        /// </summary>
        private BrokerRequestResult PatientRequestHandler(string key, string operation, object[] items)
        {
            BrokerRequestResult returnvalue = new BrokerRequestResult(EBrokerRequestResult.Success);
            try
            {
                switch (operation)
                {
                    case BROKER_CALLBACK_QUERY:
                        {
                            PatientDTO dto = new PatientDTO(_patient);
                            returnvalue.AddResult(EBrokerRequestResult.Success, dto.ToXML());
                        }
                        break;
                    case BROKER_CALLBACK_CLEARED:
                        _patient.Clear(true);
                        returnvalue.AddResult(EBrokerRequestResult.Success);
                        break;
                    case BROKER_CALLBACK_REFRESH:
                        _patient.Refresh();
                        returnvalue.AddResult(EBrokerRequestResult.Success);
                        break;
                    case BROKER_CALLBACK_SELECT:
                        // Select replaces the result object entirely, so its entries come only
                        // from HandlePatientSelectRequest.
                        returnvalue = HandlePatientSelectRequest(items);
                        break;
                }
            }
            catch (Exception problem)
            {
                Console.WriteLine("Error processing patient broker request["+operation+"] : " + problem.Message);
                returnvalue.AddResult(EBrokerRequestResult.Failure, null, "Error processing patient broker request[" + operation + "] : " + problem.Message);
            }

            return returnvalue;
        }

        /// <summary>
        /// Reads only items[0], which may be patient XML or an int ID. From XML, a nonzero
        /// PatientId wins; otherwise the GUID is looked up through SmallPatientRecord. If no ID
        /// results (ID 0, unknown GUID or another type), the bare Success is returned with no
        /// entries. Malformed XML adds a Failure entry.
        /// </summary>
        private BrokerRequestResult HandlePatientSelectRequest(object[] items)
        {
            BrokerRequestResult returnvalue = new BrokerRequestResult(EBrokerRequestResult.Success);

            // pull out ID of desired patient
            int patientId = 0;
            if (items[0] is string)
            {
                // try and pull ID out of xml
                PatientDTO hash = BasePOAssistDTO<Patient>.FromXML<PatientDTO>(items[0] as string);
                if (hash == null) returnvalue.AddResult(EBrokerRequestResult.Failure, items[0], "Malformed XML couldn't be parsed.");
                else
                {
                    if (hash.PatientId != 0) patientId = hash.PatientId;
                    else if (!string.IsNullOrEmpty(hash.PatientGUID))
                    {
                        // we'll have to get ID, look for a SPR and get that
                        SmallPatientRecord spr = SmallPatientRecord.LoadByGUID(hash.PatientGUID);
                        if (spr != null) patientId = spr.PatientId;
                    }
                }
            }
            else if (items[0] is int) patientId = (int)items[0];

            // do we have a valid ID of a patient to work with - get it and select it
            if (patientId != 0)
            {
                PatientRecord record = new PatientRecord(patientId);
                // An unknown ID loads as PatientId 0; such records and archived ones are refused
                // instead of selected, and on success the original item is echoed back.
                if (record.PatientId == 0 || record.Status == EPatientStatus.Archived)
                    returnvalue.AddResult(EBrokerRequestResult.Failure, items[0], "Archived or invalid patient identifier");
                else
                {
                    _patient.Select(record);

                    returnvalue.AddResult(EBrokerRequestResult.Success, items[0]);
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Applies add, delete or update to each string item on its own and appends one entry per
        /// string item, echoing the item with the operation's text. Non-string items add no entry.
        /// Other operations keep the NoAction result and report it by its OperationSuccessful flag.
        /// </summary>
        private BrokerRequestResult ProcedureHandler(string key, string operation, object[] items)
        {
            BrokerRequestResult returnvalue = new BrokerRequestResult(EBrokerRequestResult.Success);

            // Set before the loop so Progress_InfoChangingEvent does not ask subscribers to
            // validate changes the broker is making itself.
            _suspendPrenotify = true;
            if (items != null)
            {
                foreach (var item in items)
                {
                    // The try wraps each item, so a failing item adds a Failure entry and the
                    // remaining items are still processed.
                    try
                    {
                        DBOpResult dbor = new DBOpResult(EDBResult.NoAction);
                        if (item is string)
                        {
                            switch (operation)
                            {
                                case BROKER_CALLBACK_ADD:
                                    dbor = AddProcedure(dbor, item);
                                    break;

                                case BROKER_CALLBACK_DELETE:
                                    dbor = DeleteProcedure(returnvalue, item);
                                    break;

                                case BROKER_CALLBACK_UPDATE:
                                    dbor = UpdateProcedure(dbor, item);
                                    break;
                            }

                            returnvalue.AddResult(dbor.OperationSuccessful ? EBrokerRequestResult.Success : EBrokerRequestResult.Failure, item, dbor.AdditionalInfoText);
                        }
                    }
                    catch (Exception problem)
                    {
                        Console.WriteLine("Error updating record: " + problem.Message);
                        returnvalue.AddResult(EBrokerRequestResult.Failure, item, "Error updating record: " + problem.Message);
                    }
                }
            }
            _suspendPrenotify = false;

            return returnvalue;
        }

        /// <summary>
        /// A string is applied as XML against _patient. A ProcedureContainer is written to _patient
        /// when its PatientId matches, otherwise to a newly constructed Patient for that ID. Any
        /// other type returns the passed-in result unchanged.
        /// </summary>
        private DBOpResult UpdateProcedure(DBOpResult result, object item)
        {
            if (item is string)
            {
                result = ProcedureContainer.UpdateUsingXML(null, _patient, item as string, null);
            }
            else if (item is ProcedureContainer)
            {
                // determine patient object to drop it on
                ProcedureContainer pc = item as ProcedureContainer;
                Patient p = pc.PatientId == _patient.PatientId ? _patient : new Patient(pc.PatientId);
                result = pc.DbUpdate(p);
            }


            return result;
        }

        /// <summary>
        /// Same dispatch as UpdateProcedure, but the XML or container is added instead of updated.
        /// </summary>
        private DBOpResult AddProcedure(DBOpResult result, object item)
        {
            if (item is string)
            {
                // translate XML to procedure
                result = ProcedureContainer.AddUsingXML(null, _patient, item as string);
            }
            else if (item is ProcedureContainer)
            {
                // determine patient object to drop it on
                ProcedureContainer pc = item as ProcedureContainer;
                Patient p = pc.PatientId == _patient.PatientId ? _patient : new Patient(pc.PatientId);
                result = pc.DbAdd(p);
            }

            return result;
        }

        /// <summary>
        /// A ProcedureContainer is deleted against _patient without comparing its PatientId. Types
        /// other than string and ProcedureContainer give NoAction.
        /// </summary>
        private DBOpResult DeleteProcedure(BrokerRequestResult returnvalue, object thingToDelete)
        {
            DBOpResult dbor = new DBOpResult(EDBResult.NoAction);
            if (thingToDelete is string)
            {
                dbor = DeleteProcedureUsingXML(returnvalue, (string)thingToDelete);
            }
            else if (thingToDelete is ProcedureContainer)
            {
                ProcedureContainer pc = thingToDelete as ProcedureContainer;
                dbor = pc.DbDelete(_patient);
            }
            return dbor;
        }

        /// <summary>
        /// Parses the XML into a DTO and deletes only when a ProcedureContainer with the same
        /// ProcedureId is among the patient's current progress items; otherwise the NoAction result
        /// is returned. Malformed XML sets explanatory text on that result.
        /// </summary>
        private DBOpResult DeleteProcedureUsingXML(BrokerRequestResult returnvalue, string xml)
        {
            DBOpResult dbor = new DBOpResult(EDBResult.NoAction);

            // convert XML to a procedure (translate time would be really nice ) then delete it.
            ProcedureContainerDTO other = BasePOAssistDTO<ProcedureContainer>.FromXML<ProcedureContainerDTO>(xml);

            if (other == null)
            {
                dbor.AdditionalInfoText = "Invalid or Malformed XML encountered";
                return dbor;
            }

            foreach (IProgressItemContainer pic in _patient.Progress.Items.All)
            {
                if (pic is ProcedureContainer && (pic as ProcedureContainer).ProcedureId == other.ProcedureId)
                {
                    // this one to delete. Delete it. kill it.
                    dbor = other.BOInstance.DbDelete(_patient);
                    if (dbor.OperationSuccessful)
                    {
                        // force a refresh on patient progress items
                        _patient.Progress.Items.Refresh();
                    }

                    break;
                }
            }

            return dbor;
        }
        #endregion

        #region Patient / progress item Change Prenotify / notify handlers

        /// <summary>
        /// Asks subscribers to validate with the select operation and the patient's current XML
        /// before the change applies; any refusal cancels the change.
        /// </summary>
        private void Patient_InfoChangingEvent(object sender, POAssistCancelEventArgs e)
        {
            if (!Validate(PATIENT_KEY, BROKER_CALLBACK_SELECT, TranslateObjectToXML(_patient)))
            {
                ((CancelEventArgs)e).Cancel = true;
            }
        }

        /// <summary>
        /// Only objects with a known key are validated, and only while the broker is not applying
        /// its own procedure changes.
        /// </summary>
        private void Progress_InfoChangingEvent(object sender, POAssistCancelEventArgs e)
        {
            // get and object key
            string key = GetKeyFromType(e.ChangingObject);
            if (!string.IsNullOrEmpty(key))
            {
                if (!_suspendPrenotify)
                {
                    if (!Validate(key, ToOperationString(EInfoChangedReason.ProcedureStatusUpdate, e.Reason), TranslateObjectToXML(e.ChangingObject)))
                    {
                        // cancel this this message
                        ((CancelEventArgs)e).Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Splits one changed event into one Execute per distinct runtime type. For [procA, noteB,
        /// procC], the first pass takes procA's type, scans from the end, removes procC and then
        /// procA, and sends their XML as [C, A] under PROCEDURE_KEY. The remaining [noteB] then
        /// goes out under CNOTE_KEY. Types are compared exactly, so a subclass forms its own group.
        /// </summary>
        private void Items_InfoChangedEvent(object changedObject, POAEventArgs e)
        {
            if (e.ModifiedObjects != null)
            {
                List<object> objects = new List<object>(e.ModifiedObjects);
                while (objects.Count > 0)
                {
                    // each event message is a singular modification
                    //   of objects is type - easiest thing to do is pull them out first
                    Type subjectType = objects[0].GetType();
                    // An unrecognised type yields an empty key, and Execute is still called with
                    // that key.
                    string subjectKey = GetKeyFromType(objects[0]);

                    List<string> XML = new List<string>();
                    // Scanning downward keeps the unvisited indexes valid after RemoveAt. Each
                    // pass removes at least objects[0], so the outer loop ends.
                    int index = objects.Count; // start at top and work way down
                    while(index-- > 0)
                    {
                        object checkObj = objects[index];
                        if (checkObj.GetType() == subjectType)
                        {
                            objects.RemoveAt(index);
                            XML.Add(TranslateObjectToXML(checkObj));
                        }
                    }

                    // send off notification that things changed
                    Execute(subjectKey, ToOperationString(e.Reason, e.Specifics), XML.ToArray());
                }
            }
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Helper to serialize the object to string. 
        /// </summary>
        /// <param name="objectToTranslate">Object to serialize.</param>
        /// <returns>Always a string, is xml.</returns>
        private string TranslateObjectToXML(object objectToTranslate)
        {
            // Returns an empty string for any type other than the three handled and when
            // conversion throws, so callers cannot tell a failure from an unsupported type.
            string XML = string.Empty;
            try
            {
                if (objectToTranslate is ProcedureContainer)
                {
                    XML = (objectToTranslate as ProcedureContainer).ConvertToXML(null);
                }
                else if (objectToTranslate is ClinicalNoteContainer)
                {
                    XML = (objectToTranslate as ClinicalNoteContainer).ConvertToXML();
                }
                else if (objectToTranslate is Patient)
                {
                    XML = new PatientDTO(objectToTranslate as Patient).ToXML();
                }
            }
            catch (Exception failure)
            {
                Console.WriteLine("Unable To covert object to string : " + failure.Message);
            }

            return XML;
        }

        /// <summary>
        /// Helper to get key from object instance.
        /// </summary>
        /// <param name="o">Object to get key for.</param>
        /// <returns>Subscription key from the object.</returns>
        private string GetKeyFromType(object o)
        {
            // check the types we care about
            if (o is ProcedureContainer) return PROCEDURE_KEY;
            else if (o is ClinicalNoteContainer) return CNOTE_KEY;
            else if (o is PerioExamContainer) return PERIO_KEY;
            else if (o is ReferralContainer) return REFERRAL_KEY;
            else if (o is RecallContainer) return RECALL_KEY;
            else if (o is Patient) return PATIENT_KEY;
            else if (o is Dentition) return DENTITION_KEY;
            else return string.Empty;
        }

        /// <summary>
        /// Helper to get Operation from Event Reason and Specifics.
        /// </summary>
        /// <param name="eReason">Info change reason.</param>
        /// <param name="eSpecific">Specifics about the operation.</param>
        /// <returns>Operation as string.</returns>
        private string ToOperationString(EInfoChangedReason eReason, EPOAEventSpecifics eSpecific)
        {
            // changePatient gives select, CollectionCleared gives cleared and profile gives
            // refresh. Every other reason, ProcedureStatusUpdate included, is decided by the
            // specifics; for example, Insert gives add. Specifics outside the four listed fall
            // through to an empty string.
            switch (eReason)
            {
                case EInfoChangedReason.changePatient:
                    return BROKER_CALLBACK_SELECT;

                case EInfoChangedReason.CollectionCleared:
                    return BROKER_CALLBACK_CLEARED;

                case EInfoChangedReason.profile:
                    return BROKER_CALLBACK_REFRESH;

                case EInfoChangedReason.ProcedureStatusUpdate:
                default:
                    switch (eSpecific)
                    {
                        case EPOAEventSpecifics.ChangeToInstance: return BROKER_CALLBACK_CHANGE;
                        case EPOAEventSpecifics.Insert: return BROKER_CALLBACK_ADD;
                        case EPOAEventSpecifics.Delete: return BROKER_CALLBACK_DELETE;
                        case EPOAEventSpecifics.Update: return BROKER_CALLBACK_UPDATE;
                    }
                    break;
            }

            return string.Empty;
        }

        #endregion
    }
}
