/*
 * Client-side stubs for remote procedures on the server's "netfns" and "fcfns" interfaces. Each
 * Rem method takes the instance lock and sets a procedure number and interface name on the shared
 * FcSqlNetwork. It then marshals its arguments into a fresh request packet, makes an Rsvp round
 * trip and unmarshals the reply into the caller's in/out objects, normally ending with OutCA and
 * OutStatus. Packet construction failures become DSN_NO_MEM, marshalling failures DSN_MARSHAL_ERR
 * and reply parsing failures DSN_UNMARSHAL_ERR, each wrapped in FcSqlNetworkException. RemAttach
 * runs a two-round exchange in which, in the code shown, the password reaches the server only as a
 * SHA-512 digest mixed with bytes the server supplied.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;

namespace Veltalin.SqlClient.Common {
    using Veltalin.SqlClient;

    internal sealed class
    FcNetFnsCS
    {
	public FcNetFnsCS(FcSqlNetwork NetworkHandle)
	{
	    m_networkHandle = NetworkHandle;
	}

	/// <summary>
	/// Opens a session for InDBName as InUserid through procedure 1 of "netfns". The length of the
	/// first reply picks the path. A 68-byte challenge starting with 2 and carrying flag 8 leads to
	/// a hashed second round. A 20-byte reply or an unsupported challenge fills OutCA and OutStatus
	/// locally without reading them from the wire. A reply of any other length is parsed as CA and
	/// status and then overwritten with -17942. InPasswd must be non-null when the SHA-512 path
	/// runs, because its Length is read.
	/// </summary>
	public void
        RemAttach(String InDBName,
		  String InUserid,
		  String InPasswd,
		  String InDbOptions,
		  FcSqlCA OutCA,
                  FcStatus OutStatus)
	{
            // The lock is held across both rounds. The second Rsvp reuses procedure 1 on "netfns"
            // as set below, so no other call on this instance may change those settings in
            // between.
            lock (thisLock)
            {
	    FcSqlPacket sendPacket;
	    FcSqlPacket ret;
	    try {
		sendPacket = new FcSqlPacket();
		ret = new FcSqlPacket();
	    }
	    catch (IOException ioe) {
		throw new FcSqlNetworkException(FcError.DSN_NO_MEM, ioe);
	    }
	    int procedureNumber = 1;
	    String remoteInterface = "netfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);
	    try {
                sendPacket.WriteString(InDBName);
                sendPacket.WriteString(InUserid);
                // Options are extended before they are written last. For example, an empty
                // InDbOptions with process id 4120 is sent as ":LS=2:LS=1:PID=4120".
                InDbOptions = InDbOptions + ":LS=2:LS=1";
                // An empty string is written after the user id where a password could go. InPasswd
                // is only used later, inside the digest.
                sendPacket.WriteString("");
                InDbOptions = InDbOptions + ":PID=" + System.Diagnostics.Process.
                    GetCurrentProcess().Id;
                sendPacket.WriteString(InDbOptions);
            }
            catch (IOException ioe) {
                throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ioe);
            }

	    try {
                // First round. How this reply is parsed depends only on its length, checked below.
                m_networkHandle.Rsvp(sendPacket, ret);
            }
            catch (FcSqlNetworkException fnex) {
                throw fnex;
            }
	    FcStream inSt = ret.GetInputStream();
	    try {
                // stepCtx becomes 1 only when the hashed second round has run. err becomes 1 when
                // OutCA and OutStatus were filled locally. Together they decide what is read at
                // the end.
                int stepCtx = 0;
                int slpVer = 68;
                int err = 0;

                // The 68-byte reply is copied whole into serverInfo. Byte 0 must be 2, byte 1
                // holds flag bits, and bytes 4..35 and 36..67 are the two 32-byte blocks mixed
                // into the first and second digests.
                if (inSt.Length == slpVer)
                { // This is handshake part 1
                    byte[] serverInfo;

                    serverInfo = new byte[slpVer];
                    byte[] bh = null;

                    inSt.Read(serverInfo, 0, slpVer);
                    if (serverInfo[0] == 2)
                    {
                        // Flag 8 selects SHA-512. Flag 16 without 8 gives -18160, and neither flag
                        // gives -17959. For example, byte 1 = 24 has bit 8 set and takes the
                        // SHA-512 path.
                        if ((serverInfo[1] & 8) == 8)
                        {
                            SHA512 hasher = new SHA512Managed();

                            // First digest, part one: serverInfo[4..35]. TransformBlock copies its
                            // input to the same range of the same array, so serverInfo is left
                            // unchanged.
                            hasher.TransformBlock(serverInfo, 4, 32, serverInfo, 4);

                            // At most 63 characters of the password are hashed, as all of the
                            // UTF-8 bytes that encode them.
                            int t = InPasswd.Length;
                            // For example, a 63-character password is hashed whole, while a 64- or
                            // 100-character one contributes only its first 63 characters.
                            if(t >= 64)
                            {
                                t = 63;
                            }

                            byte[] pwBytes = System.Text.Encoding.UTF8.GetBytes(
                            InPasswd.Substring(0,t));
                            // Finishing with the password bytes makes bh the 64-byte SHA-512 of
                            // serverInfo[4..35] followed by the UTF-8 password.
                            hasher.TransformFinalBlock(pwBytes, 0, pwBytes.Length);
                            bh = hasher.Hash;
                        }
                        else if ((serverInfo[1] & 16) == 16)
                        {
                            OutCA.ErrorCode = -18160;
                            OutCA.ErrorMessage = "The server logon protocol requires MD5 hash support but this driver does not support MD5 hash.";
                            OutStatus.Value = -18160;
                            err = 1;
                        }
                        else
                        {
                            OutCA.ErrorCode = -17959;
                            OutCA.ErrorMessage = "This c-tree client uses a different secure logon version than your c-tree Server. Update your c-tree client.";
                            OutStatus.Value = -17959;
                            err = 1;
                        }
                        if (err == 0)
                        {
                            // Second digest: SHA-512 over the 64-byte first digest followed by
                            // serverInfo[36..67]. These 64 bytes are what the server receives, so
                            // both the password and the two server blocks affect the value.
                            SHA512 hasher = new SHA512Managed();

                            hasher.TransformBlock(bh, 0, 64, bh, 0);
                            hasher.TransformFinalBlock(serverInfo, 36, 32);
                            bh = hasher.Hash;
                        }
                        if (err == 0)
                        {
                            // The request packet is reused. Its stream is cut to zero length, so
                            // the second request holds only the digest, the integer 0x01000000 and
                            // the three bytes 13, 0, 0, in that order.
                            FcStream os = sendPacket.GetOutputStream();
			    os.SetLength(0);
                            os.Write(bh, 0, 64);
                            int cl = 0x01000000;
                            os.Write(cl);
                            char ic = (char) 13;
                            os.WriteByte((byte) (ic));
                            ic = (char) 0;
                            os.WriteByte((byte) (ic));
                            os.WriteByte((byte) (ic));
                            
                            // Second round. inSt is switched to this reply, so the CA and status
                            // read further down come from it and not from the challenge.
                            m_networkHandle.Rsvp(sendPacket, ret);
		            inSt = ret.GetInputStream();
                            stepCtx = 1;
                        }
                    }
                    else
                    {
                            // A 68-byte reply whose first byte is not 2 is rejected without a
                            // second round.
                            OutCA.ErrorCode = -17959;
                            OutCA.ErrorMessage = "This c-tree client uses a different secure logon version than your c-tree Server. Update your c-tree client.";
                            OutStatus.Value = -17959;
                            err = 1;
                    }
                }
                else if (inSt.Length == 20)
                {
                    // A 20-byte reply is always consumed and always yields -17959, whatever byte 0
                    // holds. err is set, so nothing more is read.
                    byte[] serverInfo;

                    serverInfo = new byte[inSt.Length];

                    inSt.Read(serverInfo, 0, (int)inSt.Length);
                    if (serverInfo[0] == 1)
                    {
                        OutCA.ErrorCode = -17959;
                        OutCA.ErrorMessage = "This c-tree client uses a different secure logon version than your c-tree Server. Update your c-tree client.";
                        OutStatus.Value = -17959;
                    }
                    else
                    {
                        OutCA.ErrorCode = -17959;
                        OutCA.ErrorMessage = "This c-tree client uses a different secure logon version than your c-tree Server. Update your c-tree client.";
                        OutStatus.Value = -17959;
                    }
                    err = 1;
	        }
                // The CA and status are read only when no local error was set. After a hashed
                // round they come from the second reply; otherwise they come from the first.
                if (err == 0)
                {
	            OutCA.Read(inSt);
	            OutStatus.Read(inSt);
                }
                // Getting here with stepCtx 0 and no error means the first reply was neither 68
                // nor 20 bytes long. The CA and status just read are then replaced with -17942.
                if (err == 0 && stepCtx == 0) 
                {   
                    OutCA.ErrorCode = -17942;
                    OutCA.ErrorMessage = "This c-tree client uses a secure logon that your c-tree Server does not support. Update your c-tree Server.";
                    OutStatus.Value = -17942;
                }
	    }
	    catch (IOException ie) {
		// The second Rsvp sits inside this try, but only IOException is caught, so an
		// FcSqlNetworkException from it propagates as is.
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
            }
            }
	}


        /// <summary>
        /// Monitor taken by each Rem method. It keeps setting the procedure number and interface
        /// name on the shared handle, the Rsvp that follows and the parsing of its reply together
        /// as one unit per call.
        /// </summary>
        private object thisLock = new System.Object();

	/// <summary>
	/// Procedure 3 of "netfns". The request is InStmtType, InOutTmHdl, InUUid, InCurName, InFlag,
	/// InStmt, InAttachId, InDA, then Snfst. The reply updates InOutTmHdl and Snfst in place before
	/// OutCA and OutStatus. InDA is only sent and never read back.
	/// </summary>
	public void
        RemSQLSelect(int InStmtType,
		     FcTmHdl InOutTmHdl,
		     FcUUid InUUid,
		     String InCurName,
		     int InFlag,
		     String InStmt,
		     int InAttachId,
		     FcSqlDA InDA,
		     FcSnFst Snfst,
		     FcSqlCA OutCA,
                     FcStatus OutStatus)
	{
            lock (thisLock)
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

	        int procedureNumber = 3;
	        String remoteInterface = "netfns";
	        m_networkHandle.SetProcedureNumber(procedureNumber);
	        m_networkHandle.SetInterfaceName(remoteInterface);

	        // os is sendPacket's output stream, so packet-level writes and the objects' own Write
	        // calls form one sequence. The order of these statements is the order of the request
	        // fields.
	        FcStream os = sendPacket.GetOutputStream();
	        try {
		    sendPacket.WriteInt(InStmtType);
		    InOutTmHdl.Write(os);
		    InUUid.Write(os);
		    sendPacket.WriteString(InCurName);
		    sendPacket.WriteInt(InFlag);
		    sendPacket.WriteString(InStmt);
		    sendPacket.WriteInt(InAttachId);
		    FcSqlDA.Write(os, InDA);
		    Snfst.Write(os);
	        }
	        catch (IOException ie) {
		    throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	        }

	        try {
		    m_networkHandle.Rsvp(sendPacket, returnPacket);
	        }
	        catch (FcSqlNetworkException fnex) {
		    throw fnex;
	        }

	        // Reply fields are read in a fixed order. Each in/out object is overwritten in place,
	        // so the caller sees the server's values in the same instances it passed.
	        FcStream inSt = returnPacket.GetInputStream();
	        try {
		    InOutTmHdl.Read(inSt);
		    Snfst.Read(inSt);
		    OutCA.Read(inSt);
                    OutStatus.Read(inSt);
	        }
	        catch (IOException ie) {
		    throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    // If any Read throws NullReferenceException, it is rewrapped with an "Error in network
		    // protocol" inner exception, so callers see only FcSqlNetworkException with
		    // DSN_UNMARSHAL_ERR.
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
	    }
	}

	/// <summary>
	/// Procedure 5 of "netfns". The request prefix is the same as RemSQLSelect's but has no
	/// descriptor area, and InSnFst is sent last. The reply refreshes InOutTmHdl and InSnFst, then
	/// fills OutCA and OutStatus.
	/// </summary>
	public void
        RemSQLFetch(int InStmtType,
		    FcTmHdl InOutTmHdl,
		    FcUUid InUUid,
		    String InCurName,
		    int InFlag,
		    String InStmt,
		    int InAttachId,
		    FcSnFst InSnFst,
		    FcSqlCA OutCA,
                    FcStatus OutStatus)
	{
            lock (thisLock)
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

	    int procedureNumber = 5;
	    String remoteInterface = "netfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();
	    try {
		sendPacket.WriteInt(InStmtType);
		InOutTmHdl.Write(os);
		InUUid.Write(os);
		sendPacket.WriteString(InCurName);
		sendPacket.WriteInt(InFlag);
		sendPacket.WriteString(InStmt);
		sendPacket.WriteInt(InAttachId);
		InSnFst.Write(os);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		InOutTmHdl.Read(inSt);
		InSnFst.Read(inSt);
		OutCA.Read(inSt);
                OutStatus.Read(inSt);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
	    }
	}

	/// <summary>
	/// Procedure 6 of "netfns". It sends the same prefix through InAttachId, then InOutSnDesc. The
	/// reply overwrites InOutSnDesc after InOutTmHdl and before OutCA and OutStatus.
	/// </summary>
	public void
        RemSQLDescribe(int InStmtType,
		       FcTmHdl InOutTmHdl,
		       FcUUid InUUid,
		       String InCurName,
		       int InFlag,
		       String InStmt,
		       int InAttachId,
		       FcSnDesc InOutSnDesc,
		       FcSqlCA OutCA,
                       FcStatus OutStatus)
	{
            lock (thisLock)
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

	    int procedureNumber = 6;
	    String remoteInterface = "netfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();
	    try {
		sendPacket.WriteInt(InStmtType);
		InOutTmHdl.Write(os);
		InUUid.Write(os);
		sendPacket.WriteString(InCurName);
		sendPacket.WriteInt(InFlag);
		sendPacket.WriteString(InStmt);
		sendPacket.WriteInt(InAttachId);
		InOutSnDesc.Write(os);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		InOutTmHdl.Read(inSt);
		InOutSnDesc.Read(inSt);
		OutCA.Read(inSt);
                OutStatus.Read(inSt);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
	    }
	}

	/// <summary>
	/// Procedure 7 of "netfns". Unlike RemSQLDescribe it sends no cursor name and no attach id: the
	/// request is InStmtType, InOutTmHdl, InUUid, InFlag, InStmt and InOutSnDesc.
	/// </summary>
	public void
        RemSQLDescribeParam(int InStmtType,
			    FcTmHdl InOutTmHdl,
			    FcUUid InUUid,
			    int InFlag,
			    String InStmt,
			    FcSnDesc InOutSnDesc,
			    FcSqlCA OutCA,
                            FcStatus OutStatus)
	{
            lock (thisLock)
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

	    int procedureNumber = 7;
	    String remoteInterface = "netfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();
	    try {
		sendPacket.WriteInt(InStmtType);
		InOutTmHdl.Write(os);
		InUUid.Write(os);
		sendPacket.WriteInt(InFlag);
		sendPacket.WriteString(InStmt);
		InOutSnDesc.Write(os);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		InOutTmHdl.Read(inSt);
		InOutSnDesc.Read(inSt);
		OutCA.Read(inSt);
                OutStatus.Read(inSt);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
	}
        }

	/// <summary>
	/// Procedure 8 of "netfns", with the smallest request: only InStmtType and InOutTmHdl. The
	/// reply returns InOutTmHdl, OutCA and OutStatus.
	/// </summary>
	public void
        RemTmExec(int InStmtType,
		  FcTmHdl InOutTmHdl,
		  FcSqlCA OutCA,
                  FcStatus OutStatus)
	{
            lock (thisLock)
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

	    int procedureNumber = 8;
	    String remoteInterface = "netfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();
	    try {
		sendPacket.WriteInt(InStmtType);
		InOutTmHdl.Write(os);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		InOutTmHdl.Read(inSt);
		OutCA.Read(inSt);
                OutStatus.Read(inSt);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
        }
	}

	/// <summary>
	/// Procedure 10 of "netfns". It sends the full prefix and InOutSqlDA. The reply rewrites
	/// InOutSqlDA in place, so afterward the caller's descriptor holds what the server returned.
	/// </summary>
	public void
        RemSQLExec(int InStmtType,
		   FcTmHdl InOutTmHdl,
		   FcUUid InUUid,
		   String InCurName,
		   int InFlag,
		   String InStmt,
		   int InAttachId,
		   FcSnIoSqlda InOutSqlDA,
		   FcSqlCA OutCA,
                   FcStatus OutStatus)
	{
            lock (thisLock)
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

	    int procedureNumber = 10;
	    String remoteInterface = "netfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();
	    try {
		sendPacket.WriteInt(InStmtType);
		InOutTmHdl.Write(os);
		InUUid.Write(os);
		sendPacket.WriteString(InCurName);
		sendPacket.WriteInt(InFlag);
		sendPacket.WriteString(InStmt);
		sendPacket.WriteInt(InAttachId);
		InOutSqlDA.Write(os);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		InOutTmHdl.Read(inSt);
		InOutSqlDA.Read(inSt);
		OutCA.Read(inSt);
                OutStatus.Read(inSt);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
	    }
	}

	/// <summary>
	/// Procedure 4 of "netfns". The request prefix stops at InStmt (no attach id) and is followed
	/// by InOutSnGetData, which the reply refreshes after InOutTmHdl.
	/// </summary>
	public void
        RemSQLGetData(int InStmtType,
		      FcTmHdl InOutTmHdl,
		      FcUUid InUUid,
		      String InCurName,
		      int InFlag,
		      String InStmt,
		      FcSnGetData InOutSnGetData,
		      FcSqlCA OutCA,
                      FcStatus OutStatus)
	{
            lock (thisLock)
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

	    int procedureNumber = 4;
	    String remoteInterface = "netfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();
	    try {
		sendPacket.WriteInt(InStmtType);
		InOutTmHdl.Write(os);
		InUUid.Write(os);
		sendPacket.WriteString(InCurName);
		sendPacket.WriteInt(InFlag);
		sendPacket.WriteString(InStmt);
		InOutSnGetData.Write(os);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		InOutTmHdl.Read(inSt);
		InOutSnGetData.Read(inSt);
		OutCA.Read(inSt);
                OutStatus.Read(inSt);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
	    }
	}

	/// <summary>
	/// Procedure 11 of "netfns", with the same shape as RemSQLGetData but InOutSnPutData in its
	/// place.
	/// </summary>
	public void
        RemSQLPutData(int InStmtType,
		      FcTmHdl InOutTmHdl,
		      FcUUid InUUid,
		      String InCurName,
		      int InFlag,
		      String InStmt,
		      FcSnPutData InOutSnPutData,
		      FcSqlCA OutCA,
                      FcStatus OutStatus)
	{
            lock (thisLock)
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

	    int procedureNumber = 11;
	    String remoteInterface = "netfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();
	    try {
		sendPacket.WriteInt(InStmtType);
		InOutTmHdl.Write(os);
		InUUid.Write(os);
		sendPacket.WriteString(InCurName);
		sendPacket.WriteInt(InFlag);
		sendPacket.WriteString(InStmt);
		InOutSnPutData.Write(os);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		InOutTmHdl.Read(inSt);
		InOutSnPutData.Read(inSt);
		OutCA.Read(inSt);
                OutStatus.Read(inSt);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
	    }
	}

	/// <summary>
	/// Procedure 1 of the "fcfns" interface. It is addressed apart from RemAttach's procedure 1
	/// only by the interface name. Nothing is written to the request, and the reply holds just the
	/// status.
	/// </summary>
	public void
        RemClosePooled(FcStatus OutStatus)
	{
            lock (thisLock)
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
	    String remoteInterface = "fcfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		OutStatus.Read(inSt);	
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
	    }
	}

	/// <summary>
	/// Procedure 2 of "fcfns". It sends InOutTmHdl, two zero values and PInfo. PInfo is passed by
	/// ref so that the caller's variable receives whatever Read fills in.
	/// </summary>
	public void RemStpDump(FcTmHdl InOutTmHdl,
			       ref FcSQLProcInfo PInfo,
			       FcStatus OutStatus)
	{
            lock (thisLock)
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

	    int procedureNumber = 2;
	    String remoteInterface = "fcfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();
	    try {
		InOutTmHdl.Write(os);
		os.Write(0);
		os.Write(0);
		PInfo.Write(os);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		InOutTmHdl.Read(inSt);
		OutStatus.Read(inSt);
		// An extra integer follows the status. PInfo is read only when both the status and this
		// integer are 0; for example, status 0 with integer 1 leaves PInfo as it was sent.
		int i = inSt.ReadInt32();
		if (OutStatus.Value == 0 && i == 0) {
		    PInfo.Read(inSt);
		}
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
		}
		catch (NullReferenceException nie)
		    {
		    Exception eie = new Exception("Error in network protocol");
		    throw new FcSqlNetworkException (FcError.DSN_UNMARSHAL_ERR, eie);
		    }
	    }
	}

	/// <summary>
	/// Procedure 3 of "fcfns". The request layout matches RemStpDump's, but the reply holds only
	/// InOutTmHdl and the status, and PInfo is not read back.
	/// </summary>
	public void RemStpDeploy(FcTmHdl InOutTmHdl,
				  FcSQLProcInfo PInfo,
				  FcStatus OutStatus)
	{
            lock (thisLock)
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

	    int procedureNumber = 3;
	    String remoteInterface = "fcfns";
	    m_networkHandle.SetProcedureNumber(procedureNumber);
	    m_networkHandle.SetInterfaceName(remoteInterface);

	    FcStream os = sendPacket.GetOutputStream();
	    try {
		InOutTmHdl.Write(os);
		os.Write(0);
		os.Write(0);
		PInfo.Write(os);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_MARSHAL_ERR, ie);
	    }

	    try {
		m_networkHandle.Rsvp(sendPacket, returnPacket);
	    }
	    catch (FcSqlNetworkException fnex) {
		throw fnex;
	    }

	    FcStream inSt = returnPacket.GetInputStream();
	    try {
		InOutTmHdl.Read(inSt);
		OutStatus.Read(inSt);
	    }
	    catch (IOException ie) {
		throw new FcSqlNetworkException(FcError.DSN_UNMARSHAL_ERR, ie);
	    }
        }
	}

	/// <summary>
	/// The network handle shared by all calls on this instance. Its procedure number and interface
	/// name are state that is set just before each Rsvp.
	/// </summary>
	private FcSqlNetwork m_networkHandle;
    }
}
