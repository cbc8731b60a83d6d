// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): a texture keeps a copy of its image in
// memory (no graphics card); nothing draws it.
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    public class Texture
    {
        private readonly Bitmap image;

        /// <summary>Copies the image, so that the caller may change or dispose of its bitmap.</summary>
        public Texture(Device device, Bitmap image, Usage usage, Pool pool)
        {
            this.image = new Bitmap(image);
        }

        public static Texture FromBitmap(Device device, Bitmap bitmap, Usage usage, Pool pool)
        {
            return new Texture(device, bitmap, usage, pool);
        }
    }
}
