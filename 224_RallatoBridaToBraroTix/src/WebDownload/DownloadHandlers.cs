namespace Rallato.BridaTo.BraroTix.WebDownload
{
	/// <summary>Bytes received so far of the whole download (the total is -1 while unknown).</summary>
	public delegate void DownloadProgressHandler(int a_bytesSoFar, int a_totalBytes);

	/// <summary>The downloaded bytes (null on failure) and the version they are.</summary>
	public delegate void DownloadCompleteHandler(byte[] a_dataDownloaded, string a_version);
}
