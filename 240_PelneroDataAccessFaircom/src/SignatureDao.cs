/*
 * Stores and fetches signatures through SignatureRecord, using SignatureConverter in both
 * directions. Both methods report failure with DatabaseException: AddSignature when the insert
 * returns false, and GetSignature when the id is not a DorroRixDataId or no record is found.
 */
namespace Pelnero.DataAccess.Faircom
{
    using Rallato.Common;
    using Rallato.Common.Data;
    using Rallato.PORep.Signature;

    using Brivino.Core.Entities;
    using Brivino.Pos.Core.Signature;
    using Brivino.Pos.Entities;

    public class SignatureDao : ISignatureDao
    {
        /// <summary>
        /// Inserts the signature and replaces its Id with a new DorroRixDataId carrying only the
        /// generated SignatureId.
        /// </summary>
        public SignatureData AddSignature(SignatureData signature)
        {
            // The conversion casts signature.Id to DorroRixDataId, so another id type fails here,
            // before any insert.
            var sigRecord = SignatureConverter.Convert(signature);
            // Insert reports failure by returning false, which is turned into an exception here.
            if (!sigRecord.Insert())
            {
                throw new DatabaseException("SignatureRecord failed to insert");
            }

            // SignatureId is read after Insert because the insert is what assigns it.
            var dpDataId = new DorroRixDataId
            {
                SignatureId = sigRecord.SignatureId
            };

            signature.Id = dpDataId;
            return signature;
        }

        public SignatureData GetSignature(IDataId dataId)
        {
            if (!(dataId is DorroRixDataId dpDataId))
            {
                throw new DatabaseException("Invalid record id");
            }

            var sigRecord = new SignatureRecord(dpDataId.SignatureId);
            // A SignatureId of 0 after loading means no stored record matched the requested id.
            if (sigRecord.SignatureId == 0)
            {
                throw new DatabaseException(
                    string.Format("Failed to get signature record with id [{0}]", dpDataId.SignatureId));
            }

            return SignatureConverter.Convert(sigRecord);
        }
    }
}
