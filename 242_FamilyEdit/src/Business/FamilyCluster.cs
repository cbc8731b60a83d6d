using System.Collections.Generic;
using FamilyEdit.Data;

namespace FamilyEdit.Business
{
    public class FamilyCluster
    {
        private IPatientInfoDao _guarantor;
        private IPatientRecDao _guarantorRecord;

        private readonly List<IPatientInfoDao> _familyInfoList = new List<IPatientInfoDao>();
        private List<IPatientRecDao> _familyRecords = new List<IPatientRecDao>();

        /// <summary>
        /// The records are loaded from the given list. The guarantor record is looked up by GuarId,
        /// not PatId.
        /// </summary>
        public FamilyCluster(List<IPatientInfoDao> familyInfoList, IPatientInfoDao guarantor,
                             IFamilyEditUnitOfWork unitOfWork)
        {
            this._familyRecords.Clear();
            this._familyInfoList = familyInfoList;
            // get the latest record for the Guarantor
            _guarantor = guarantor;
            _guarantorRecord = unitOfWork.GetNewPatientRecord(guarantor.GuarId, unitOfWork.Connection);

            foreach (var patInfoObject in familyInfoList)
            {
                IPatientRecDao patRec = unitOfWork.GetNewPatientRecord(patInfoObject.PatId, unitOfWork.Connection);
                this._familyRecords.Add(patRec);
            }
        }

        public void PopulateClusterByGuarId(int guarId, IFamilyEditUnitOfWork unitOfWork)
        {
            this._familyInfoList.Clear();
            // using batch-loading method
            this._guarantorRecord = unitOfWork.GetNewPatientRecord(guarId, unitOfWork.Connection);
            this._familyRecords = this._guarantorRecord.LoadByGuarId(guarId, unitOfWork.Connection);

            // Both calls load the same guarantor. The first result is used only to create info
            // objects for each family member.
            var getter = unitOfWork.LoadPatientInfo(guarId);
            this._guarantor = unitOfWork.LoadPatientInfo(guarId);

            // Rather then doing a hit to the DB every time we go through a Guarantor.
            // I will build it into one hit to the DB in the PatientRec.LoadByGuarId class

            foreach (var pRec in this._familyRecords)
            {                       // For each patient in the family...get patient info
                var pInfo = getter.CreatePatientInfoDao(pRec.PatId);
                this._familyInfoList.Add(pInfo);
            }
        }

        public IEnumerable<IPatientInfoDao> FamilyInfoList { get { return _familyInfoList; } }
        public int GuarID { get { return this._guarantor.GuarId; } }
        public IPatientInfoDao Guarantor { get { return this._guarantor; } }
        public IPatientRecDao GuarantorRecord { get { return this._guarantorRecord; } }

        public List<IPatientRecDao> FamilyRecords()
        {
            return this._familyRecords;
        }

        public FamilyCluster()
        {
        }
    }
}
