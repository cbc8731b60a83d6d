using System;
using System.Linq;
using System.Xml.Linq;
using Brivino.TriPos.Api.ConfigPath;

namespace Brivino.TriPos.Api.Settings
{
    /// <summary>
    /// Reads the developer key, secret and port from the triPOS install's configuration file,
    /// found through TriPosConfigPathProvider. A setting that the file lacks stays null.
    /// </summary>
    public class TriPosSettingsService : ITriPosSettingsService
    {
        private readonly TriPosConfigPathProvider pathProvider = TriPosConfigPathProvider.CreateWithDefaults();

        public TriPosSettings GetSettings()
        {
            var config = XDocument.Load(pathProvider.GetPathToValidTriPosConfig());
            return new TriPosSettings
            {
                DeveloperKey = Find(config, "developerKey"),
                DeveloperSecret = Find(config, "developerSecret"),
                Port = Find(config, "port")
            };
        }

        /// <summary>
        /// The first element or attribute of that name (any case), anywhere in the file.
        /// </summary>
        private static string Find(XDocument config, string name)
        {
            foreach (var element in config.Descendants())
            {
                if (string.Equals(element.Name.LocalName, name, StringComparison.OrdinalIgnoreCase) && !element.HasElements)
                {
                    return element.Value.Trim();
                }
                var attribute = element.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
                if (attribute != null)
                {
                    return attribute.Value.Trim();
                }
            }
            return null;
        }
    }
}
