/*
 * Builds 26 tooth outlines from a binary table embedded in the assembly and draws them as vector
 * shapes through the helper's matrix. The constructor opens the resource once and passes one
 * shared reader to each WMFTooth, which seeks to its own entries. DrawTooth picks the outline by
 * image id. MapToothNumberToToothImageId turns a tooth number from 1 to 52 into that id, mirroring
 * the 26 outlines.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;

namespace Rallato.Chart.Engine2D
{
    internal class RallatoToothWMFSet : IRallatoToothImageSet
    {
        /// <summary>
        /// Indexed by image id from 0 to 25, and each item is a WMFTooth.
        /// </summary>
        private readonly System.Collections.ArrayList m_WMF = new System.Collections.ArrayList();

        public RallatoToothWMFSet()
        {
            BinaryReader binReader = new BinaryReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Rallato.Chart.Engine2D.res.TEETHBIN.DAT"));
            for (int i = 0; i < 26; i++)
            {
                m_WMF.Add(new WMFTooth(i, binReader));
            }
        }

        public string Name()
        {
            return "Pelnero Classic";
        }

        public void DrawTooth(int InternalToothNum, int ToothImageId, IToothDrawingHelper toothDrawingHelper)
        {
            if (InternalToothNum < 1 || InternalToothNum > 52)
            {
                return;
            }

            GraphicsState gs = toothDrawingHelper.Graphics.Save();
            // The state is saved first so that the Restore at the end undoes the replaced
            // transform.
            toothDrawingHelper.Graphics.Transform = toothDrawingHelper.Matrix;
            // The outline is chosen by ToothImageId, which must be in 0..25, while
            // InternalToothNum is only range-checked.
            foreach (ToothWMFData polyline in (m_WMF[ToothImageId] as WMFTooth).ToothWMFData)
            {
                if (polyline.Type == ToothWMFDataDrawType.Polyline)
                {
                    toothDrawingHelper.Graphics.DrawLines(Pens.Black, (Point[])polyline.Points.ToArray(typeof(Point)));
                }
                else if (polyline.Type == ToothWMFDataDrawType.Polygon)
                {
                    Point[] points = (Point[])polyline.Points.ToArray(typeof(Point));
                    // The polygon is filled white before its black outline is drawn, so it covers
                    // whatever lies beneath and still shows an edge.
                    toothDrawingHelper.Graphics.FillPolygon(Brushes.White, points, FillMode.Alternate);
                    toothDrawingHelper.Graphics.DrawPolygon(Pens.Black, points);
                }
            }
            toothDrawingHelper.Graphics.Restore(gs);
        }

        public int MapToothNumberToToothImageId(int InternalToothNum)
        {
            // Each row of eight or five ids is mirrored by the next row. So tooth 1 maps to 7,
            // teeth 8 and 9 both map to 0, and tooth 33 maps to 20.
            int[] toothImageIds = new int[]
            {
                7, 6, 5, 4, 3, 2, 1, 0,
                0, 1, 2, 3, 4, 5, 6, 7,
                8, 9, 10, 11, 12, 13, 14, 15,
                15, 14, 13, 12, 11, 10, 9, 8,
                20, 19, 18, 17, 16,
                16, 17, 18, 19, 20,
                21, 22, 23, 24, 25,
                25, 24, 23, 22, 21
            };
            return toothImageIds[InternalToothNum - 1];
        }
    }

    internal class ToothWMFData
    {
        public ToothWMFDataDrawType Type;
        public ArrayList Points = new ArrayList();
        public ToothWMFData() { }
    }

    internal class WMFTooth
    {
        /// <summary>
        /// Shapes from all four quadrants are appended to this one list, in quadrant order.
        /// </summary>
        public ArrayList ToothWMFData {
            get; } = new ArrayList();
        public WMFTooth(int ToothNum, BinaryReader binReader)
        {
            //依次读取4个象限
            for (int i = 0; i < 4; i++)
            {
                // The offset table starts at byte 20, with 10 bytes per tooth and a 2-byte slot
                // per quadrant. For tooth 3, quadrant 2, this reads at 20+30+4=54.
                int pos = 20 + 10 * ToothNum + i * 2;
                binReader.BaseStream.Seek(pos, SeekOrigin.Begin);

                short offset = binReader.ReadInt16();
                // A zero offset marks an empty quadrant; any other value is an absolute position
                // in the stream.
                if (offset != 0)
                {
                    //转到该象限数据开始处
                    binReader.BaseStream.Seek(offset, SeekOrigin.Begin);

                    byte polygonCount = binReader.ReadByte();
                    for (int j = 0; j < polygonCount; j++)
                    {
                        ToothWMFData toothWMF = new ToothWMFData();

                        // type is 1 or 2, 1 is polyline, 2 is polygon
                        byte type = binReader.ReadByte();
                        if(type == 1)
                        {
                            toothWMF.Type = ToothWMFDataDrawType.Polyline;
                        }else if(type == 2)
                        {
                            toothWMF.Type = ToothWMFDataDrawType.Polygon;
                        }

                        // A 16-bit point count is followed by that many pairs of little-endian
                        // 32-bit X and Y values.
                        short count = binReader.ReadInt16();
                        for (int k = 0; k < count; k++)
                        {
                            Point point = new Point(0,0);
                            point.X = binReader.ReadInt32();
                            point.Y = binReader.ReadInt32();
                            toothWMF.Points.Add(point);
                        }
                        ToothWMFData.Add(toothWMF);
                    }
                }
            }
        }

    }
}
