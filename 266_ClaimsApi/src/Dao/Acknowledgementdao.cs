/*
 * Sends an acknowledgement to each URL in a list, passing a token-producing callback to the
 * inherited HTTP sender for every call. A null list does nothing, and any exception ends the whole
 * batch with one logged warning.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.Common.Helpers;
using Rallato.HttpBase;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ClaimsApi.Dao
{
    public class AcknowledgementDao : HttpBaseDataServices, IAcknowledgementDao
    {
        private static readonly ILog log = Logging.MakeLogger<AcknowledgementDao>();

        /// <summary>
        /// The first exception stops the loop, so the URLs after the one that failed get no
        /// acknowledgement in this call.
        /// </summary>
        public void SendAcks(List<string> urls, Func<Task<string>> getToken)
        {
            if (urls == null)
            {
                return;
            }
            try
            {
                foreach (var url in urls)
                {
                    log?.Info($"Sending Acknowledgement");

                    SendAcknowledgement(url, getToken);
                }
            }
            catch (Exception e)
            {
                log?.Warn($"An Exception was thrown sending acknowledgement: " +
                    $"{e.Message} {ExceptionHelper.GetInnerExceptionMessage(e)}.");
            }
        }

        /// <summary>
        /// Fixed to false, so this sender never takes the base class's test-mode path.
        /// </summary>
        protected override bool IsTestMode()
        {
            return false;
        }
    }
}
