/// <summary>
/// Hashes each UTF-16 char with 32-bit FNV-1a: XOR it into the hash, then multiply by the FNV
/// prime. Null gives zero.
/// </summary>
internal sealed class FnvStringHasher
{
    internal static uint ComputeStringHash(string s)
    {
        uint hash = 0;
        if (s != null)
        {
            hash = 2166136261u;
            for (int i = 0; i < s.Length; i++)
            {
                hash = (s[i] ^ hash) * 16777619u;
            }
        }
        return hash;
    }
}
