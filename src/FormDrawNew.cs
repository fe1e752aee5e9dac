/*
 * Draws the Curves data as a plot bitmap in PictureBox_Plot and a legend bitmap in
 * PictureBox_Label. DrawPlot scans every curve for the x range and for a y range per vertical
 * axis. AxisTicks turns each range and the user's AxisSetting overrides into axis ends and tick
 * spacing, writing them back into the setting. DrawPlot then maps data to pixels, draws the axes,
 * ticks, grid lines, curves and points, and swaps in the new image, disposing the old one. The
 * plot is redrawn on Load, on every size change of the plot box and by the menu handlers; the
 * legend only on Load. Curves must be set before Load for anything to appear.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace plugin
{
    public partial class FormDrawNew : Form
    {
        private System.ComponentModel.IContainer components;

        //坐标轴名称
        public string AxisXName { get => AxisX.Name; set => AxisX.Name = value; }
        /// <summary>
        /// These properties only forward to the AxisSetting objects; a null name means no name is
        /// drawn.
        /// </summary>
        public string AxisLeftName { get => AxisLeft.Name; set => AxisLeft.Name = value; }
        public string AxisRightName { get => AxisRight.Name; set => AxisRight.Name = value; }

        //曲线
        public ClassDraw[] Curves { get; set; }

        public FormDrawNew()
        {
            // The menu is wired after InitializeComponent, because WireMenu attaches handlers to
            // the designer-created items.
            InitializeComponent();
            //无边框窗口的关闭、最大化、最小化按钮
            Button_Close.Text = "×";
            Button_Max.Text = "□";
            Button_Min.Text = "—";
            Button_Close.Click += Button_Close_Click;
            Button_Max.Click += Button_Max_Click;
            Button_Min.Click += Button_Min_Click;
            Load += FormDrawNew_Load;
            PictureBox_Plot.SizeChanged += PictureBox_Plot_SizeChanged;
            WireMenu();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        //最大化与还原
        private void Button_Max_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
            }
            else
            {
                WindowState = FormWindowState.Maximized;
            }
        }

        private void Button_Min_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void FormDrawNew_Load(object sender, EventArgs e)
        {
            // The legend is drawn only here; DrawLabel sizes the legend box to the number of
            // curves.
            DrawPlot();
            DrawLabel();
        }

        //窗口大小改变时重绘
        private void PictureBox_Plot_SizeChanged(object sender, EventArgs e)
        {
            DrawPlot();
        }

        //刻度：取1、2、5乘10的幂为间距，使[lo,hi]覆盖[min,max]
        private static void AxisScale(double min, double max, out double lo, out double hi, out double stp)
        {
            // A zero-width range is widened by 1 on each side, so the spacing below is not based
            // on Log10 of zero; e.g. 3..3 becomes 2..4.
            if (max == min)
            {
                min -= 1d;
                max += 1d;
            }

            // Aims at about five intervals. E.g. 0..37: raw 7.4, mag 1, n 7.4, step 10, ends 0 and
            // 40. And 0..0.9: raw 0.18, mag 0.1, n 1.8, step 0.2, ends 0 and 1.0.
            double raw = (max - min) / 5d;
            double mag = Math.Pow(10d, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            if (n <= 1d)
                stp = mag;
            else if (n <= 2d)
                stp = 2d * mag;
            else if (n <= 5d)
                stp = 5d * mag;
            else
                stp = 10d * mag;
            // Rounding lo down and hi up to whole steps keeps all the data inside the axis.
            lo = Math.Floor(min / stp) * stp;
            hi = Math.Ceiling(max / stp) * stp;
        }

        //坐标轴的两端、刻度间距与起始：未设置的取自动值，结果记在a.Lo、a.Hi、a.TickStep、a.TickStart
        private static void AxisTicks(AxisSetting a, double min, double max)
        {
            double lo, hi, stp;
            AxisScale(min, max, out lo, out hi, out stp);
            // A user Min or Max replaces just that end, and the step is recomputed from the new
            // span while AxisScale's rounded ends are thrown away, so the user's ends stay exact;
            // e.g. data 0..37 with Max 100 gives lo 0, hi 100, step 20.
            if (!double.IsNaN(a.Min) || !double.IsNaN(a.Max))
            {
                lo = double.IsNaN(a.Min) ? lo : a.Min;
                hi = double.IsNaN(a.Max) ? hi : a.Max;
                AxisScale(lo, hi, out _, out _, out stp);
            }

            a.Lo = lo;
            a.Hi = hi;
            // With a count the span is divided exactly and ticks start at lo; e.g. lo 0, hi 10,
            // Count 4 gives step 2.5.
            if (a.Count > 0)
            {
                a.TickStep = (hi - lo) / a.Count;
                a.TickStart = lo;
                return;
            }

            a.TickStep = double.IsNaN(a.Step) ? stp : a.Step;
            // The automatic start is the first multiple of the step at or above lo, e.g. lo 0.3
            // and step 0.2 give 0.4. The 1e-9 keeps a quotient that lands a hair above a whole
            // number from skipping the tick at lo.
            a.TickStart = double.IsNaN(a.Start) ? Math.Ceiling(lo / a.TickStep - 1e-9) * a.TickStep : a.Start;
        }

        //刻度值，去掉累加的舍入误差
        private static string TickText(AxisSetting a, int i)
        {
            // The small-value check catches sums that should be zero, e.g. a start of -0.3 plus 3
            // steps of 0.1 leaves about 5.6e-17, which prints as 0. G10 also hides noise
            // elsewhere, e.g. 0.30000000000000004 prints as 0.3.
            double v = a.TickStart + i * a.TickStep;
            return (Math.Abs(v) < a.TickStep * 1e-9 ? 0d : v).ToString("G10");
        }

        private static int TickCount(AxisSetting a)
        {
            // The index of the last tick not beyond Hi; callers loop from 0 to this value
            // inclusive. E.g. start 0, step 10, Hi 40 gives 4, so ticks fall at 0 through 40. The
            // 1e-9 keeps the Hi tick when rounding leaves the quotient just under a whole number.
            return (int)Math.Floor((a.Hi - a.TickStart) / a.TickStep + 1e-9);
        }

        //画一条纵轴与其刻度，ax为轴所在的横坐标，isLeft为真时刻度在轴的左侧
        private void DrawYAxis(Graphics g, AxisSetting a, float ax, int left, int right, int top, int bottom, bool isLeft)
        {
            Font font = a.TickFont ?? Font;
            // side is -1 for the left axis, so tick marks and values go outward, away from the
            // plot area.
            int side = isLeft ? -1 : 1;
            using (var pen = new Pen(Color.Black, a.Width))
            {
                g.DrawLine(pen, ax, top, ax, bottom);
                for (int i = 0; i <= TickCount(a); i++)
                {
                    // The same mapping as mapY in DrawPlot: Lo lands on bottom and Hi on top.
                    float py = (float)(bottom - (bottom - top) * (a.TickStart + i * a.TickStep - a.Lo) / (a.Hi - a.Lo));
                    if (a.Grid)
                    {
                        // Grid lines are drawn before the tick mark and span the whole plot width.
                        g.DrawLine(Pens.LightGray, left, py, right, py);
                    }

                    // A 5 px tick mark on the outer side of the axis.
                    g.DrawLine(pen, ax + 5 * side, py, ax, py);
                    if (a.ShowValues)
                    {
                        string t = TickText(a, i);
                        SizeF sz = g.MeasureString(t, font);
                        // Values sit 7 px beyond the axis; on the left side the text width is
                        // subtracted to right-align them, and they are centred vertically on the
                        // tick.
                        g.DrawString(t, font, Brushes.Black, isLeft ? ax - 7 - sz.Width : ax + 7, py - sz.Height / 2);
                    }
                }
            }

            if (a.Name != null)
            {
                Font nf = a.NameFont ?? Font;
                SizeF sz = g.MeasureString(a.Name, nf);
                // The name is centred over the axis, 10 px above the plot area.
                g.DrawString(a.Name, nf, Brushes.Black, ax - sz.Width / 2, top - 10 - sz.Height);
            }
        }

        //绘制坐标轴与曲线
        private void DrawPlot()
        {
            int w = PictureBox_Plot.Width;
            int h = PictureBox_Plot.Height;
            // Nothing is drawn without curves or when the box has no area; the previous image then
            // stays.
            if (Curves == null || w < 1 || h < 1)
            {
                return; //最小化时无需绘制
            }

            //左、右纵轴与横轴的数据范围
            double xmin = double.MaxValue, xmax = double.MinValue;
            double lmin = double.MaxValue, lmax = double.MinValue;
            double rmin = double.MaxValue, rmax = double.MinValue;
            bool hasRight = false;
            foreach (ClassDraw c in Curves)
            {
                for (int i = 0; i < c.x.Length; i++)
                {
                    xmin = Math.Min(xmin, c.x[i]);
                    xmax = Math.Max(xmax, c.x[i]);
                    // The x range is pooled over every curve, while each y value goes only to the
                    // range of its own axis.
                    if (c.IsLeftAxis)
                    {
                        lmin = Math.Min(lmin, c.y[i]);
                        lmax = Math.Max(lmax, c.y[i]);
                    }
                    else
                    {
                        rmin = Math.Min(rmin, c.y[i]);
                        rmax = Math.Max(rmax, c.y[i]);
                    }
                }

                // hasRight is set by any curve on the right axis, even one with no points.
                if (!c.IsLeftAxis)
                {
                    hasRight = true;
                }
            }

            AxisTicks(AxisX, xmin, xmax);
            AxisTicks(AxisLeft, lmin, lmax);
            // The right axis is scaled only when used; otherwise its Lo and Hi keep their values
            // from an earlier draw.
            if (hasRight)
            {
                AxisTicks(AxisRight, rmin, rmax);
            }

            //绘图区边界
            int left = 70;
            // Fixed pixel margins leave room for tick values and names; the right margin widens
            // from 30 to 70 only when a right axis is drawn.
            int right = w - (hasRight ? 70 : 30);
            int top = 40;
            int bottom = h - 50;
            // Linear maps: Lo goes to bottom and Hi to top, AxisX.Lo to left and AxisX.Hi to
            // right; e.g. top 40, bottom 350, Lo 0, Hi 10, v 5 gives y 195.
            Func<AxisSetting, double, float> mapY = (a, v) => (float)(bottom - (bottom - top) * (v - a.Lo) / (a.Hi - a.Lo));
            Func<double, float> mapX = v => (float)(left + (right - left) * (v - AxisX.Lo) / (AxisX.Hi - AxisX.Lo));

            //坐标轴位置：未设置时在边上
            float xAt = double.IsNaN(AxisX.Position) ? bottom : mapY(AxisX.OnRight && hasRight ? AxisRight : AxisLeft, AxisX.Position);
            float leftAt = double.IsNaN(AxisLeft.Position) ? left : mapX(AxisLeft.Position);
            float rightAt = double.IsNaN(AxisRight.Position) ? right : mapX(AxisRight.Position);
            // The new bitmap is handed to the picture box below and disposed at the next redraw.
            var bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The whole image gets the outer colour first, then only the plot rectangle is
                // filled with the inner colour.
                g.Clear(OuterColor);
                using (var b = new SolidBrush(InnerColor))
                {
                    g.FillRectangle(b, left, top, right - left, bottom - top);
                }

                g.SmoothingMode = SmoothingMode.None;

                //横轴与刻度
                Font font = AxisX.TickFont ?? Font;
                using (var pen = new Pen(Color.Black, AxisX.Width))
                {
                    // The horizontal axis spans the plot width at xAt, with 5 px tick marks
                    // pointing down.
                    g.DrawLine(pen, left, xAt, right, xAt);
                    for (int i = 0; i <= TickCount(AxisX); i++)
                    {
                        float px = mapX(AxisX.TickStart + i * AxisX.TickStep);
                        if (AxisX.Grid)
                        {
                            g.DrawLine(Pens.LightGray, px, top, px, bottom);
                        }

                        g.DrawLine(pen, px, xAt, px, xAt + 5);
                        if (AxisX.ShowValues)
                        {
                            string t = TickText(AxisX, i);
                            SizeF sz = g.MeasureString(t, font);
                            // Values are centred under each tick, 7 px below the axis.
                            g.DrawString(t, font, Brushes.Black, px - sz.Width / 2, xAt + 7);
                        }
                    }
                }

                if (AxisX.Name != null)
                {
                    Font nf = AxisX.NameFont ?? Font;
                    SizeF sz = g.MeasureString(AxisX.Name, nf);
                    // The name is centred on the plot width, 27 px below the axis, below the tick
                    // values.
                    g.DrawString(AxisX.Name, nf, Brushes.Black, (left + right - sz.Width) / 2, xAt + 27);
                }

                // The vertical axes come after the horizontal one, so their grid lines lie over
                // its marks; the curves are drawn last, over every grid line.
                DrawYAxis(g, AxisLeft, leftAt, left, right, top, bottom, true);
                if (hasRight)
                {
                    DrawYAxis(g, AxisRight, rightAt, left, right, top, bottom, false);
                }

                //曲线与点，裁剪在绘图区内
                g.SetClip(new Rectangle(left, top, right - left + 1, bottom - top + 1));
                foreach (ClassDraw c in Curves)
                {
                    AxisSetting ay = c.IsLeftAxis ? AxisLeft : AxisRight;
                    var p = new PointF[c.x.Length];
                    for (int i = 0; i < p.Length; i++)
                    {
                        p[i].X = mapX(c.x[i]);
                        p[i].Y = mapY(ay, c.y[i]);
                    }

                    // IsShowLine is part of the loop condition, so no segment is drawn when it is
                    // false.
                    for (int i = 1; i < p.Length && c.IsShowLine; i++)
                    {
                        g.DrawLine(c.LineColor, p[i - 1], p[i]);
                    }

                    //方形点，与上一个画出的点距离小于PointSpace时不画
                    PointF last = new PointF(float.NaN, float.NaN);
                    for (int i = 0; i < p.Length && c.IsShowPoint; i++)
                    {
                        double d = Math.Sqrt((p[i].X - last.X) * (p[i].X - last.X) + (p[i].Y - last.Y) * (p[i].Y - last.Y));
                        // Distance is measured from the last point drawn, not the previous point,
                        // so a run of close points keeps one marker every PointSpace pixels.
                        if (d < c.PointSpace)
                        {
                            continue;
                        }

                        // A square of side PointSize centred on the point.
                        var r = new RectangleF(p[i].X - c.PointSize / 2f, p[i].Y - c.PointSize / 2f, c.PointSize, c.PointSize);
                        if (c.PointIsFill)
                        {
                            g.FillRectangle(c.PointBrush, r);
                        }
                        else
                        {
                            g.DrawRectangle(c.PointPen, r.X, r.Y, r.Width, r.Height);
                        }

                        last = p[i];
                    }
                }
            }

            // The old image is disposed only after the new one is set, so the box never holds a
            // disposed image.
            Image old = PictureBox_Plot.Image;
            PictureBox_Plot.Image = bmp;
            if (old != null)
            {
                old.Dispose();
            }
        }

        //图例：每条曲线的名称用其颜色显示
        private void DrawLabel()
        {
            if (Curves == null)
            {
                return;
            }

            // One row per curve, each 6 px taller than the font, plus 6 px of padding; the box
            // height is changed to fit.
            int rowH = Font.Height + 6;
            int w = PictureBox_Label.Width;
            int h = rowH * Curves.Length + 6;
            PictureBox_Label.Height = h;
            var bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Gray, 0, 0, w - 1, h - 1);
                for (int i = 0; i < Curves.Length; i++)
                {
                    int py = 3 + i * rowH + rowH / 2;
                    // A 30 px line sample in the curve's pen, then the name in the same colour
                    // from x 44.
                    g.DrawLine(Curves[i].LineColor, 8, py, 38, py);
                    using (var b = new SolidBrush(Curves[i].LineColor.Color))
                    {
                        g.DrawString(Curves[i].Name, Font, b, 44, py - Font.Height / 2);
                    }
                }
            }

            // Same swap-then-dispose order as in DrawPlot.
            Image old = PictureBox_Label.Image;
            PictureBox_Label.Image = bmp;
            if (old != null)
            {
                old.Dispose();
            }
        }
    }
}
