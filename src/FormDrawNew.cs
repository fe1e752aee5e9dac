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
        public string AxisXName { get; set; }
        public string AxisLeftName { get; set; }
        public string AxisRightName { get; set; }

        //曲线
        public ClassDraw[] Obj { get; set; }

        public FormDrawNew()
        {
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
            if (max == min)
            {
                min -= 1d;
                max += 1d;
            }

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
            lo = Math.Floor(min / stp) * stp;
            hi = Math.Ceiling(max / stp) * stp;
        }

        //画一条纵轴的刻度值，left为真时文字在轴的左侧
        private void DrawYTicks(Graphics g, int ax, int top, int bottom, double lo, double hi, double stp, bool left)
        {
            int digits = Math.Max(0, -(int)Math.Floor(Math.Log10(stp)));
            int n = (int)Math.Round((hi - lo) / stp);
            for (int i = 0; i <= n; i++)
            {
                float py = (float)(bottom - (bottom - top) * (double)i / n);
                string t = (Math.Round(lo + i * stp, digits) + 0d).ToString();
                SizeF sz = g.MeasureString(t, Font);
                if (left)
                {
                    g.DrawLine(Pens.Black, ax - 5, py, ax, py);
                    g.DrawString(t, Font, Brushes.Black, ax - 7 - sz.Width, py - sz.Height / 2);
                }
                else
                {
                    g.DrawLine(Pens.Black, ax, py, ax + 5, py);
                    g.DrawString(t, Font, Brushes.Black, ax + 7, py - sz.Height / 2);
                }
            }
        }

        //绘制坐标轴与曲线
        private void DrawPlot()
        {
            int w = PictureBox_Plot.Width;
            int h = PictureBox_Plot.Height;
            if (Obj == null || w < 1 || h < 1)
            {
                return; //最小化时无需绘制
            }

            //左、右纵轴与横轴的数据范围
            double xmin = double.MaxValue, xmax = double.MinValue;
            double lmin = double.MaxValue, lmax = double.MinValue;
            double rmin = double.MaxValue, rmax = double.MinValue;
            bool hasRight = false;
            foreach (ClassDraw c in Obj)
            {
                for (int i = 0; i < c.x.Length; i++)
                {
                    xmin = Math.Min(xmin, c.x[i]);
                    xmax = Math.Max(xmax, c.x[i]);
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

                if (!c.IsLeftAxis)
                {
                    hasRight = true;
                }
            }

            double x0, x1, xs, l0, l1, ls, r0 = 0d, r1 = 0d, rs = 0d;
            AxisScale(xmin, xmax, out x0, out x1, out xs);
            AxisScale(lmin, lmax, out l0, out l1, out ls);
            if (hasRight)
            {
                AxisScale(rmin, rmax, out r0, out r1, out rs);
            }

            //绘图区边界
            int left = 70;
            int right = w - (hasRight ? 70 : 30);
            int top = 40;
            int bottom = h - 50;
            var bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.None;

                //坐标轴
                g.DrawLine(Pens.Black, left, bottom, right, bottom);
                g.DrawLine(Pens.Black, left, top, left, bottom);
                if (hasRight)
                {
                    g.DrawLine(Pens.Black, right, top, right, bottom);
                }

                //横轴刻度
                int digits = Math.Max(0, -(int)Math.Floor(Math.Log10(xs)));
                int n = (int)Math.Round((x1 - x0) / xs);
                for (int i = 0; i <= n; i++)
                {
                    float px = (float)(left + (right - left) * (double)i / n);
                    string t = (Math.Round(x0 + i * xs, digits) + 0d).ToString();
                    SizeF sz = g.MeasureString(t, Font);
                    g.DrawLine(Pens.Black, px, bottom, px, bottom + 5);
                    g.DrawString(t, Font, Brushes.Black, px - sz.Width / 2, bottom + 7);
                }

                DrawYTicks(g, left, top, bottom, l0, l1, ls, true);
                if (hasRight)
                {
                    DrawYTicks(g, right, top, bottom, r0, r1, rs, false);
                }

                //坐标轴名称
                if (AxisXName != null)
                {
                    SizeF sz = g.MeasureString(AxisXName, Font);
                    g.DrawString(AxisXName, Font, Brushes.Black, (left + right - sz.Width) / 2, bottom + 27);
                }

                if (AxisLeftName != null)
                {
                    SizeF sz = g.MeasureString(AxisLeftName, Font);
                    g.DrawString(AxisLeftName, Font, Brushes.Black, left - sz.Width / 2, top - 10 - sz.Height);
                }

                if (hasRight && AxisRightName != null)
                {
                    SizeF sz = g.MeasureString(AxisRightName, Font);
                    g.DrawString(AxisRightName, Font, Brushes.Black, right - sz.Width / 2, top - 10 - sz.Height);
                }

                //曲线
                foreach (ClassDraw c in Obj)
                {
                    if (!c.IsShowLine)
                    {
                        continue;
                    }

                    double y0 = c.IsLeftAxis ? l0 : r0;
                    double y1 = c.IsLeftAxis ? l1 : r1;
                    var p = new PointF[c.x.Length];
                    for (int i = 0; i < p.Length; i++)
                    {
                        p[i].X = (float)(left + (right - left) * (c.x[i] - x0) / (x1 - x0));
                        p[i].Y = (float)(bottom - (bottom - top) * (c.y[i] - y0) / (y1 - y0));
                    }

                    for (int i = 1; i < p.Length; i++)
                    {
                        g.DrawLine(c.LineColor, p[i - 1], p[i]);
                    }
                }
            }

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
            if (Obj == null)
            {
                return;
            }

            int rowH = Font.Height + 6;
            int w = PictureBox_Label.Width;
            int h = rowH * Obj.Length + 6;
            PictureBox_Label.Height = h;
            var bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Gray, 0, 0, w - 1, h - 1);
                for (int i = 0; i < Obj.Length; i++)
                {
                    int py = 3 + i * rowH + rowH / 2;
                    g.DrawLine(Obj[i].LineColor, 8, py, 38, py);
                    using (var b = new SolidBrush(Obj[i].LineColor.Color))
                    {
                        g.DrawString(Obj[i].Name, Font, b, 44, py - Font.Height / 2);
                    }
                }
            }

            Image old = PictureBox_Label.Image;
            PictureBox_Label.Image = bmp;
            if (old != null)
            {
                old.Dispose();
            }
        }
    }
}
