/*
 * Starts the executable named by the first argument, resolved against the launcher's own
 * directory, passes the remaining arguments joined by spaces, and waits for it to exit.
 */
using System.Linq;
using System.Reflection;
using System.IO;
using System.Diagnostics;


namespace UpdaterProcessLauncher
{
    class Program
    {
        static void Main(string[] args)
        {
            if(args.Length == 0)
            {
                return;
            }

            // An absolute first argument replaces the directory, because Path.Combine returns a
            // rooted second part unchanged.
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), args.First());
            string arguments = string.Join(" ", args.Skip(1));

            // If the file is missing, the launcher exits without starting anything.
            if (File.Exists(path))
            {
                //Launch the process
                Process process = Process.Start(path, arguments);

                if(!process.HasExited)
                {
                    process.WaitForExit();
                }
            }
        }
    }
}
