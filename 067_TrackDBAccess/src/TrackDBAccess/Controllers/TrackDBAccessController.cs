/*
 * Runs one parse-and-report pass over a log file, then always tries to delete the file. Errors
 * from parsing and from deletion are each printed to the console, so Execute does not throw for
 * them.
 */
using Brivino.Core;
using System;
using TrackDBAccess.Controllers.Factory;
using TrackDBAccess.UseCase;

namespace TrackDBAccess.Controllers
{
    public class TrackDbAccessController
    {
        public TrackDBAccessParseUseCase trackDBAccessParseUseCase { get; set; }

        public TrackDbAccessController(TrackDBAccessParseUseCase useCase)
        {
            this.trackDBAccessParseUseCase = useCase;
        }

        public void Execute(string filename)
        {
            try
            {
                trackDBAccessParseUseCase.ParseFaircomFile(filename);
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                try
                {
                    // Runs in finally, so the file is deleted even when parsing failed.
                    trackDBAccessParseUseCase.PurgeFile(filename);
                }
                catch(Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Settable, so another factory can be swapped in; Program builds its controller through
        /// this.
        /// </summary>
        public static IFactory<TrackDbAccessController> Factory { get; set; } = new TrackDbAccessControllerFactory();
    }
}
