/*
 * Clears insurance links that point at insureds outside a patient's family.
 * CleanUpOrpanedInsuredLinksForFamily checks every record in the FamilyCluster against four links:
 * the PrInsID and ScInsID pair and the PrMedInsID and ScMedInsID pair. Any link whose insured is
 * not found among the family members' patient ids is set to 0, with its relation reset to Self. A
 * surviving Sc link moves up to Pr when its Pr link was cleared. A patient record is written only
 * when something changed.
 */
using FamilyEdit.Data;
using Rallato.Common.Patient;
using System.Collections.Generic;

namespace FamilyEdit.Business
{
	public class OrpanedInsuredLinks
	{
        private IFamilyEditUnitOfWork _unitOfWork;

        public OrpanedInsuredLinks(IFamilyEditUnitOfWork unitOfWork ) {
            _unitOfWork = unitOfWork;
        }

        public void Clean()
        {
            _unitOfWork = null;
        }

     

        /// <summary>
        /// Every patient is processed even after one fails. allgoodk becomes true on any failure
        /// and its negation is returned, so true means every needed save succeeded.
        /// </summary>
        public bool CleanUpOrpanedInsuredLinksForFamily(FamilyCluster family)
        {
            bool allgoodk = false;
         
            foreach (IPatientRecDao pat in family.FamilyRecords())
            {
                if (!CleanUpPatientOrphanedInsuredLinks(pat, family))
                    allgoodk = true;
                
            }

            return !allgoodk;
        }

        private bool CleanUpPatientOrphanedInsuredLinks(IPatientRecDao pPatient, FamilyCluster family) {
            bool somethingToSave = false;
          
            bool success = true;
            bool PINSRElinked = false;
            bool MINSRElinked = false;

            // The relation is reset to Self whenever the insured is outside the family, even if
            // the id was already 0. PINSRElinked is set only when a nonzero PrInsID was cleared.
            if (!IsInsurerInFamily(pPatient.PrInsID, pPatient, family))
            {
                if (pPatient.PrInsID != 0)
                {
                    pPatient.PrInsID = 0;
                    somethingToSave = true;
                    PINSRElinked = true;
                }

                if (pPatient.PrInsRel != ERelationToPatient.Self)
                {
                    pPatient.PrInsRel = ERelationToPatient.Self;
                    somethingToSave = true;
                }
            }


            if (!IsInsurerInFamily(pPatient.ScInsID, pPatient, family))
            {
                if (pPatient.ScInsID != 0)
                {
                    pPatient.ScInsID = 0;
                    somethingToSave = true;
                }

                if (pPatient.ScInsRel != ERelationToPatient.Self)
                {
                    pPatient.ScInsRel = ERelationToPatient.Self;
                    somethingToSave = true;
                }
            }
            else
            {
                // ScInsID is in the family and PrInsID was just cleared, so the Sc link moves up
                // to Pr and Sc is emptied. Example: PrInsID outside the family and ScInsID 42
                // inside give PrInsID 42 and ScInsID 0.
                if (PINSRElinked)
                {
                    pPatient.PrInsID = pPatient.ScInsID;
                    pPatient.PrInsRel = pPatient.ScInsRel;
                    pPatient.ScInsID = 0;
                    pPatient.ScInsRel = ERelationToPatient.Self;
                    somethingToSave = true;
                }
            }


            //med insurance links
            if (!IsInsurerInFamily(pPatient.PrMedInsID, pPatient, family))
            {
                if (pPatient.PrMedInsID != 0)
                {
                    pPatient.PrMedInsID = 0;
                    somethingToSave = true;
                    MINSRElinked = true;
                }

                if (pPatient.PrMedInsRel != ERelationToPatient.Self)
                {
                    pPatient.PrMedInsRel = ERelationToPatient.Self;
                    somethingToSave = true;
                }
            }


            if (!IsInsurerInFamily(pPatient.ScMedInsID, pPatient, family))
            {
                if (pPatient.ScMedInsID != 0)
                {
                    pPatient.ScMedInsID = 0;
                    somethingToSave = true;
                }

                if (pPatient.ScMedInsRel != ERelationToPatient.Self)
                {
                    pPatient.ScMedInsRel = ERelationToPatient.Self;
                    somethingToSave = true;
                }
            }
            else
            {
                if (MINSRElinked)
                {
                    pPatient.PrMedInsID = pPatient.ScMedInsID;
                    pPatient.PrMedInsRel = pPatient.ScMedInsRel;
                    pPatient.ScMedInsID = 0;
                    pPatient.ScMedInsRel = ERelationToPatient.Self;
                    somethingToSave = true;
                }
            }


            // When nothing changed, no write is made and true is returned.
            if (somethingToSave)
                success = pPatient.UpdateRecord(_unitOfWork.Connection);


            return success;
        }


        /// <summary>
        /// Collects the PatId of each member in FamilyInfoList and asks the insured DAO whether
        /// insuredId is found among them. The list is rebuilt on every call.
        /// </summary>
        private bool IsInsurerInFamily(int insuredId, IPatientRecDao patient, FamilyCluster family)
        {
            List<int> guarIds = new List<int>();
            foreach (IPatientInfoDao patInfoDao in family.FamilyInfoList)
            {
                guarIds.Add(patInfoDao.PatId);
            }

            return _unitOfWork.InsuredRecordDao.IsPatientFound(insuredId, guarIds, _unitOfWork.Connection);
        }


    }
}
