/*
 * Lists the files and registry values to remove. The constructor creates both lists empty, so
 * callers can add to them without a null check.
 */
using System.Collections.Generic;

namespace Rallato.Updater.MiscClasses
{
    public class RemovalInfo
    {
        public List<FileSpecs> FilesToRemove { get; set; }
        public List<RegSpecs> RegValuesToRemove { get; set; }

        public RemovalInfo()
        {
            FilesToRemove = new List<FileSpecs>();
            RegValuesToRemove = new List<RegSpecs>();
        }
    }
}
