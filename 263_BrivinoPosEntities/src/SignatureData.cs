namespace Brivino.Pos.Entities
{
    using System;



    using Brivino.Core.Entities;



    /// <summary>
    /// Signature Data Type.
    /// </summary>
    public enum ESignatureDataType : int
    {
        /// <summary>
        /// Undefined is the default, so a SignatureData whose DataType was never set reads as
        /// Undefined.
        /// </summary>
        Undefined = 0,
        InkStrokes = 1,
        Bitmap = 2,

        // Names that Pelnero.DataAccess.Faircom (240) uses
        Svg = 3,
        ExternalStorage = 4,
    }



    /// <summary>
    /// Signature Data.
    /// </summary>
    public class SignatureData
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public IDataId Id
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the date and time the verbal signature was created.
        /// </summary>
        public DateTime SignedDate
        {
            get; set;
        }


        /// <summary>
        /// Gets or sets the signature name.
        /// </summary>
        public string SignerName
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the type of signature capture data.
        /// </summary>
        /// <value>The data type value.</value>
        public ESignatureDataType DataType
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the image data.
        /// </summary>
        /// <value>The signature image data.</value>
        public byte[] Data
        {
            // How Data is read depends on DataType; Height and Width give the capture dimensions.
            get; set;
        }



        /// <summary>
        /// Gets or sets the Height.
        /// </summary>
        public int Height
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the Width.
        /// </summary>
        public int Width
        {
            get; set;
        }
    }
}
