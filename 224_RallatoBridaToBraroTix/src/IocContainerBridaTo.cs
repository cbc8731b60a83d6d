namespace Pelnero.Common.Main
{
	/// <summary>
	/// BridaTo's container set-up, which WebSyncReminderExe (229) and the interop layer (278) run before
	/// BridaTo's windows open. BridaTo's own classes resolve nothing through a container; the factories that
	/// the suite's composition root (077) binds for WebSync's online payment posting are assigned there, and
	/// that part is not in this build. Initialize runs once per process.
	/// </summary>
	public static class IocContainerBridaTo
	{
		private static bool initialized;

		public static bool IsInitialized
		{
			get { return initialized; }
		}

		public static void Initialize()
		{
			initialized = true;
		}
	}
}
