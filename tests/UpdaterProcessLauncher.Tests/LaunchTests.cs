using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace UpdaterProcessLauncher.Tests
{
    public class LaunchTests
    {
        private static void RunLauncher(params string[] args)
        {
            Type program = Assembly.Load("UpdaterProcessLauncher").GetType("UpdaterProcessLauncher.Program");
            program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
        }

        [Fact]
        public void StartsTheNamedProgramFromItsOwnFolderAndWaits()
        {
            string folder = Path.GetDirectoryName(Assembly.Load("UpdaterProcessLauncher").Location);
            string script = Path.Combine(folder, "upl_test_child.sh");
            string output = Path.GetTempFileName();
            File.WriteAllText(script, "#!/bin/sh\nsleep 1\necho \"$@\" > " + output + "\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            try
            {
                RunLauncher("upl_test_child.sh", "/silent", "x");
                Assert.Equal("/silent x", File.ReadAllText(output).Trim());

                RunLauncher("no_such_program.exe", "x"); // a missing program is skipped quietly
            }
            finally
            {
                File.Delete(script);
                File.Delete(output);
            }
        }
    }
}
