/*
 * Wraps a single adjustment record and exposes its fields through IAdjustmentRecDao, with each
 * property reading or writing the wrapped record directly. An instance holds no record until
 * NewAdjustmentRecord creates an empty one; that record can then be filled in and saved with
 * Insert or UpdateRecord. The two lookup methods leave the calling instance alone and return a
 * fresh wrapper for each record they find.
 */
using System;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;
using System.Collections.Generic;

namespace FamilyEdit.Data
{
    public class AdjustmentRecDao : IAdjustmentRecDao
    {
        /// <summary>
        /// The record that every property, Insert and UpdateRecord act on; it is null on a bare
        /// instance, so NewAdjustmentRecord or a lookup must set it before any of those members is
        /// used.
        /// </summary>
        private AdjustmentRecFamilyEdit _adjustmentRecord;

        public AdjustmentRecDao() {
        }

        /// <summary>
        /// Returns this same instance rather than a new one, so a caller keeping an earlier result
        /// from this object sees the new empty record as well.
        /// </summary>
        public IAdjustmentRecDao NewAdjustmentRecord()
        {
            _adjustmentRecord = new AdjustmentRecFamilyEdit();

            return this;
        }

        public int PatId  // FamPat related file
        {
            get { return _adjustmentRecord.PatId; }
            set { _adjustmentRecord.PatId = value; }
        }

        public int AdjustmentId  // Primary Key
        {
            get { return _adjustmentRecord.AdjustmentId; }
            set { _adjustmentRecord.AdjustmentId = value; }
        }

        public int GuarId
        {
            get { return _adjustmentRecord.GuarId; }
            set { _adjustmentRecord.GuarId = value; }
        }

        public DateTime AdjustmentDate
        {
            get { return _adjustmentRecord.AdjustmentDate; }
            set { _adjustmentRecord.AdjustmentDate = value; }
        }

        public byte AdjustmentClass
        {
            get { return _adjustmentRecord.AdjustmentClass; }
            set { _adjustmentRecord.AdjustmentClass = value; }
        }

        public byte AdjustmentOrder
        {
            get { return _adjustmentRecord.AdjustmentOrder; }
            set { _adjustmentRecord.AdjustmentOrder = value; }
        }

        public string ProvId
        {
            get { return _adjustmentRecord.ProvId; }
            set { _adjustmentRecord.ProvId = value; }
        }

        public bool History
        {
            get { return _adjustmentRecord.History; }
            set { _adjustmentRecord.History = value; }
        }

        public decimal Amt
        {
            get { return _adjustmentRecord.Amt; }
            set { _adjustmentRecord.Amt = value; }
        }

        public DateTime CreateDate
        {
            get { return _adjustmentRecord.CreateDate; }
            set { _adjustmentRecord.CreateDate = value; }
        }

        /// <summary>
        /// Maps onto the wrapped record's Surfm field, so the property name differs from the stored
        /// field.
        /// </summary>
        public byte OffsettingAdjustment
        {
            get { return _adjustmentRecord.Surfm; }
            set { _adjustmentRecord.Surfm = value; }
        }

        public void Insert(IConnection con)
        {
            _adjustmentRecord.Insert(con);
        }

        public void UpdateRecord(IConnection con)
        {
            _adjustmentRecord.Update(con);
        }
        
        /// <summary>
        /// Passes the connection to the guarantor query and gives each record found its own new
        /// wrapper; the object initializer can set the private field because it is the same class.
        /// A query that finds nothing returns an empty list.
        /// </summary>
        public List<IAdjustmentRecDao> GetByGuarId(int guarId, IConnection con)
        {
            List<IAdjustmentRecDao> singlePatientAdjustmentRecordDaoList = new List<IAdjustmentRecDao>();
            List<AdjustmentRecFamilyEdit> singlePatientAdjustmentRecordList = AdjustmentRecFamilyEdit.GetByGuarId(guarId, con);

            foreach (AdjustmentRecFamilyEdit currentAdjustmentRecord in singlePatientAdjustmentRecordList)
            {
                AdjustmentRecDao newRecDao = new AdjustmentRecDao
                {
                    _adjustmentRecord = currentAdjustmentRecord
                };

                singlePatientAdjustmentRecordDaoList.Add(newRecDao);
            }

            return singlePatientAdjustmentRecordDaoList;
        }

        /// <summary>
        /// A null or empty id list returns an empty list without running the query.
        /// </summary>
        public List<IAdjustmentRecDao> GetByAdjustmentIdList(List<int> adjustmentIdList, IConnection con)
        {
            List<IAdjustmentRecDao> adjustmentRecordDaoList = new List<IAdjustmentRecDao>();
            if (adjustmentIdList != null && adjustmentIdList.Count > 0)
            {
                List<AdjustmentRecFamilyEdit> adjustmentRecordList = AdjustmentRecFamilyEdit.GetByAdjustmentIdInList(adjustmentIdList);

                foreach (AdjustmentRecFamilyEdit currentAdjustmentRecord in adjustmentRecordList)
                {
                    AdjustmentRecDao newRecDao = new AdjustmentRecDao
                    {
                        _adjustmentRecord = currentAdjustmentRecord
                    };

                    adjustmentRecordDaoList.Add(newRecDao);
                }
            }

            return adjustmentRecordDaoList;
        }
    }
}
