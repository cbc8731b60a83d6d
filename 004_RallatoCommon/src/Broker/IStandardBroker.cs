/*
 * Declares a broker addressed by string keys and operation names. SubscriptionRequestHandler
 * delegates registered per key and operation return an IBrokerRequestResult for MakeRequest.
 * SubscriptionListener, ValidateNotifyHandler and GateKeeperHandler delegates are attached per
 * key. Execute and Validate take the same key and operation pair.
 */
using System.Collections.Generic;

namespace Rallato.Common.Broker
{
	public interface IStandardBroker
	{
		string[] Dictionary();
		string[] PublishedOperations(string key);

		void Execute(string key, string operation, object[] objects);
		void Execute(string key, string operation, object[] objects, SubscriptionListener callbackExclusion);

		IBrokerRequestResult MakeRequest(object sender, string key, string operation, params object[] items);

		bool RegisterNewSubscription(string key, string operation, SubscriptionRequestHandler requestHandler);

		bool SubscribeToNotify(string key, SubscriptionListener listenerCallBack);
		bool UnsubscribeFromNotify(string key, SubscriptionListener listenerCallBack);

		bool SubscribeToValidation(string key, ValidateNotifyHandler validationCallback);
		bool UnsubscribeFromValidation(string key, ValidateNotifyHandler listenerCallBack);

		bool Validate(string key, string operation, object objectToValidate);
		void Validate(string key, string operation, object[] objects, out object[] suspendedObjects);

		bool RegisterRequestGateKeeper(string key, GateKeeperHandler checkHandler);
	}
}
