namespace Veltalin.SqlClient.Common {
    /// <summary>
    /// One transport to the server. Receive must return exactly the number of bytes asked for.
    /// </summary>
    internal abstract class
    FcSqlTransport
    {
	// Get an byte array response from the server.
	// Must get a number of bytes.
	public abstract byte[] Receive(int MessageLength);

	// Send a packet to the server.
	public abstract void Send(byte[] SQLPacket);

	public abstract bool isSHM();
	public abstract bool SetSslStream(System.Net.Security.SslStream sslStream);

	public abstract void Read(FcStream inSt);

	public abstract void Close();

	public abstract FcStream GetInputStream();
    }
}
