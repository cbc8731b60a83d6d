using Pelnero.Main.Logging;

namespace Pelnero.Common.Main
{
    // The logging part of IocContainer (moved here from IocContainer.cs, which is kept out of the build until its
    // gaps are filled): the Report Manager (174) starts logging alone.
    public static partial class IocContainer
    {
        private static bool initializedLogging;

        /// <summary>
        /// Public so logging can be started without the rest of Initialize; its own flag keeps it
        /// from configuring twice.
        /// </summary>
        public static void InitializeLogging()
        {
            if (!initializedLogging)
            {
                // The factory must be assigned before ConfigureLogging, which uses it.
                global::Brivino.Logging.Logging.Factory = new LogFactory();
                global::Brivino.Logging.Logging.ConfigureLogging();
                initializedLogging = true;
            }
        }
    }
}
