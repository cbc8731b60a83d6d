/*
 * Reads the Pendo base HTML page, embedded as a manifest resource in this assembly, and returns it
 * as one string.
 */
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using NetPromoterScore.Interfaces;

namespace NetPromoterScore
{
    public class PendoNpsResourceService : IPendoNpsResourceService
    {
        private readonly SHA256Managed _hasher = new SHA256Managed();

        public string GetPendoSnippetHtmlString()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The name is the namespace and folder path plus the file name. If no resource
            // matches, the stream is null and the StreamReader constructor throws;
            // PendoNetPromoterScorePresenter.GetHtml catches that exception.
            using (var stream = assembly.GetManifestResourceStream("NetPromoterScore.Resources.PendoBase.html"))
            using (var streamReader = new StreamReader(stream))
            {
                return streamReader.ReadToEnd();
            }
        }
    }
}
