using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Rallato.Common.Helpers;

namespace Rallato.POAssist.DTOObjects
{
    /// <summary>
    /// Written as &lt;TargetData&gt;&lt;Target&gt;...&lt;/Target&gt;&lt;LinkedEntities&gt;&lt;EntityDetail&gt;...&lt;/LinkedEntities&gt;&lt;/TargetData&gt;.
    /// </summary>
    [XmlRoot("TargetData")]
    public partial class AttachmentTargetDataDTO
    {
        public AttachmentTargetDataDTO()
        {
        }

        /// <summary>
        /// A claim's target data: the claim (its insurance type as info), then its patient (by GUID), each
        /// procedure (by id, its ADA code as info) followed by the payer's requirements for that code
        /// (the code as id, the requirement as info).
        /// </summary>
        public AttachmentTargetDataDTO(Claim claim, IDictionary<string, List<string>> requirements)
        {
            TargetData = new AttachmentEntityIdentifier { EntityType = "CLAIM", EntityId = claim.ClaimID.ToString(), EnityInfo = claim.InsType.ToString() };
            var patient = new Patient(claim.PatientId);
            if (patient.IsValid)
            {
                EntityIndentifiers.Add(new AttachmentEntityIdentifier { EntityType = "PATIENT", EntityId = patient.PatientIdentifier, EnityInfo = patient.PatientId.ToString() });
            }
            foreach (var procedure in claim.Procedures)
            {
                string code = (procedure.AdaCode ?? string.Empty).Trim();
                EntityIndentifiers.Add(new AttachmentEntityIdentifier { EntityType = "PROCEDURE", EntityId = procedure.ProcedureId.ToString(), EnityInfo = code });
                List<string> codeRequirements = null;
                if (requirements != null && code.Length > 0 && (requirements.TryGetValue(code, out codeRequirements) || requirements.TryGetValue(code.Substring(1), out codeRequirements)))
                {
                    EntityIndentifiers.AddRange(codeRequirements.Distinct().Select(r => new AttachmentEntityIdentifier { EntityType = "REQUIREMENT", EntityId = code, EnityInfo = r }));
                }
            }
        }

        [XmlElement("Target")]
        public AttachmentEntityIdentifier TargetData { get; set; }

        [XmlArray("LinkedEntities")]
        [XmlArrayItem("EntityDetail")]
        public List<AttachmentEntityIdentifier> EntityIndentifiers { get; set; } = new List<AttachmentEntityIdentifier>();

        /// <summary>The target data that the XML holds; null where the text is not one.</summary>
        public static AttachmentTargetDataDTO FromXML(string xml)
        {
            try
            {
                return XMLisfier.FromXML<AttachmentTargetDataDTO>(xml);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
