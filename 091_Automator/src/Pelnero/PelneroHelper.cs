using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Automator.Connector;
using Automator.Utility;
using BitFactory.Logging;
using Rallato.Common.Broker;
using Rallato.Common.Mouth;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;

namespace Automator.Pelnero
{
    /// <summary>
    /// Reads the chart broker's XML messages and the practice database for the Smart Image panel.
    /// </summary>
    public partial class PelneroHelper
    {
        public PelneroHelper(CompositeLogger logger)
        {
            Logger = logger;
        }

        CompositeLogger Logger { get; }

        public void CheckBrokerSubscribeResult(bool success, string key)
        {
            if (!success)
            {
                Logger.LogError("Broker subscription failed: " + key);
            }
        }

        public void CheckBrokerRequestResult(IBrokerRequestResult result, string key, string operation)
        {
            if (result == null || !result.Success)
            {
                Logger.LogError("Broker request failed: " + key + " " + operation);
            }
        }

        public string GetRallatoConnectionString() => "DSN=c-treeACE ODBC Driver";

        public string GetRallatoSerialNumber() => LegacyFuncs.GetSerialNumber();

        public string GetRallatoZipCode() => RegFuncs.GetInfString("Office", "ZipCode", string.Empty);

        /// <summary>
        /// Fills the ids that the broker's patient message may lack (patient id, chart number) from
        /// the practice database, by the patient's guid.
        /// </summary>
        public void GetRallatoPatientAdditionalInfo(Patient patient)
        {
            try
            {
                using (var connection = new OdbcConnection(GetRallatoConnectionString()))
                using (var command = new OdbcCommand("select patient_id, chart_num from admin.v_patient where patient_guid = ?", connection))
                {
                    command.Parameters.AddWithValue("@guid", patient.PatGuid ?? string.Empty);
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            patient.PatId = string.IsNullOrEmpty(patient.PatId) ? Convert.ToString(reader[0]).Trim() : patient.PatId;
                            patient.ChartNum = string.IsNullOrEmpty(patient.ChartNum) ? Convert.ToString(reader[1]).Trim() : patient.ChartNum;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Could not read additional patient info: " + e.Message);
            }
        }

        public Provider[] GetRallatoProviders()
        {
            var providers = new List<Provider>();
            try
            {
                using (var connection = new OdbcConnection(GetRallatoConnectionString()))
                using (var command = new OdbcCommand("select provider_id, last_name, first_name, mi from admin.v_provider order by provider_id", connection))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            providers.Add(new Provider
                            {
                                ProviderId = Convert.ToString(reader[0]).Trim(),
                                LastName = Convert.ToString(reader[1]).Trim(),
                                FirstName = Convert.ToString(reader[2]).Trim(),
                                MiddleInitial = Convert.ToString(reader[3]).Trim()
                            });
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Could not read providers: " + e.Message);
            }
            return providers.ToArray();
        }

        // Element names are matched without regard to case.
        static string Value(XElement root, string name)
        {
            return root.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase))?.Value;
        }

        public Patient XmlToPatient(string xml)
        {
            XElement root = XElement.Parse(xml);
            string guid = Value(root, "Patguid") ?? Value(root, "PatGuid");
            if (string.IsNullOrEmpty(guid))
            {
                throw new FormatException("The patient has no Patguid.");
            }
            string gender = Value(root, "Gender");
            string birth = Value(root, "Birthdate") ?? Value(root, "DateOfBirth");
            return new Patient
            {
                PatGuid = guid,
                PatId = Value(root, "PatId"),
                ChartNum = Value(root, "ChartNum"),
                Social = Value(root, "Social"),
                FirstName = Value(root, "FirstName"),
                LastName = Value(root, "LastName"),
                MiddleInitial = Value(root, "MiddleInitial"),
                PreferredName = Value(root, "PreferredName"),
                DateOfBirth = string.IsNullOrEmpty(birth) ? DateTime.MinValue : DateTime.Parse(birth, CultureInfo.InvariantCulture),
                Gender = gender != null && gender.StartsWith("M", StringComparison.OrdinalIgnoreCase) ? Patient.Genders.Male
                    : gender != null && gender.StartsWith("F", StringComparison.OrdinalIgnoreCase) ? Patient.Genders.Female
                    : Patient.Genders.Unknown
            };
        }

