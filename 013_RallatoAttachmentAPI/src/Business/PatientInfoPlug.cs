/*
 * Answers broker queries for patients. The constructor subscribes GetPatient to the
 * "Patient"/"Query" key, and each request item is reduced to patient GUIDs, loaded as Patient
 * records and returned as PatientDTO XML. An item may be an AttachmentTargetDataDTO, an
 * AttachmentEntityIdentifier, either of those serialized as an XML string, or a bare GUID string.
 * GUIDs whose Patient is not valid are logged and left out of the result.
 */
using Rallato.Common.Broker;
using Rallato.POAssist;
using Rallato.POAssist.DTOObjects;
using Brivino.Logging;
using System.Collections.Generic;

namespace Rallato.AttachmentAPI.Business
{
   public class PatientInfoPlug
    {
        #region Properties and instance variables
        private static readonly ILog log = Logging.MakeLogger(typeof(PatientInfoPlug));
        protected readonly AttachmentBroker _broker;

        #endregion
        #region Construction and destruction

        public PatientInfoPlug(AttachmentBroker broker)
        {
            broker.RegisterNewSubscription("Patient", "Query", GetPatient);
            _broker = broker;
        }

        #endregion
        //method for broker extension
        private IBrokerRequestResult GetPatient(string key, string operation, object[] items)
        {
            // The result is created as Undefined, and a null items array returns it with nothing
            // added. A GUID listed twice is loaded and added twice.
            var result = new BrokerRequestResult(EBrokerRequestResult.Undefined);
            if (items != null)
            {
                foreach (var obj in items)
                {
                    var list = GetPatientGUIDs(obj);
                    foreach (var id in list)
                    {
                        var loaded = new Patient(id);
                        if (loaded.IsValid)
                            result.AddResult(EBrokerRequestResult.Success, new PatientDTO(loaded).ToXML());
                        else
                            log?.Error("No patient found with GUID = " + id);
                    }
                }
            }
            return result;
        }


        private List<string> GetPatientGUIDs(object checkMe)
        {
            var loaded = new List<string>();
            //try to interpret this as one of our objects
            object transl = checkMe;
            // Strings are tried as a serialized AttachmentTargetDataDTO first, then as an
            // AttachmentEntityIdentifier. If neither parses, the string itself is kept and treated
            // as a GUID below. Any other object type yields an empty list.
            if (transl is string)
            {
                transl = AttachmentTargetDataDTO.FromXML(checkMe as string);//might come marshaled across wcf as a string
                if (transl == null)
                    transl = AttachmentEntityIdentifier.FromXML(checkMe as string);
                if (transl == null)
                    transl = checkMe;
            }
            if (transl is AttachmentTargetDataDTO)
                return GetPatientGUIDFormATDDTO(transl as AttachmentTargetDataDTO);
            else if (transl is AttachmentEntityIdentifier)
                AddToGUIDList(transl as AttachmentEntityIdentifier, ref loaded);
            else if (transl is string)
                loaded.Add(transl as string);

            return loaded;
        }

        private List<string> GetPatientGUIDFormATDDTO(AttachmentTargetDataDTO checkMe)
        {
            var loaded = new List<string>();

            foreach (var aei in checkMe.EntityIndentifiers)
            {
                AddToGUIDList(aei, ref loaded);
            }

            AddToGUIDList(checkMe.TargetData, ref loaded);

            return loaded;
        }

        private void AddToGUIDList(AttachmentEntityIdentifier aei, ref List<string> populateMe)
        {
            // The entity type is compared case-insensitively, so "Patient" and "PATIENT" both
            // count; other types are ignored.
            if (aei.EntityType.ToUpperInvariant() == "PATIENT")
                populateMe.Add(aei.EntityId);
        }
    }
}
