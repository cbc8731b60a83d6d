/*
 * Names one registry value by root key, key path and value name, without any data.
 */
namespace Rallato.Updater.MiscClasses
{
    public class RegSpecs
    {
        public string RootKey { get; set; }

        public string Key { get; set; }

        public string StringName { get; set; }
    }
}
