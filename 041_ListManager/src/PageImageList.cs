using System.Collections.Generic;
using System.Drawing;

namespace ListManager
{
    /// <summary>
    /// List of images that can be added any time
    /// </summary>
    internal class PageImageList : List<Image>
    {

    }
}
