using System;
using System.IO;
using BRIVINO.ePrescribe.Common;
using Xunit;

namespace BRIVINO.ePrescribe.Common.Tests
{
    public class TraceLogTests
    {
        [Fact]
        public void MessagesAtOrBelowTheConfiguredLevelAreAppendedToTheLog()
        {
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRIVINO.ePrescribe.log");
            string mark = Guid.NewGuid().ToString("N");

            TraceLog.LogWarning("warn " + mark);
            TraceLog.LogInformation("info " + mark);
            TraceLog.LogError(null);

            string text = File.ReadAllText(log);
            Assert.Contains("Warning: warn " + mark, text);
            Assert.DoesNotContain("info " + mark, text);
        }
    }
}
