// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3DX.dll): loads a texture's image from a file
// (any format System.Drawing reads); the texture keeps the image in memory and nothing draws it.
using System.Drawing;
using System.IO;

namespace Microsoft.DirectX.Direct3D
{
    public sealed class TextureLoader
    {
        private TextureLoader() { }

        public static Texture FromFile(Device device, string srcFile)
        {
            if (!File.Exists(srcFile))
                throw new FileNotFoundException("The texture file was not found.", srcFile);
            using (Bitmap image = new Bitmap(srcFile))
                return new Texture(device, image, Usage.None, Pool.Managed);
        }
    }
}
