namespace Rallato.Common.WinInvoke
{
	public static partial class RegisteredMessageConstants
	{
		/// <summary>Broadcast after print requests were queued for the batch processor (100's Print Appointment Book View).</summary>
		public const string BATCH_PROCESSOR = "RALLATO_BATCHPROCESSOR";

		/// <summary>The batch processor's registered message number; 0 when it can't be registered.</summary>
		public static uint GetBatchProcessorMessage()
		{
			try
			{
				return Win32.RegisterWindowMessage(BATCH_PROCESSOR);
			}
			catch (System.Exception)
			{
				return 0;
			}
		}
	}

	public static partial class Win32
	{
		/// <summary>Posts a message to every top-level window.</summary>
		public static readonly System.IntPtr HWND_BROADCAST = new System.IntPtr(0xFFFF);
	}
}