        public string XmlToProviderId(string xml)
        {
            XElement root = XElement.Parse(xml);
            return Value(root, "ProvId") ?? Value(root, "ProviderId") ?? root.Value;
        }

        public Procedure XmlToProcedure(string xml)
        {
            XElement root = XElement.Parse(xml);
            bool.TryParse(Value(root, "DoNotBillInsurance"), out bool doNotBill);
            return new Procedure
            {
                ProcedureId = Value(root, "ProcedureId"),
                AdaCode = Value(root, "ADACode"),
                ProviderId = Value(root, "ProvId"),
                DoNotBillInsurance = doNotBill,
                Amount = Value(root, "Amount"),
                ProcedureType = Value(root, "ProcedureType"),
                Tooth = Value(root, "Tooth"),
                ToothRange = Value(root, "ToothRange")
            };
        }

        /// <summary>
        /// The chart sends &lt;Odontogram&gt;&lt;Tooth&gt;n&lt;/Tooth&gt;&lt;GylphKey&gt;key&lt;/GylphKey&gt;&lt;/Odontogram&gt;.
        /// </summary>
        public OdontogramClick XmlToOdontogramClick(string xml)
        {
            XElement root = XElement.Parse(xml);
            return new OdontogramClick
            {
                Tooth = int.Parse(Value(root, "Tooth"), CultureInfo.InvariantCulture),
                GlyphKey = Value(root, "GylphKey") ?? Value(root, "GlyphKey")
            };
        }

        /// <summary>
        /// The chart sends &lt;Dentition&gt;&lt;Pos&gt;p&lt;/Pos&gt;&lt;State&gt;s&lt;/State&gt;...&lt;/Dentition&gt;, one
        /// pair per changed tooth. Entry i of the result is universal position i + 1; teeth not sent
        /// stay null.
        /// </summary>
        public DentitionState?[] XmlToDentitionState(string xml)
        {
            var states = new DentitionState?[32];
            XElement[] items = XElement.Parse(xml).Elements().ToArray();
            for (int i = 0; i + 1 < items.Length; i += 2)
            {
                var position = (EToothPosition) Enum.Parse(typeof(EToothPosition), items[i].Value);
                var state = (EDentitionState) Enum.Parse(typeof(EDentitionState), items[i + 1].Value);
                int index = (int) position - 1;
                if (index < 0 || index >= 32)
                {
                    continue;
                }
                states[index] = state == EDentitionState.Primary || state == EDentitionState.PrimarySuperNumerary
                    ? DentitionState.Primary
                    : DentitionState.Permanent;
            }
            return states;
        }

        /// <summary>
        /// Reads a tooth range as the chart writes it ("3", "3-5", "3,5,A-C": USA numbers and
        /// letters, spans in universal order) into FDI numbers; an empty range gives no teeth.
        /// </summary>
        public int[] RangeToFdi(string range)
        {
            var teeth = new List<int>();
            KeyValuePair<int, string>[] usa = ToothUtility.UsaToothStrings.ToArray();
            foreach (string token in (range ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] ends = token.Split('-');
                int first = Array.FindIndex(usa, t => t.Value == ends[0].Trim().ToUpperInvariant());
                int last = Array.FindIndex(usa, t => t.Value == ends[ends.Length - 1].Trim().ToUpperInvariant());
                if (first == -1 || last == -1)
                {
                    Logger.LogWarning("Unknown tooth range: " + token);
                    continue;
                }
                for (int i = Math.Min(first, last); i <= Math.Max(first, last); i++)
                {
                    teeth.Add(usa[i].Key);
                }
            }
            return teeth.ToArray();
        }
    }
}
