using System.Collections.Generic;
using System.Drawing;
using DrataLin;
using DrataLin.InformationObjects;
using Xunit;

public class PlaceholderTests
{
    [Fact]
    public void PlaceholderRectanglesAreCentredAndSwappedWhenAnXrayIsTurned()
    {
        int xray = (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE1;
        var placeholders = new List<BRATAVEXPlaceholder>
        {
            new BRATAVEXPlaceholder(1, true, 0.5f, 0.5f, 1f, 0, xray),
            new BRATAVEXPlaceholder(1, true, 0.5f, 0.5f, 1f, (int)BRATAVEXPlaceholder.Rotate.UP, xray),
        };

        var rectangles = BRATAVEXReadAPI.BRATAVEX_GetPlaceholderRectangles(placeholders, new Rectangle(0, 0, 640, 480));

        Assert.Equal(new Rectangle(296, 203, 49, 74), rectangles[0]);
        Assert.Equal(new Rectangle(283, 216, 74, 49), rectangles[1]);
    }
}
