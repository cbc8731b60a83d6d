using System.Diagnostics;
using System.IO;
using Xunit;

// SidexisLink.exe starts its own server instance (itself with /proxycall) and relays a command file to
// it over the pipe. Mono's named mutex is per process, so later calls may start more servers: all end here.
public class ProxyTests
{
    internal static void EndServers()
    {
        foreach (var proc in Directory.GetDirectories("/proc"))
        {
            int id;
            string commandLine = "";
            try { commandLine = File.ReadAllText(Path.Combine(proc, "cmdline")); } catch (IOException) { } catch (System.UnauthorizedAccessException) { }
            if (commandLine.Contains("SidexisLink.exe\0/proxycall") && int.TryParse(Path.GetFileName(proc), out id))
                try { Process.GetProcessById(id).Kill(); } catch (System.ArgumentException) { }
        }
    }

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
        try
        {
            Assert.Contains("\"Code\":400,\"Message\":\"JSON command file missing.\"", Call("\"" + command + ".missing\""));
            // The server has no Sidexis options manager under Mono: it answers 412 and ends itself.
            Assert.Contains("\"Code\":412", Call("\"" + command + "\""));
            Assert.Contains("\"Code\":400", Call(""));
        }
        finally
        {
            EndServers();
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
