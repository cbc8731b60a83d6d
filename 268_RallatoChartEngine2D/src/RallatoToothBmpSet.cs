/*
 * Loads up to 52 tooth bitmaps from a resource source and draws one of them, scaled and placed by
 * the helper's matrix. Both constructors fill the image list in resource-number order. DrawTooth
 * then uses the entry at position n-1 for tooth number n.
 */
using System.Drawing;
using System.Resources;

namespace Rallato.Chart.Engine2D
{
    internal class RallatoToothBmpSet : IRallatoToothImageSet
    {
        private readonly string m_Name;
        /// <summary>
        /// Holds only the non-null resource objects, in the order in which Image0, Image1 and so on
        /// were found.
        /// </summary>
        private readonly System.Collections.ArrayList m_Images = new System.Collections.ArrayList();
        public RallatoToothBmpSet(string Name, ResourceManager TeethBmpResMgr)
        {
            m_Name = Name;

            // Resource names run from Image0 to Image51, and any name that yields null is skipped.
            const int COUNT = 52;
            for (int i = 0; i < COUNT; i++)
            {
                string imageName = "Image" + i.ToString();
                object obj = TeethBmpResMgr.GetObject(imageName);
                if (obj != null)
                {
                    m_Images.Add(obj);
                }
            }
        }

        public RallatoToothBmpSet(string Name, ResourceReader TeethBmpResReader)
        {
            m_Name = Name;

            const int COUNT = 52;
            for (int i = 0; i < COUNT; i++)
            {
                string imageName = "Image" + i.ToString();
                object obj = Load(imageName, TeethBmpResReader);
                if (obj != null)
                {
                    m_Images.Add(obj);
                }
            }
        }

        /// <summary>
        /// 得到指定资源编号的人造图象
        /// </summary>
        /// <param name="lookupKey">编号名字</param>
        /// <param name="reader">资源读取器</param>
        /// <returns>人造图象</returns>
        private object Load(string lookupKey, ResourceReader reader)
        {
            object result = null;

            // Scans the reader from its start for each name, so loading 52 names can take up to 52
            // full passes. The first matching key wins, and null means no key matched.
            System.Collections.IDictionaryEnumerator enumerator = reader.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                if ((string)enumerator.Key == lookupKey)
                {
                    result = enumerator.Value;
                    break;
                }
            }

            return result;
        }


        public string Name()
        {
            return m_Name;
        }

        public void DrawTooth(int InternalToothNum, int ToothImageId, IToothDrawingHelper toothDrawingHelper)
        {
            //位图只有52个
            if (InternalToothNum < 1 || InternalToothNum > 52)
            {
                return;
            }

            //图象大小： 68 * 293, 注意，里面117, 233是刚好落在某象限，Y轴应该是 -262, 31，取一个大约区域为 -34,5 ~  34, 298
            PointF[] points = new PointF[2];
            // These corners are transformed only to measure the bitmap's on-screen width and
            // height; with an identity matrix this gives 68 by 293.
            points[0] = new PointF(0, 0);    //中心点
            points[1] = new PointF(68, 293);            //右下点
            toothDrawingHelper.Matrix.TransformPoints(points);
            float width = System.Math.Abs(points[1].X - points[0].X);
            float height = System.Math.Abs(points[1].Y - points[0].Y);

            // The box's top-left corner is the lesser transformed corner of (-34,5)-(34,298), a 68
            // by 293 span centred on x=0. With an identity matrix the rectangle is (-34,5,68,293).
            points[0].X = -34;
            points[0].Y = 5;
            points[1].X = 34;
            points[1].Y = 298;
            toothDrawingHelper.Matrix.TransformPoints(points);

            RectangleF rect = new RectangleF(
                System.Math.Min(points[0].X, points[1].X),
                System.Math.Min(points[0].Y, points[1].Y),
                width, height);

            // Tooth number n draws the loaded image at index n-1, so tooth 1 uses index 0.
            toothDrawingHelper.Graphics.DrawImage(m_Images[InternalToothNum - 1] as Image, rect);
        }
    }
}
