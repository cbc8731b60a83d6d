using Rallato.Common.Broker;

namespace Rallato.Common.PartnerComponents
{
	/// <summary>
	/// An attachment source that the claim attachment broker loads, binds with SetBroker, opens
	/// with LaunchSelectForm and asks for an attachment's data by its key.
	/// </summary>
	public interface IAttachmentProvider : IBasicPartnerId
	{
		void SetBroker(IStandardBroker broker);
		void LaunchSelectForm(ESupportedAttachmentFormat formatFlags);
		void ProcessAutoAttachmentRequest();
		object GetData(string key);
	}
}
