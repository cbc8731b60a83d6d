/*
 * Points online payment queue rows at a new guarantor by rewriting their patient id and patient
 * name, using a connection the caller supplies.
 */
using Rallato.Persist.Common;
using Rallato.POAssist;
using Rallato.PORep.FamilyFile;
using System;

namespace FamilyEdit.Data
{
    public class OnlinePaymentQueueDao : IOnlinePaymentQueueDao
    {
        /// <summary>
        /// Returns false before any update when the new guarantor is not valid or the old id loads
        /// a patient with PatientId zero. Rows are matched by either form of the old id, so two
        /// updates run: one on its GuidId and one on its integer id as text. Both set the new
        /// guarantor's PatientIdentifier and Name_LFM. If the second update throws, nothing here
        /// undoes the first; the method logs the error and returns false.
        /// </summary>
        public bool UpdateOnlinePaymentQueueGuarId(int newGuarId, int oldGuarId, IConnection connection)
        {
            try
            {
                PatientRecord pat = new PatientRecord(oldGuarId, connection);
                Patient guar = new Patient(new PatientRecord(newGuarId, connection));
                if (guar.IsValid == false || pat.PatientId == 0)
                {
                    return false;
                }
                
                // use guid id
                SPParamTuple[] stpTupParams = new SPParamTuple[3];
                stpTupParams[0] = new SPParamTuple("PatientId", guar.PatientIdentifier);
                stpTupParams[1] = new SPParamTuple("patientName", guar.Name_LFM);
                stpTupParams[2] = new SPParamTuple("patientId", pat.GuidId);

                connection.ExecuteSQLNonQuery(@"UPDATE admin.onlinePaymentQueue set patientid = ?,  patientName = ? WHERE patientId = ?",
                    stpTupParams);

                // use int id
                SPParamTuple[] stpTupParams2 = new SPParamTuple[3];
                stpTupParams2[0] = new SPParamTuple("PatientId", guar.PatientIdentifier);
                stpTupParams2[1] = new SPParamTuple("patientName", guar.Name_LFM);
                stpTupParams2[2] = new SPParamTuple("patientId", pat.PatientId.ToString());

                connection.ExecuteSQLNonQuery(@"UPDATE admin.onlinePaymentQueue set patientid = ?,  patientName = ? WHERE patientId = ?",
                    stpTupParams2);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to update onlinePaymentQueue: " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
