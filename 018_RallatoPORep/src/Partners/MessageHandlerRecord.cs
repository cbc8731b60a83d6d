/*
 * Partner component record loaded by guid under the global machine name. It exposes the
 * component's Instance as an IMessageHandler, and its pack and unpack overrides do no work and
 * report success.
 */
using Rallato.Common.SocketService;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Partners
{
    public class MessageHandlerRecord : PartnerComponentBaseRecord
    {
        public MessageHandlerRecord() { }

        public MessageHandlerRecord(string guid)
        {
            this.Load<MessageHandlerRecord>(guid, GLOBAL_TASK_MACHINE_NAME);
        }

        #region Packdata

        protected override bool PackData()
        {
            return true;
        }
        #endregion

        #region Unpack data
        protected override bool UnpackData()
        {
            return true;
        }

        #endregion

        public IMessageHandler MessageHandler
        {
            get
            {
                // The as cast yields null when Instance is null or does not implement
                // IMessageHandler, so callers get null rather than an exception.
                return Instance as IMessageHandler;
            }
        }
    }
}
