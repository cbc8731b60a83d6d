using System;
using System.ServiceModel;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// A client of one applet that the communication server (139) hosts on the server machine:
    /// net.tcp://&lt;server&gt;:&lt;port&gt;/&lt;endpoint&gt;, with the binding the server's hosts use.
    /// CreateProxy opens the channel; Proxy stays null when the server cannot be reached.
    /// </summary>
    public class RallatoTCPProxy<T> where T : class
    {
        protected readonly string server;
        protected readonly int port;
        protected readonly string endpointName;
        private ChannelFactory<T> factory;

        public RallatoTCPProxy(string server, int port, string endpointName)
        {
            this.server = server;
            this.port = port;
            this.endpointName = endpointName;
        }

        public T Proxy { get; private set; }

        public bool ProxyIsValid
        {
            get { return Proxy != null && ((ICommunicationObject)Proxy).State == CommunicationState.Opened; }
        }

        internal static NetTcpBinding CreateBinding()
        {
            var binding = new NetTcpBinding { MaxReceivedMessageSize = 500000, MaxBufferSize = 500000, MaxBufferPoolSize = 500000 };
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
            binding.Security.Mode = SecurityMode.None;
            return binding;
        }

        protected EndpointAddress Address
        {
            get { return new EndpointAddress("net.tcp://" + server + ":" + port + "/" + endpointName); }
        }

        protected virtual ChannelFactory<T> CreateFactory()
        {
            return new ChannelFactory<T>(CreateBinding(), Address);
        }

        public void CreateProxy()
        {
            CloseProxy();
            try
            {
                factory = CreateFactory();
                T channel = factory.CreateChannel();
                ((ICommunicationObject)channel).Open();
                Proxy = channel;
            }
            catch (Exception ex)
            {
                Console.WriteLine("could not connect to " + Address.Uri + " : " + ex.Message);
                Abort();
            }
        }

        public void CloseProxy()
        {
            try
            {
                if (Proxy != null)
                    ((ICommunicationObject)Proxy).Close();
                if (factory != null)
                    factory.Close();
            }
            catch (Exception)
            {
                Abort();
            }
            Proxy = null;
            factory = null;
        }

        private void Abort()
        {
            if (Proxy != null)
                ((ICommunicationObject)Proxy).Abort();
            if (factory != null)
                factory.Abort();
            Proxy = null;
            factory = null;
        }
    }

    /// <summary>
    /// The same for a duplex applet: the callback object receives the server's events.
    /// </summary>
    public class RallatoTCPDuplexProxy<T> : RallatoTCPProxy<T> where T : class
    {
        private readonly object callback;

        public RallatoTCPDuplexProxy(string server, int port, string endpointName, object callback)
            : base(server, port, endpointName)
        {
            this.callback = callback;
        }

        protected override ChannelFactory<T> CreateFactory()
        {
            return new DuplexChannelFactory<T>(new InstanceContext(callback), CreateBinding(), Address);
        }
    }
}
