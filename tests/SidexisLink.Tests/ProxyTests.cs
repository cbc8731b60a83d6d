using System.Diagnostics;
using System.IO;
using Xunit;

// SidexisLink.exe relays a command file over the pipe to its server instance (started here with
// /proxycall, as Mono can't restart the exe by its own module name).
public class ProxyTests
{
    private static readonly string Exe = Path.Combine(Path.GetDirectoryName(typeof(ProxyTests).Assembly.Location), "SidexisLink", "SidexisLink.exe");

    private static Process Start(string argument) =>
        Process.Start(new ProcessStartInfo("mono", $"\"{Exe}\" {argument}") { UseShellExecute = false, RedirectStandardOutput = true });

    private static string Call(string argument)
    {
        using (var proxy = Start(argument))
        {
            var output = proxy.StandardOutput.ReadToEnd();
            proxy.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void RelaysCommandFilesToTheServer()
    {
        var command = Path.GetTempFileName();
        File.WriteAllText(command, "{\"CmdClass\":\"GetVersion\",\"AuthToken\":\"a|b|c\"}");
        var created = new[] { Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Sirona"), Path.Combine(Path.GetTempPath(), "SidexisLink") };
        var existed = System.Array.ConvertAll(created, Directory.Exists);
        var server = Start("/proxycall");
        try
        {
            Assert.Contains("\"Code\":400,\"Message\":\"JSON command file missing.\"", Call("\"" + command + ".missing\""));
            // The server has no Sidexis options manager under Mono: it answers 412 and ends itself.
            Assert.Contains("\"Code\":412", Call("\"" + command + "\""));
            Assert.True(server.WaitForExit(20000));
            Assert.Contains("\"Code\":400", Call(""));
        }
        finally
        {
            if (!server.HasExited) server.Kill();
            File.Delete(command);
            for (int i = 0; i < created.Length; i++)
                if (!existed[i] && Directory.Exists(created[i])) Directory.Delete(created[i], true);
        }
    }

    [Fact]
    public void RunsTheConfiguredPassThroughApplication()
    {
        void SetPassThrough(string path)
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Evvovik\SidexisLink"))
            {
                key.SetValue("PassThrough", path);
                key.Flush();
            }
        }
        var command = Path.GetTempFileName();
        File.WriteAllText(command, "{\"CmdClass\":\"GetVersion\"}");
        try
        {
            SetPassThrough("/bin/cat");
            Assert.Contains("{\"CmdClass\":\"GetVersion\"}", Call("\"" + command + "\""));
            SetPassThrough("/nonexistent/tool");
            Assert.Contains("passthrough error", Call("\"" + command + "\""));
        }
        finally
        {
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Evvovik", false);
            File.Delete(command);
        }
    }
}
