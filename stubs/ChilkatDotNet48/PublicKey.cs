// Stand-in for Chilkat's PublicKey: holds the key text that it is given.
namespace Chilkat
{
    public partial class PublicKey
    {
        internal string KeyString { get; private set; }

        public bool LoadFromString(string keyString)
        {
            KeyString = keyString;
            return !string.IsNullOrWhiteSpace(keyString);
        }
    }
}
