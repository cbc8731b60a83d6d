/*
 * Looks up URLs by identifier from a JSON map in the embedded "urls" resource. On first use the
 * map is overlaid with entries from an optional urls-override.json in the temp folder, and the
 * merged dictionary is cached for the instance's lifetime. Unknown identifiers are logged and
 * return an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Rallato.Common.Helpers;
using Brivino.Logging;

namespace Pelnero.Common.Services.Url
{
    public interface IUrlService
    {
        string Get(string urlIdentifier);
    }

    public class UrlService : IUrlService
    {
        private static readonly ILog Log = Logging.MakeLogger(typeof(UrlService));

        private Dictionary<string, string> _urlValues;

        public string Get(string urlIdentifier)
        {
            try
            {
                // An unknown key throws KeyNotFoundException and a null one throws
                // ArgumentNullException; both are caught below.
                return Urls[urlIdentifier];
            }
            catch (Exception ex)
            {
                Log.Error("Url for identifier [" + urlIdentifier + "] does not exist.", ex);
                return string.Empty;
            }
        }

        protected internal Dictionary<string, string> Urls
        {
            get
            {
                // The override file is applied only once, right after the base map is read, so
                // later edits to it do not affect this instance.
                if (_urlValues == null)
                {
                    _urlValues = ReadUrlPropertyFile();
                    AddOverrideUrls();
                }
                return _urlValues;
            }
        }

        private static Dictionary<string, string> ReadUrlPropertyFile()
        {
            return JsonHelper.FromString<Dictionary<string, string>>(Properties.Resources.urls);
        }

        private void AddOverrideUrls()
        {
            try
            {
                var overrideFilename = GetUrlTextFilename();
                if (!FileExists(overrideFilename))
                {
                    return;
                }

                var overrideUrlValues = JsonHelper.FromString<Dictionary<string, string>>(ReadAllText(overrideFilename));
                foreach (var overrideUrlValue in overrideUrlValues)
                {
                    // Assigning through the indexer lets overrides replace or add keys. For
                    // example, base {"a":"x"} with override {"a":"y","b":"z"} gives
                    // {"a":"y","b":"z"}.
                    _urlValues[overrideUrlValue.Key] = overrideUrlValue.Value;
                }
            }
            catch (Exception ex)
            {
                // A malformed or unreadable file is logged, and the lookups use whatever the base
                // map holds.
                Log.Error("Error reading Pelnero URL override file. File will be ignored", ex);
            }
        }

        private static string GetUrlTextFilename()
        {
            return Path.Combine(Path.GetTempPath(), "urls-override.json");
        }

        /// <summary>
        /// Virtual together with FileExists, so a subclass can supply override content without the
        /// file system.
        /// </summary>
        protected virtual string ReadAllText(string overrideFilename)
        {
            return File.ReadAllText(overrideFilename);
        }

        protected virtual bool FileExists(string overrideFilename)
        {
            return File.Exists(overrideFilename);
        }
    }
}
