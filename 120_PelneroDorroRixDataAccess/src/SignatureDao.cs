/*
 * Stores and fetches signature records, converting between SignatureData and SignatureRecord and
 * identifying them by a DorroRixDataId that carries the SignatureId.
 */
using Pelnero.DataAccess.Faircom;
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.PORep.Signature;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.DataAccess
{
    public class SignatureDao : ISignatureDao
    {
        public SignatureData AddSignature(SignatureData signature)
        {
            SignatureRecord signatureRecord = SignatureConverter.Convert(signature);
            // A false insert result becomes a DatabaseException, so a signature without an id is
            // never returned.
            if (!signatureRecord.Insert())
                throw new DatabaseException("SignatureRecord failed to insert");

            // Sets Id on the caller's own object and returns that same instance.
            signature.Id = new DorroRixDataId(false) { SignatureId = signatureRecord.SignatureId };
            return signature;
        }

        public SignatureData GetSignature(IDataId dataId)
        {
            DorroRixDataId dtxpayDataId = dataId as DorroRixDataId;

            // A null id or any IDataId other than DorroRixDataId ends here, because the as cast
            // yields null.
            if (dtxpayDataId == null)
                throw new DatabaseException("Invalid record id");

            SignatureRecord signatureRecord = new SignatureRecord(dtxpayDataId.SignatureId);
            // A SignatureId of 0 after construction is treated as not found.
            if (signatureRecord.SignatureId == 0)
                throw new DatabaseException($"Failed to get signature record with id [{dtxpayDataId.SignatureId}]");

            return SignatureConverter.Convert(signatureRecord);
        }
    }
}
