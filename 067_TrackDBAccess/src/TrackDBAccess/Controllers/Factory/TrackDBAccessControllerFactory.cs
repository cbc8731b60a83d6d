/*
 * Wires a TrackDbAccessController to its parse use case, which gets a new database connection, the
 * file, keyword and tracker data-access objects, and the user-id helper.
 */
using TrackDBAccess.Dao;
using TrackDBAccess.Helpers;
using TrackDBAccess.UseCase;
using Rallato.Persist.Core;
using Brivino.Core;

namespace TrackDBAccess.Controllers.Factory
{
    public class TrackDbAccessControllerFactory : IFactory<TrackDbAccessController>
    {
        public TrackDbAccessController Make()
        {
            // One helper instance serves both TrackerDao and the use case, so both report the same
            // serial.
            var serialHelper = new SerialNumberHelper();
            // Constructing TrackerDao here already starts the tracker and opens its session,
            // before any file is read.
            var useCase    = new TrackDBAccessParseUseCase(Manager.GetNewConnection(),
                                                           new FaircomDbUseFileDao(),
                                                           new FaircomKeywordDao(),
                                                           new TrackerDao(serialHelper),
                                                           new UserIdFromGeneratedUserHelper(),
                                                           serialHelper);
            var controller = new TrackDbAccessController(useCase);

            return controller;
        }
    }
}
