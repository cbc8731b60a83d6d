/*
 * Command-line entry point that either re-encodes one image file in place as JPEG or, with
 * "/tiff", splits a TIFF's pages into a folder. In the single-file case the original is first
 * moved to a temp path, so the exporter reads the temp copy and writes to the original name; on
 * failure or exception the temp copy is moved back. The result is reported through the exit code:
 * 1 for success, -1 for failure, and 0 when the arguments match neither form or the file does not
 * exist.
 */
using System;
using System.IO;
using Rallato.Imaging;


namespace Document.LIR
{
    class Program
    {
        static void Main(string[] args)
        {
            
            Environment.ExitCode = 0;
            try
            {
                if (args != null
                    && args.Length == 1)
                {
                    string fileName = args[0];

                    if (File.Exists(fileName))
                    {
                        string tempFileName = Path.GetTempFileName();
                        // GetTempFileName creates an empty file, which is deleted here because
                        // File.Move fails when the destination already exists.
                        File.Delete(tempFileName);
                        File.Move(fileName, tempFileName);
                        bool resaved;
                        try
                        {
                            resaved = ImageExporter.ResaveAsJPeg(tempFileName, fileName, 80L, 5000);
                        }
                        catch
                        {
                            // The exporter may have left a partial output at the original name, so
                            // it is removed before the move back.
                            if (File.Exists(fileName))
                                File.Delete(fileName);
                            File.Move(tempFileName, fileName);
                            throw;
                        }
                        if (resaved)
                        {
                            File.Delete(tempFileName);
                            // Success is signalled by exit code 1 rather than 0.
                            Environment.Exit(1);
                        }
                        else
                        {
                            Console.WriteLine("Unable to create resized file, original file will be readded to the zed file.");

                            if (File.Exists(fileName))
                                File.Delete(fileName);
                            File.Move(tempFileName, fileName);

                            // Waits for a key only when an interactive console is attached.
                            if (Environment.UserInteractive && !Console.IsInputRedirected)
                            {
                                Console.WriteLine("Press a key to exit.");
                                Console.ReadKey();
                            }
                            Environment.Exit(-1);
                        }
                    }

                }
                else if (args != null
                     && args.Length == 3
                     && args[0].ToLower().CompareTo("/tiff") == 0)
                {
                    string fileName = args[1];
                    string folderName = args[2];

                   // True maps to exit code 1 and false to -1, matching the single-file case.
                   Environment.ExitCode = ImageImporter.UnpackTiffPagesToFolder(fileName, folderName, 80, 5000) ? 1 : -1;
                }
              
            }
            catch (Exception e)
            {
                // This also catches the exception rethrown after the original file was restored.
                Console.WriteLine("Exception thrown creating smaller file. : " + e.Message);
                Environment.Exit(-1);
            }
        }
    }
  
}
