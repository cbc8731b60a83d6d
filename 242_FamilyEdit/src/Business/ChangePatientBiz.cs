using System;
using FamilyEdit.Data;

namespace FamilyEdit.Business
{
    //
    // Objects:    ChangePatientBiz
    //
    // Data Types:
    //      Class:              ChangePatientBiz
    //
    // Purpose:
    // This class  calls the supporting objects and then calls the methods to accomplish the job
    // of a change patient.  It is a business class and will deal with  the logic
    // need for a change patient.
    //
    public class ChangePatientBiz
    {
        private readonly IFamilyEditUnitOfWork _unitOfWork;

        // Constructor
        public ChangePatientBiz(IFamilyEditUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        //
        // Function:    ChangePatientsFamily
        //
        // Parameters:    pPatientRec        - [i] - patient record object
        //
        // Purpose:
        //      This function sets up the objects / dao's and then after the origional setup is
        // done it calls the new change patientsFamily function.
        //
        // Returns:    TRUE if functionality executes
        //            FALSE if functionality does not executes
        //
        public bool ChangePatientsFamily(IPatientInfoDao pPatientRec, IPatientInfoDao DestinationGuarantor,IPatientInfoDao SourceGuarantor)
        {
            bool bStatus;
            IPatientRecDao pChangePatient;

            pChangePatient = this._unitOfWork.GetNewPatientRecord(pPatientRec.PatId, this._unitOfWork.Connection);
            bStatus = ChangeGuaratorForPatient(pChangePatient, DestinationGuarantor.PatId);
            if(bStatus)
            {
                bStatus = CleanupAddresRecs(pPatientRec, DestinationGuarantor, SourceGuarantor);
            }

            return (bStatus);
        }

        //
        //  Function:   ChangeGuaratorForPatient()
        //
        //  Parameters:    pCurrentPatient    - [i] - Patient Record of patient to be changed
        //                DestGuarantorId    - [i] - Guarantor into which the patient is
        //                                        being moved
        //
        //  Returns: boolean flag indicating success or failure
        //
        // Find all the records and static variables that point at the Guarator ID.
        // Change all the info to the destGuarantorId
        //
        public bool ChangeGuaratorForPatient(IPatientRecDao pCurrentPatient, int DestGuarantorId)
        {
            bool bStatus = true;

            try
            {
                // The patient becomes head of house only when the patient is the destination
                // guarantor; otherwise both flags are cleared.
                if (pCurrentPatient.PatId == DestGuarantorId)
                {
                    pCurrentPatient.IsHoH = true;
                    pCurrentPatient.IsHeadOfHouse = true;
                }
                else
                {
                    pCurrentPatient.IsHoH = false;
                    pCurrentPatient.IsHeadOfHouse = false;
                }
                pCurrentPatient.FamilyId = DestGuarantorId;
                    // Change Family Id of Patient if necessary
                pCurrentPatient.GuarId = DestGuarantorId;
                pCurrentPatient.UpdateRecord(this._unitOfWork.Connection);          // Update patient record

                // bStatus is always true here, so the recall update always runs.
                if (bStatus)
                {
                    bStatus = ChangePendingRecallGuarantorId(pCurrentPatient.PatId, DestGuarantorId);
                }

                // Update histPat record if necessary
                if (bStatus)
                {
                    // The HistPatRecordDao held by the unit of work is updated as it stands, and
                    // it is written only when its guarantor differs.
                    IHistPatRecordDao pPat = this._unitOfWork.HistPatRecordDao;
                    if (pPat.GuarId != DestGuarantorId)
                    {
                        pPat.GuarId = DestGuarantorId;
                        pPat.UpdateRecord(this._unitOfWork.Connection);
                    }
                }

            }
            catch (Exception e)
            {
                Console.WriteLine("error in ChangeGuaratorForPatient " + e.Message);
                // Rethrowing with throw e resets the exception's stack trace.
                throw e;
            }
            return bStatus;
        }


        bool ChangePendingRecallGuarantorId(int PatientId, int DestGuarantorId)
        {
            var daos = this._unitOfWork.RecallPendingDao.LoadRecallPendingDaoRecords(PatientId, this._unitOfWork.Connection);
            foreach (var dao in daos)
            {
                dao.GuarId = DestGuarantorId;
                dao.UpdateRecord(this._unitOfWork.Connection);
            }
            return true;
        }

        /// <summary>
        /// Runs only when the patient shares the source guarantor's address and not the
        /// destination's. In that case the patient is moved to the destination address, the source
        /// address's pointer count is recounted and the address is deleted when no patients remain,
        /// and the destination's count is increased.
        /// </summary>
        bool CleanupAddresRecs(IPatientInfoDao pChangePatient, IPatientInfoDao DestinationGuarantor,IPatientInfoDao SourceGuarantor)
        {
            bool bStatus = false;
            if ((pChangePatient.AddressId == DestinationGuarantor.AddressId) || (pChangePatient.AddressId != SourceGuarantor.AddressId))
            {   // address is aleady the same or not shared with the source guarantor, dont do any address update.
                return true;
            }

            this._unitOfWork.AddressRecord.LoadAddressRec(SourceGuarantor.AddressId, this._unitOfWork.Connection);
            // Both of these branches leave the address unchanged. The second can never be taken
            // because the early return already covers it.
            if (pChangePatient.PatId == DestinationGuarantor.PatId)
            {                       // Change Patient Address = Destination Guarantor Address
                bStatus = true;
            }
            else if (pChangePatient.AddressId == DestinationGuarantor.AddressId)
            {                       // Change Patient Address = Destination Address
                bStatus = true;
            }
            else
            {               // move pChange Patient to the destination address
                var pChangeRec = this._unitOfWork.GetNewPatientRecord(pChangePatient.PatId, this._unitOfWork.Connection);
                pChangeRec.AddressId = DestinationGuarantor.AddressId;
                pChangeRec.UpdateRecord(this._unitOfWork.Connection);      // Write out the new address ID
                IAddressRecDao pChangeAddressRec = this._unitOfWork.AddressRecord;
                // The count is cast to a byte, so counts above 255 wrap.
                pChangeAddressRec.PtrCount = (byte)pChangeAddressRec.NumberOfPatientsWithAddressId(pChangeAddressRec.AddressRecId, this._unitOfWork.Connection);

                if (pChangeAddressRec.PtrCount <= 0)
                {
                    pChangeAddressRec.Delete(this._unitOfWork.Connection);
                }
                else
                {
                    pChangeAddressRec.UpdateRecord(this._unitOfWork.Connection);
                }
                // This reload replaces the shared AddressRecord instance, so the source record
                // must be written or deleted first.
                this._unitOfWork.AddressRecord.LoadAddressRec(DestinationGuarantor.AddressId, this._unitOfWork.Connection);
                IAddressRecDao pAddressRec = this._unitOfWork.AddressRecord;
                if (pAddressRec.AddressRecId != 0)
                {                   // found them
                    pAddressRec.PtrCount++;
                    pAddressRec.UpdateRecord(this._unitOfWork.Connection);
                }
                bStatus = true;
            }
            return bStatus;
        }

    }
}
