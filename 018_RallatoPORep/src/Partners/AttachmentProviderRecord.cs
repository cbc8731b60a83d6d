/*
 * Partner component record that loads by guid and machine name. When no row loads for that
 * machine, it falls back to the row stored under the shared global machine name. The pack and
 * unpack overrides do no work and report success.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Partners
{
    public class AttachmentProviderRecord : PartnerComponentBaseRecord
    {

        #region Constractor

        public AttachmentProviderRecord() { }

        public AttachmentProviderRecord(string guid, string machinename)
        {
            // Load returns false when nothing matches this machine. The second Load then tries the
            // global machine name, and its result is not checked, so the object may stay unloaded.
            if (!this.Load<AttachmentProviderRecord>(guid, machinename))
            {
                //Load materialized attachmentprovider
                this.Load<AttachmentProviderRecord>(guid, GLOBAL_TASK_MACHINE_NAME);
            }
        }

        public AttachmentProviderRecord(string guid)
        {
            this.Load<AttachmentProviderRecord>(guid, GLOBAL_TASK_MACHINE_NAME);
        }
        #endregion

        #region unpackdata

        protected override bool UnpackData()
        {
            return true;
        }

        #endregion

        #region packdata

        protected override bool PackData()
        {
            return true;
        }
        #endregion
    }
}
