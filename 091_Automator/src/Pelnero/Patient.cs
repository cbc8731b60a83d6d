/*
 * Holds a patient's fields and converts them into a connector patient. Per-connector settings
 * decide which identifier becomes the patient's Guid and whether the middle initial is folded into
 * the first name.
 */
using Automator.Connector;
using BitFactory.Logging;
using System;

namespace Automator.Pelnero
{
    public class Patient
    {
        public string PatGuid;
        public string PatId;
        public string ChartNum;
        public string Social;
        public string FirstName;
        public string LastName;
        public string MiddleInitial;
        public string PreferredName;
        public DateTime DateOfBirth;
        public Genders Gender;
        public DentitionState[] Dentition;
        
        public enum Genders
        {
            Male = 1,
            Female = 2,
            Unknown = 3
        }

        /// <summary>
        /// The connector enum is cast by number, so the explicit 1 to 3 values here must line up
        /// with it. The Dentition array is shared, not copied.
        /// </summary>
        public Automator.Connector.Patient ToConnectorPatient(string connectorGuid, CompositeLogger logger)
        {
            var patient = new Automator.Connector.Patient
            {
                FirstName = FirstName,
                LastName = LastName,
                MiddleInitial = MiddleInitial,
                PreferredName = PreferredName,
                DateOfBirth = DateOfBirth,
                Gender = (Automator.Connector.Patient.Genders) Gender,
                Dentition = Dentition
            };

            var bridgeId = AutomatorSettings.ReadBridgeId(connectorGuid);
            // The bridge id setting names the source field. Any other value, including null, logs
            // a warning and jumps to the GUID case.
            switch (bridgeId)
            {
                case "GUID":
                    patient.Guid = PatGuid;
                    break;
                case "PatId":
                    patient.Guid = PatId;
                    break;
                case "ChartNum":
                    patient.Guid = ChartNum;
                    break;
                case "Social":
                    patient.Guid = Social;
                    break;
                default:
                    logger.LogWarning("Invalid Connector Id setting value: " +  bridgeId + ". Using GUID.");
                    goto case "GUID";
            }

            // Example: FirstName "Ann" with MiddleInitial "B" becomes "Ann B" with an empty middle
            // initial. An empty initial leaves both fields unchanged.
            if (AutomatorSettings.ReadMiddleMerge(connectorGuid) && !string.IsNullOrEmpty(MiddleInitial))
            {
                // Create a merged first name and erase the middle initial
                patient.FirstName = patient.FirstName + " " + MiddleInitial;
                patient.MiddleInitial = string.Empty;
            }

            return patient;
        }
    }
}
