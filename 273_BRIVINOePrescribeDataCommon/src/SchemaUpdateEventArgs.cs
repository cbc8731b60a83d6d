/*
 * Carries a single text message for each SchemaUpdateProgress notification that LocalData raises.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    #region Using Region
    using System;
    #endregion

    public class SchemaUpdateEventArgs : EventArgs
    {
        #region Properties

        public string Message { get; set; }

        #endregion

    }
}
