using System;
using System.IO;
using System.Linq;
using log4net.Appender;
using log4net.Core;
using Pelnero.Main.Logging;
using Rallato.Shared.Nondb;
using Xunit;

namespace Pelnero.Main.Logging.Tests
{
    public class LogFactoryTests
    {
        [Fact]
        public void LoggersWriteThroughLog4NetWithTraceAtDebugLevel()
        {
            var memory = new MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(memory);
            var factory = new LogFactory();

            factory.MakeLogger<LogFactoryTests>().Trace("traced");
            factory.MakeLogger("Pelnero.Named").ErrorFormat("failed {0}", 42);

            LoggingEvent[] events = memory.GetEvents();
            Assert.Equal(typeof(LogFactoryTests).FullName, events[0].LoggerName);
            Assert.Equal(Level.Debug, events[0].Level);
            Assert.Equal("Pelnero.Named", events[1].LoggerName);
            Assert.Equal("failed 42", events[1].RenderedMessage);
        }

        [Fact]
        public void ConfigureLoggingSetsLogFolderUnderExportsAndMachineName()
        {
            new LogFactory().MakeLogManager().ConfigureLogging();

            Assert.Equal(Path.Combine(RegFuncs.GetExportsPath(), "Logs") + Path.DirectorySeparatorChar,
                log4net.GlobalContext.Properties["LogLocation"]);
            Assert.Equal(Environment.MachineName, log4net.GlobalContext.Properties["MachineName"]);
        }
    }
}
