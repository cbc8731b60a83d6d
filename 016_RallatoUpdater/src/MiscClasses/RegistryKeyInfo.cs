/*
 * Names one registry value by root key, key path and value name, together with its string data.
 */
namespace Rallato.Updater.MiscClasses
{
    public class RegistryKeyInfo
    {
        public string RootKey { get; set; }

        public string Key { get; set; }

        public string StringName { get; set; }

        public string Value { get; set; }
    }
}
