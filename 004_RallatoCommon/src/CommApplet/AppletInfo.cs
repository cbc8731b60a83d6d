/*
 * Carries an endpoint address, a service type, an interface type and a port as one public-field
 * record. The constructor only copies its four arguments.
 */
using System;
using System.ServiceModel;

namespace Rallato.Common.CommApplet
{
    public class AppletInfo
    {
        public string EndPointAddress;
        public Type ServiceType;
        public Type ServiceInterface;
        public int Port;

        public AppletInfo(string Addr, Type appletType, Type appletInterface, int port)
        {
            EndPointAddress = Addr;
            ServiceType = appletType;
            ServiceInterface = appletInterface;
            Port = port;
        }
    }
   

}
