using System;
using Brivino.Logging;
using Xunit;

namespace Brivino.Logging.Tests
{
    public class LoggingTests
    {
        private class CountingFactory : ILogFactory, ILogManager
        {
            public int Made, Configured;
            public ILog MakeLogger<T>() { Made++; return new DiagnosticsDebugLog("counted"); }
            public ILog MakeLogger(Type type) { Made++; return new DiagnosticsDebugLog(type); }
            public ILog MakeLogger(string name) { Made++; return new DiagnosticsDebugLog(name); }
            public ILogManager MakeLogManager() => this;
            public void ConfigureLogging() => Configured++;
        }

        [Fact]
        public void WithoutFactoryLoggersFallBackAndDiscardButStillFormat()
        {
            Logging.Factory = null;
            ILog log = Logging.MakeLogger<LoggingTests>();
            Assert.IsType<DiagnosticsDebugLog>(log);
            log.Error("dropped", new Exception("x"));
            Assert.Throws<FormatException>(() => log.ErrorFormat("{0} {1}", "one"));
            Logging.ConfigureLogging();
        }

        [Fact]
        public void FactoryMakesEveryLoggerAndConfiguresLogging()
        {
            var factory = new CountingFactory();
            Logging.Factory = factory;
            try
            {
                Logging.MakeLogger<LoggingTests>();
                Logging.MakeLogger(typeof(string));
                Logging.MakeLogger("Brivino.Named");
                Logging.ConfigureLogging();
                Assert.Equal(3, factory.Made);
                Assert.Equal(1, factory.Configured);
            }
            finally
            {
                Logging.Factory = null;
            }
        }
    }
}
