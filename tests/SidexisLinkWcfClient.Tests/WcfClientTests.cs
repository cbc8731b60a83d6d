using System.Diagnostics;
using System.IO;
using SidexisTests;
using Xunit;

public class WcfClientTests
{
    public interface IMedia { void List(); }
    public interface IImages { void Count(); }
    public interface IService : IMedia, IImages { }

    private static string Run(string url, string mediaList)
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, mediaList);
        var tool = Path.Combine(Path.GetDirectoryName(typeof(WcfClientTests).Assembly.Location), "SidexisLink", "Tools", "SidexisLinkWcfClient.exe");
        using (var process = Process.Start(new ProcessStartInfo("mono", $"\"{tool}\" {url} \"{file}\"") { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            File.Delete(file);
            return output;
        }
    }

    [Fact]
    public void SetsImageNumbersFromTheMediaService()
    {
        using (var sidexis = new StandIn(42961))
        {
            var output = Run(sidexis.MediaServiceUrl, $"{{\"OverallCount\":2,\"MediaInfos\":[{{\"Id\":\"{StandIn.Media2}_88\"}},{{\"Id\":\"aaaaaaaa-0000-0000-0000-000000000009_1\"}}]}}");
            Assert.Contains("\"ImageNumber\":4712", output);
            Assert.Contains("\"ImageNumber\":0", output);
            Assert.Equal("", Run(sidexis.MediaServiceUrl, "{\"MediaInfos\":[{\"Id\":\"not-a-guid_1\"}]}"));
        }
    }

    [Fact]
    public void FindsTheMethodsOfEveryInheritedInterface()
    {
        var resolver = new LockingClient.WcfHelper.MethodResolver();
        Assert.NotNull(resolver.FindMethod(typeof(IService), "List"));
        Assert.NotNull(resolver.FindMethod(typeof(IService), "Count"));
    }
}
