using System;

namespace Rallato.PORep.Production
{
    using Persist;
    using Persist.Common;

    //****WARNING****
    //Do NOT use this class!  This is a bit of a kludge until all fields in ClaimRecord are made virtual.  If you need a property in this class, 
    //just add it to ClaimRecord and move it to this file or create a new file in this directory

    public class ClaimExRecord : ClaimRecord
    {
        private int _insuredId;
        [ColumnMapping("InsuredId")]
        public int InsuredId
        {
            get { return _insuredId; }
            set
            {
                if (_insuredId != value)
                {
                    Dirty = true;
                    _insuredId = value;
                }
            }
        }

        private byte _signatureOnFile;
        [ColumnMapping("SigOnFile")]
        public byte SignatureOnFile { get { return _signatureOnFile; } set { if (_signatureOnFile != value) { Dirty = true; _signatureOnFile = value; } } }

        #region Insured Records
        private int _insuredPartyId;
        [ForeignKey("Patient", "PATID")]
        [ColumnMapping("InsPartyId")]
        public int InsuredPartyId
        {
            get { return _insuredPartyId; }
            set
            {
                if (_insuredPartyId == value)
                    return;
                else
                {
                    _insuredPartyId = value;
                    Dirty = true;
                }
            }
        }
        /// <summary>
        /// These are read through the PATID link of InsuredPartyId and are not written by Update.
        /// </summary>
        [ForeignColumn("Patient", "firstName", "PATID")]
        public string InsuredFirstName { get; set; }

        [ForeignColumn("Patient", "lastName", "PATID")]
        public string InsuredLastName { get; set; }

        [ForeignColumn("Patient", "MI", "PATID")]
        public string InsuredMI { get; set; }

        #endregion

        #region Secondary Insurance Stuff
        private int _secondaryInsuredId;
        [ColumnMapping("SecInsuredId")]
        public int SecondaryInsuredId { get { return _secondaryInsuredId; } set { if (_secondaryInsuredId != value) { Dirty = true; _secondaryInsuredId = value; } } }

        private int _secondaryCarrierId;
        [ColumnMapping("SecInsId")]
        public int SecondaryCarrierId { get { return _secondaryCarrierId; } set { if (_secondaryCarrierId != value) { Dirty = true; _secondaryCarrierId = value; } } }


        private short _secondarySignatureOnFile;
        [ColumnMapping("SecSignOnFileFlg")]
        public short    SecondarySignatureOnFile { get { return _secondarySignatureOnFile; } set { if (_secondarySignatureOnFile != value) { Dirty = true; _secondarySignatureOnFile = value; } } }

        private int _secondaryInsuredPartyId;
        [ColumnMapping("SecInsPartyId")]
        public int      SecondaryInsuredPartyId { get { return _secondaryInsuredPartyId; } set { if (_secondaryInsuredPartyId != value) { Dirty = true; _secondaryInsuredPartyId = value; } } }

        private string _secondaryIdNumber;
        [ColumnMapping("SecIdNum")]
        public string   SecondaryIdNumber { get { return _secondaryIdNumber; } set { if (_secondaryIdNumber != value) { Dirty = true; _secondaryIdNumber = value; } } }

        private int _secondaryEmployerId;
        [ColumnMapping("SecEmpId")]
        public int      SecondaryEmployerId { get { return _secondaryEmployerId; } set { if (_secondaryEmployerId != value) { Dirty = true; _secondaryEmployerId = value; } } }

        #endregion

        //Don't call base.Save() because that just overwrites the locatorinfo and reporttext data (because it lazy loads it if not already loaded)
        public override bool Update()
        {
            // The overload below writes through the connection it is given: one of its own here.
            using (IConnection con = Persist.Core.Manager.GetNewConnection())
                return this.Update(con);
        }

        //Don't call base.Save() because that just overwrites the locatorinfo and reporttext data (because it lazy loads it if not already loaded)
        public override bool Update(IConnection con)
        {
            bool bSuccess = true;
            try
            {
                //**********************************************
                //DO NOT CALL util.SaveObject(this);
                //**********************************************
                if(ValidateForUpdate(con) && Dirty)
                {                    
                    // The statement uses positional placeholders, so the parameters must stay in
                    // the same order as the columns.
                    con.ExecuteSQLNonQuery("UPDATE admin.claim SET "
                    + "SigOnFile = ?, IdNum = ?, SecInsuredId = ?, "
                    + "SecInsPartyId = ?, SecIdNum = ?, "
                    + "SecEmpId = ?, SecInsId = ?, "
                    + "SecSignOnFileFlg = ?   "
                    + "WHERE claimid = ?",
                    new SPParamTuple("@sigOnFile", SignatureOnFile),
                    new SPParamTuple("@idNumber", IdNum),
                    new SPParamTuple("@sInsuredIdNumber", SecondaryInsuredId),
                    new SPParamTuple("@sInsuredPartyId", SecondaryInsuredPartyId),
                    new SPParamTuple("@sIdNumber", SecondaryIdNumber),
                    new SPParamTuple("@sEmpId", SecondaryEmployerId),
                    new SPParamTuple("@sInsId", SecondaryCarrierId),
                    new SPParamTuple("@sSigOnFile", SecondarySignatureOnFile),
                    new SPParamTuple("@claimId", ClaimId));

                    //Load back in the values so dirty reverts to false; this is better than calling util.SaveObject() because it doesn't save only the dirty values
                    return this.Load<ClaimExRecord>(ClaimId, con);
                }
            }
            catch (Exception e)
            {
                // An error is written to the console and reported only as a false return.
                Console.WriteLine("Failed updating claim record: " + e.Message);
                bSuccess = false;
            }

            return bSuccess;
        }
    }
}
