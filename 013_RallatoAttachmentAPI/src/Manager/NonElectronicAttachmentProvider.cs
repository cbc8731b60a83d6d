/*
 * Attachment provider for attachments that are not sent electronically. It reports a fixed title
 * and GUID, shows a NonElectronicAttachmentControl as its preview, and on a select request opens
 * the creation form with the broker stored by SetBroker. SetBroker has to run before
 * LaunchSelectForm for the form to receive a broker, and the format flags are not consulted.
 */
using Rallato.AttachmentAPI.UI;
using Rallato.Common.Broker;
using Rallato.Common.PartnerComponents;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.Manager
{
    public class NonElectronicAttachmentProvider : IAttachmentProvider, IBasicPartnerId
    {
        public const string NonElectronicGuid = "BD11DFB7-F2C7-4AB0-B21F-6495315E055A";
        private IStandardBroker _broker;

        public NonElectronicAttachmentProvider()
        {
        }

        #region IAttachmentProvider Members

        public string Title => "Non-Electronic";

        public string GUID => "BD11DFB7-F2C7-4AB0-B21F-6495315E055A";

        public object GetData(string key)
        {
            return null;
        }

        public Control GetPreviewControl()
        {
            return new NonElectronicAttachmentControl();
        }

        public void LaunchSelectForm(ESupportedAttachmentFormat formatFlags)
        {
            NonElectronicAttachmentForm.LaunchCreate(_broker);
        }

        public void ProcessAutoAttachmentRequest()
        {
        }

        public void SetBroker(IStandardBroker broker)
        {
            _broker = broker;
        }

        #endregion
    }
}
