/*
 * Runs the server-location exchange on the "NetInit"/"netinit" interface. FindSvr sends only the
 * database name in one round trip. FindSvr1 can first send a placeholder request, call the
 * handle's SslHandshake, and then repeat the request with the real database and user names.
 * Neither method reads anything from the reply, and failures surface as FcSqlNetworkException.
 */
using System;
using System.Net.Sockets;
using System.IO;

namespace Veltalin.SqlClient.Common {
    using Veltalin.SqlClient;

    internal sealed class
    FcNetInitCS
    {
	public
	FcNetInitCS(FcSqlNetwork NetworkHandle)
	{
	    m_networkHandle = NetworkHandle;
	}

	public void
        FindSvr(String InDBName)
	{
	    FcSqlPacket sendPacket;
	    FcSqlPacket returnPacket;
	    try {
		sendPacket = new FcSqlPacket();
		returnPacket = new FcSqlPacket();
	    }
	    catch (IOException ioe) {
		throw new FcSqlNetworkException(FcError.DSN_NO_MEM, ioe);
	    }

	    int procedureNumber = 1;
	    String remoteInterface = "NetInit";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    try {
		sendPacket.WriteString(InDBName);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		// The reply packet is never inspected; only a failed Rsvp is reported.
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }
	    return;
	}

        /// <summary>
        /// Both passes use procedure 2 of "netinit". With SslLevel 0 the loop runs once and sends
        /// InDBName and InUserName. Otherwise the first pass sends an empty string and "\x01", then
        /// SslHandshake runs with SslTargetHost and SslLevel. SslLevel is then cleared, so the
        /// second pass sends the real names and breaks out.
        /// </summary>
        public void
        FindSvr1(String InDBName, String InUserName, String SslTargetHost, int SslLevel)
        {
            FcSqlPacket sendPacket;
            FcSqlPacket returnPacket;
            try
            {
                sendPacket = new FcSqlPacket();
                returnPacket = new FcSqlPacket();
            }
            catch (IOException ioe)
            {
                throw new FcSqlNetworkException(FcError.DSN_NO_MEM, ioe);
            }

            while (true)
            {

                int procedureNumber = 2;
                String remoteInterface = "netinit";
                m_networkHandle.SetProcedureNumber(procedureNumber);
                m_networkHandle.SetInterfaceName(remoteInterface);

                try
                {
                    if (SslLevel != 0)
                    {
                        sendPacket.WriteString("");
                        sendPacket.WriteString("\x01");
                    }
                    else
                    {
                        sendPacket.WriteString(InDBName);
                        sendPacket.WriteString(InUserName);
                    }
                }
                catch (IOException ie)
                {
                    throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
                }

                try
                {
                    m_networkHandle.Rsvp(sendPacket, returnPacket);
                }
                catch (FcSqlNetworkException fnex)
                {
                    throw fnex;
                }

                if (SslLevel == 0) break;

                try
                {
                    m_networkHandle.SslHandshake(SslTargetHost, SslLevel);
                }
                catch (FcSqlNetworkException fnex)
                {
                    throw fnex;
                }
                SslLevel = 0;
                // A fresh send packet replaces the one that already holds the first pass's two
                // strings; returnPacket is reused.
                sendPacket = new FcSqlPacket();
            }
	    return;
	}

	private FcSqlNetwork m_networkHandle;
    }
}
