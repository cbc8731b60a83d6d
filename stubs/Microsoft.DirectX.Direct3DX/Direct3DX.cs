// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3DX.dll): callers import the namespace
// Microsoft.DirectX.Direct3DX (270's World.cs) and take no type from it; this internal type only makes
// the namespace exist.
namespace Microsoft.DirectX.Direct3DX
{
    internal static class NamespaceHolder
    {
    }
}
