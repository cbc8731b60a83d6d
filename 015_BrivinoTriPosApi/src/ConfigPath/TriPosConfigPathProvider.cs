/*
 * Resolves the config file path by asking a sequence of readers in order and returning the first
 * path any of them reports. If every reader declines, it throws an exception whose message is
 * built from default key names. The default sequence checks the assembly's own folder, then a
 * folder relative to the working directory, then the app config, then the x86 registry path and
 * then the x64 registry path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brivino.TriPos.Api.ConfigPath {
    public class TriPosConfigPathProvider {

        /// <summary>
        /// Enumerated afresh on each lookup, and the enumeration order decides which reader wins.
        /// </summary>
        private readonly IEnumerable<ITriposConfigPathReader> triPosConfigPathReaders;

        public static TriPosConfigPathProvider CreateWithDefaults() {
            return new TriPosConfigPathProvider(GetDefaultTriPosConfigPathReaders());
        }

        public TriPosConfigPathProvider(IEnumerable<ITriposConfigPathReader> triPosConfigPathReaders) {

            if (triPosConfigPathReaders == null) {
                throw new ArgumentNullException("triPosConfigPathReaders");
            }

            this.triPosConfigPathReaders = triPosConfigPathReaders;
        }

        private static IEnumerable<ITriposConfigPathReader> GetDefaultTriPosConfigPathReaders() {

            return (
                    new List<ITriposConfigPathReader> {
                        new TriPosConfigPathRelativeLocationReader(),
                        new TriPosConfigPathSolutionRelativeLocationReader(), 
                        new TriPosConfigPathApplicationConfigReader(),
                        new TriPosConfigPathX86RegistryReader(),
                        new TriPosConfigPathX64RegistryReader()
                    }
                ).ToArray();
        }

        public string GetPathToValidTriPosConfig() {
            foreach (ITriposConfigPathReader pathReader in triPosConfigPathReaders) {
                string path;
                if (pathReader.TryGetTriPosConfigPath(out path)) {
                    return path;
                }

            }

            // Also reached when the reader sequence is empty.
            throw new Exceptions.UnableToFindTriPosConfigurationException(TriPosConfigurationKeyNames.CreateWithDefaults());
        }


    }
}
