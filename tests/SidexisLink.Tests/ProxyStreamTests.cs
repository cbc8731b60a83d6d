using System.Diagnostics;
using System.IO;
using Xunit;

public class ProxyStreamTests
{
    [Fact]
    public void CallerReadingTheProxysErrorIsNotHeldOpenByTheServer()
    {
        string exe = Path.Combine(Path.GetDirectoryName(typeof(ProxyStreamTests).Assembly.Location), "SidexisLink", "SidexisLink.exe");
        string command = Path.GetTempFileName();
        File.WriteAllText(command, "not json"); // answered 400 while the server stays up for its idle time
        try
        {
            using (var proxy = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" \"{command}\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                var error = proxy.StandardError.ReadToEndAsync();
                Assert.Contains("\"Code\":400", proxy.StandardOutput.ReadToEnd());
                Assert.True(error.Wait(30000), "the proxy's standard error stayed open after its answer");
            }
        }
        finally
        {
            ProxyTests.EndServers();
            File.Delete(command);
        }
    }
}
