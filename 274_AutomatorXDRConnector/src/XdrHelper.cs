/*
 * Converts Automator patient and tooth data into the forms the XDR library expects; the connector
 * uses it when launching XDR and when classifying image metadata.
 */
using Automator.Connector;
using Automator.Utility;
using Xdr;
using System.Collections.Generic;

namespace Automator.XDRConnector
{
    public static class XdrHelper
    {
        public static SmartImagePatient GetXdrPatient(Patient patient)
        {
            return new SmartImagePatient
            {
                BirthDate = string.Format("{0}", patient.DateOfBirth),
                FirstName = patient.FirstName,
                LastName = patient.LastName,
                ID = patient.Guid.Length > 20 ? patient.Guid.Substring(0, 20) : patient.Guid,  // It must be a 20 character max ID
                MidleName = patient.MiddleInitial,
                Sex = patient.Gender.ToString().Substring(0, 1)
            };
        }

        /// <summary>
        /// Translates <see cref="XdrImageMetaData.ToothNumbers"/> from Universal to FDI notation.
        /// </summary>
        public static int[] XdrUniversalToFdi(List<int> teeth)
        {
            // The result keeps the input's order and length. An empty list yields an empty array,
            // which the metadata scan classifies as FullArch plus Extraoral.
            int[] fdiTeeth = new int[teeth.Count];
                
            for (int i = 0; i < fdiTeeth.Length; i++)
            {
                fdiTeeth[i] = ToothUtility.UniversalToFdi(teeth[i], true);
            }

            return fdiTeeth;
        }
    }
}
