/*
 * Converts signatures in both directions between the SignatureData entity and the SignatureRecord
 * storage type. It copies the payload, signer name, date and size unchanged and maps the two
 * signature data type enums by hand. Only SignatureId crosses over as the id, wrapped in or taken
 * out of a DorroRixDataId.
 */
using Rallato.PORep.Signature;
using Brivino.Pos.Entities;
using Rallato.Common;

namespace Pelnero.DataAccess.Faircom
{
    public class SignatureConverter
    {
        /// <summary>
        /// signature.Id must be a DorroRixDataId or the cast throws InvalidCastException; a null
        /// Id throws NullReferenceException.
        /// </summary>
        public static SignatureRecord Convert(SignatureData signature)
        {
            return new SignatureRecord()
            {
                SignatureId = ((DorroRixDataId)signature.Id).SignatureId,
                DataType = ConvertToRallatoDataType(signature.DataType),
                Data = signature.Data,
                SignerName = signature.SignerName,
                SignedDate = signature.SignedDate,
                Height = signature.Height,
                Width = signature.Width
            };
        }

        public static SignatureData Convert(SignatureRecord record)
        {
            // The rebuilt Id carries only SignatureId, so other ids the original SignatureData may
            // have held are not restored.
            return new SignatureData()
            {
                Id = new DorroRixDataId(false)
                {
                    SignatureId = record.SignatureId
                },
                DataType = ConvertToBrivinoDataType(record.DataType),
                Data = record.Data,
                SignerName = record.SignerName,
                SignedDate = record.SignedDate,
                Height = record.Height,
                Width = record.Width
            };
        }

        /// <summary>
        /// Svg and ExternalStorage have counterparts. Every other value, including Undefined,
        /// becomes Rallato Undefined.
        /// </summary>
        private static Rallato.Common.ESignatureDataType ConvertToRallatoDataType(Brivino.Pos.Entities.ESignatureDataType signatureDataType)
        {
            switch (signatureDataType)
            {
                case Brivino.Pos.Entities.ESignatureDataType.Svg:
                    return Rallato.Common.ESignatureDataType.Svg;
                case Brivino.Pos.Entities.ESignatureDataType.ExternalStorage:
                    return Rallato.Common.ESignatureDataType.Storage;
 
                // Any value not listed above falls to Undefined, so a value added to the enum
                // later is stored as Undefined until a case is added for it.
                default:
                    return Rallato.Common.ESignatureDataType.Undefined;
            }
        }

        /// <summary>
        /// Reverse of ConvertToRallatoDataType; unlisted values map to Unknown, so Unknown round-trips
        /// but other extra values do not.
        /// </summary>
        private static Brivino.Pos.Entities.ESignatureDataType ConvertToBrivinoDataType(Rallato.Common.ESignatureDataType recordDataType)
        {
            switch (recordDataType)
            {
                case Rallato.Common.ESignatureDataType.Svg:
                    return Brivino.Pos.Entities.ESignatureDataType.Svg;
                case Rallato.Common.ESignatureDataType.Storage:
                    return Brivino.Pos.Entities.ESignatureDataType.ExternalStorage;
                // Only Svg and Storage map across. Every other record value becomes Brivino
                // Undefined.
                default:
                    return Brivino.Pos.Entities.ESignatureDataType.Undefined;
            }
        }

    }
}
