/*
 * Holds one curve's x and y data, its name and how to draw it: line and point visibility, which
 * vertical axis it uses, the line pen and style, and the point style, fill, size and spacing.
 */
using System.Drawing;

namespace plugin
{
    //==============================曲线==========================
    public class ClassDraw
    {
        //数据
        public double[] x;
        public double[] y;

        //名称
        public string Name;

        //是否显示线、点，是否属于左纵轴
        public bool IsShowLine;
        public bool IsShowPoint;
        public bool IsLeftAxis;

        //线条
        public Pen LineColor;
        public short LineType;

        //点
        public short PointType;
        public bool PointIsFill;
        public Brush PointBrush;
        public Pen PointPen;
        public int PointSize;
        public int PointSpace;
    }
}
