// The SOAP client of the iDent "services2" web service (its generated proxy is not in the tree): one
// document/literal call per operation that IdentServices uses. The beta and live proxies differ only in
// their default address (Settings); IdentServices points the beta proxy at the address that the setting
// Ident\IdentWebServiceURL names when that is neither "Live" nor "Beta".
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Rallato.BridaTo.BraroTix.IdentServices
{
	[WebServiceBinding(Name = "services2ServiceSoapBinding", Namespace = Services2Proxy.Ns)]
	public abstract class Services2Proxy : SoapHttpClientProtocol
	{
		public const string Ns = "http://services2.ident.com/";

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool verifyAccount(string username, string password)
		{
			return (bool)Invoke("verifyAccount", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string checkAvailableUpdates(string username, string password, string software, string version)
		{
			return (string)Invoke("checkAvailableUpdates", new object[] { username, password, software, version })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string downloadPatientRequestedAccountInformation(string username, string password)
		{
			return (string)Invoke("downloadPatientRequestedAccountInformation", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string downloadPaymentInformation(string username, string password)
		{
			return (string)Invoke("downloadPaymentInformation", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string downloadUpdatedPatientInformation(string username, string password)
		{
			return (string)Invoke("downloadUpdatedPatientInformation", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string getCommTypesEnabledStatus(string username, string password)
		{
			return (string)Invoke("getCommTypesEnabledStatus", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool setCommTypesEnabledStatus(string username, string password, string xmlSet)
		{
			return (bool)Invoke("setCommTypesEnabledStatus", new object[] { username, password, xmlSet })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string getConfirmedAppointments(string username, string password)
		{
			return (string)Invoke("getConfirmedAppointments", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
		public byte[] downloadQuestionnaireResponseSets(string username, string password)
		{
			return (byte[])Invoke("downloadQuestionnaireResponseSets", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool uploadQuestionnaires(string username, string password, [System.Xml.Serialization.XmlElement(DataType = "base64Binary")] byte[] data)
		{
			return (bool)Invoke("uploadQuestionnaires", new object[] { username, password, data })[0];
		}
	}

	/// <summary>The result of an asynchronous call of the service (the proxy's event arguments).</summary>
	public class Services2CompletedEventArgs : AsyncCompletedEventArgs
	{
		private readonly object[] results;

		internal Services2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		protected object Result0
		{
			get
			{
				RaiseExceptionIfNecessary();
				return results[0];
			}
		}
	}
}

namespace Rallato.BridaTo.BraroTix.IdentBetaServices
{
	using Rallato.BridaTo.BraroTix.IdentServices;

	[WebServiceBinding(Name = "services2ServiceSoapBinding", Namespace = Services2Proxy.Ns)]
	public class services2Service : Services2Proxy
	{
		public services2Service()
		{
			Url = global::Rallato.BridaTo.BraroTix.Properties.Settings.Default.ixrimex_IdentBetaServices_services2Service;
		}
	}

	public class checkAvailableUpdatesCompletedEventArgs : Services2CompletedEventArgs
	{
		internal checkAvailableUpdatesCompletedEventArgs(object[] r, System.Exception e, bool c, object s) : base(r, e, c, s) { }
		public string Result { get { return (string)Result0; } }
	}

	public class downloadPatientRequestedAccountInformationCompletedEventArgs : Services2CompletedEventArgs
	{
		internal downloadPatientRequestedAccountInformationCompletedEventArgs(object[] r, System.Exception e, bool c, object s) : base(r, e, c, s) { }
		public string Result { get { return (string)Result0; } }
	}

	public class downloadPaymentInformationCompletedEventArgs : Services2CompletedEventArgs
	{
		internal downloadPaymentInformationCompletedEventArgs(object[] r, System.Exception e, bool c, object s) : base(r, e, c, s) { }
		public string Result { get { return (string)Result0; } }
	}

	public class downloadQuestionnaireResponseSetsCompletedEventArgs : Services2CompletedEventArgs
	{
		internal downloadQuestionnaireResponseSetsCompletedEventArgs(object[] r, System.Exception e, bool c, object s) : base(r, e, c, s) { }
		public byte[] Result { get { return (byte[])Result0; } }
	}

	public class downloadUpdatedPatientInformationCompletedEventArgs : Services2CompletedEventArgs
	{
		internal downloadUpdatedPatientInformationCompletedEventArgs(object[] r, System.Exception e, bool c, object s) : base(r, e, c, s) { }
		public string Result { get { return (string)Result0; } }
	}

	public class getCommTypesEnabledStatusCompletedEventArgs : Services2CompletedEventArgs
	{
		internal getCommTypesEnabledStatusCompletedEventArgs(object[] r, System.Exception e, bool c, object s) : base(r, e, c, s) { }
		public string Result { get { return (string)Result0; } }
	}
}

namespace Rallato.BridaTo.BraroTix.IdentLiveServices
{
	using Rallato.BridaTo.BraroTix.IdentServices;

	[WebServiceBinding(Name = "services2ServiceSoapBinding", Namespace = Services2Proxy.Ns)]
	public class services2Service : Services2Proxy
	{
		public services2Service()
		{
			Url = global::Rallato.BridaTo.BraroTix.Properties.Settings.Default.ixrimex_IdentLiveServices_services2Service;
		}
	}
}
