using Rallato.Common.Helpers;
using Rallato.HttpBase;
using ERA.Interfaces;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERA.DAL
{
    /// <summary>
    /// Class AcknowledgementDao.
    /// Powers the Acknowledgements of EFT Files
    /// </summary>
    /// <seealso cref="IAcknowledgementDao" />
    public class AcknowledgementDao : HttpBaseDataServices, IAcknowledgementDao
    {
        private static readonly ILog log = Logging.MakeLogger<AcknowledgementDao>();

        /// <summary>
        /// Sends the acks.
        /// </summary>
        /// <param name="urls">The urls.</param>
        /// <param name="getToken">The get security token.</param>
        public void SendAcks(List<string> urls, Func<Task<string>> getToken)
        {
            //Do nothing if there are no urls.
            if (urls == null)
            {
                return;
            }

            try
            {
                foreach (var url in urls)
                {
                    log?.Info("Sending Acknowledgement");
                    SendAcknowledgement(url, getToken);
                }
            }
            catch (Exception ex)
            {
                log?.Warn($"An Exception was thrown sending acknowledgement: {ex.Message} {ExceptionHelper.GetInnerExceptionMessage(ex)}.");
            }
        }

        /// <summary>
        /// Determines whether this instance is test mode.
        /// </summary>
        /// <returns><c>true</c> if this instance is test mode; otherwise, <c>false</c>.</returns>
        protected override bool IsTestMode()
        {
            return false;
        }
    }
}
