/*
 * Builds the plot window's right-click menu. Each item prompts the user through an InputBox or a
 * font, colour or save dialog, writes the answer into an AxisSetting or a colour field, and calls
 * DrawPlot so the picture follows at once. The three AxisSetting objects are shared with the
 * drawing code. It reads the user fields (Min, Max, Step, Start, Count, Position) and writes back
 * Lo, Hi, TickStep and TickStart, which this menu then offers as prompt defaults. Handlers are
 * added with +=, so WireMenu must run exactly once, after the menu items exist. Reset puts the
 * user fields back to NaN and 0 so the automatic values apply again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace plugin
{
    //坐标轴的设置；NaN或0表示自动，Lo、Hi、TickStep、TickStart为上次绘制所用的值
    public class AxisSetting
    {
        /// <summary>
        /// Used as the caption of this axis's input boxes.
        /// </summary>
        public string Title;
        /// <summary>
        /// Drawn beside the axis only when not null; SetAxisName never sets it back to null.
        /// </summary>
        public string Name;
        /// <summary>
        /// A null font means the form's Font is used, both here and in the drawing code.
        /// </summary>
        public Font NameFont;
        public Font TickFont;
        public double Step = double.NaN;
        public double Start = double.NaN;
        public double Min = double.NaN;
        public double Max = double.NaN;
        /// <summary>
        /// Zero means automatic; a positive Count makes AxisTicks split Lo..Hi into Count equal
        /// steps and ignore Step and Start.
        /// </summary>
        public int Count;
        /// <summary>
        /// Pen width for the axis line and its tick marks, not for the grid lines.
        /// </summary>
        public float Width = 1f;
        /// <summary>
        /// Turns tick value text on or off; the tick marks are drawn either way.
        /// </summary>
        public bool ShowValues = true;
        /// <summary>
        /// When true, light gray grid lines are drawn across the plot area at every tick.
        /// </summary>
        public bool Grid;

        //坐标轴所在位置(横轴为纵轴上的值，纵轴为横轴上的值)，OnRight为真时横轴位置相对于右纵轴
        public double Position = double.NaN;
        /// <summary>
        /// Only the horizontal axis uses this, and only when a right axis exists; otherwise its
        /// Position is read on the left axis.
        /// </summary>
        public bool OnRight;

        /// <summary>
        /// Written by AxisTicks on every draw; read by the tick drawing and by AxisValue as prompt
        /// defaults, so they are zero until the first draw.
        /// </summary>
        public double Lo, Hi, TickStep, TickStart;
    }

    //右键菜单
    public partial class FormDrawNew
    {
        /// <summary>
        /// The Title strings only appear as input box captions.
        /// </summary>
        public readonly AxisSetting AxisX = new AxisSetting { Title = "横轴" };
        public readonly AxisSetting AxisLeft = new AxisSetting { Title = "左纵轴" };
        public readonly AxisSetting AxisRight = new AxisSetting { Title = "右纵轴" };

        //绘图区内、外的背景色
        public Color InnerColor = Color.White;
        public Color OuterColor = Color.White;

        /// <summary>
        /// Binds every menu item to its handler; the constructor calls this once after
        /// InitializeComponent.
        /// </summary>
        private void WireMenu()
        {
            内景ToolStripMenuItem.Click += (s, e) => SetBackground(true, false);
            外景ToolStripMenuItem.Click += (s, e) => SetBackground(false, true);
            内外景ToolStripMenuItem.Click += (s, e) => SetBackground(true, true);
            透明背景ToolStripMenuItem.Click += 透明背景ToolStripMenuItem_Click;
            保存ToolStripMenuItem.Click += 保存ToolStripMenuItem_Click;
            // The prompt is prefilled with the current plot box size, e.g. "600,400"; SetPlotSize
            // ignores an answer that does not parse.
            ToolStripMenuItem11.Click += (s, e) => SetPlotSize(Interaction.InputBox("宽,高", "尺寸", PictureBox_Plot.Width + "," + PictureBox_Plot.Height));
            // The label item starts checked to match a visible legend; SavePicture reads this same
            // check to decide whether to merge the legend into the saved image.
            ToolStripMenuItem10.Checked = true;
            ToolStripMenuItem10.Click += ToolStripMenuItem10_Click;
            文本ToolStripMenuItem.Click += 文本ToolStripMenuItem_Click;
            // The title font goes straight onto Label1 with no redraw, because the title is not
            // part of the plot bitmap.
            字体ToolStripMenuItem.Click += (s, e) => Label1.Font = PickFont(Label1.Font);
            // The horizontal axis gets two position items so its place can be given as a value on
            // either vertical axis; each vertical axis gets one.
            WireAxis(AxisX, 名称ToolStripMenuItem, 字体ToolStripMenuItem1, 刻度ToolStripMenuItem, 网格ToolStripMenuItem, 相对于左纵轴ToolStripMenuItem, 相对于右纵轴ToolStripMenuItem);
            WireAxis(AxisLeft, 名称ToolStripMenuItem1, 字体ToolStripMenuItem2, 刻度ToolStripMenuItem1, 网格ToolStripMenuItem1, 位置ToolStripMenuItem1);
            WireAxis(AxisRight, 名称ToolStripMenuItem2, 字体ToolStripMenuItem3, 刻度ToolStripMenuItem2, 网格ToolStripMenuItem2, 位置ToolStripMenuItem2);
            // Both point items share ShowPoints; the flag picks curves on the left axis (true) or
            // the right axis (false).
            曲线ToolStripMenuItem.Click += (s, e) => ShowPoints(曲线ToolStripMenuItem, true);
            曲线ToolStripMenuItem1.Click += (s, e) => ShowPoints(曲线ToolStripMenuItem1, false);
            重置ToolStripMenuItem.Click += 重置ToolStripMenuItem_Click;
        }

        //一条坐标轴的菜单：名称、字体、刻度下的各项、网格、位置
        private void WireAxis(AxisSetting a, ToolStripMenuItem name, ToolStripMenuItem font, ToolStripMenuItem ticks, ToolStripMenuItem grid, params ToolStripMenuItem[] position)
        {
            // A cancelled InputBox returns an empty string, which SetAxisName ignores, so the name
            // is left unchanged.
            name.Click += (s, e) => SetAxisName(a, Interaction.InputBox("名称", a.Title, a.Name));
            // Falls back on the form's Font, as the drawing code does, so the dialog opens on the
            // font actually in use.
            font.Click += (s, e) => { a.NameFont = PickFont(a.NameFont ?? Font); DrawPlot(); };
            // The setting is toggled from a.Grid and copied onto the check mark, so the two cannot
            // drift apart.
            grid.Click += (s, e) => { a.Grid = grid.Checked = !a.Grid; DrawPlot(); };
            var numbers = new List<ToolStripMenuItem>(position);
            // Sub-items are told apart only by their Text: "字体" and "刻度值" get their own handlers,
            // and every other text becomes a numeric item keyed by that text in AxisValue and
            // SetAxisNumber.
            foreach (ToolStripMenuItem item in ticks.DropDownItems)
            {
                if (item.Text == "字体")
                {
                    item.Click += (s, e) => { a.TickFont = PickFont(a.TickFont ?? Font); DrawPlot(); };
                }
                else if (item.Text == "刻度值")
                {
                    // Starts checked because ShowValues defaults to true.
                    item.Checked = true;
                    item.Click += (s, e) => { a.ShowValues = item.Checked = !a.ShowValues; DrawPlot(); };
                }
                else
                {
                    numbers.Add(item);
                }
            }

            foreach (ToolStripMenuItem item in numbers)
            {
                // Each prompt is prefilled with the value from the last draw, so the user edits
                // what is currently shown.
                item.Click += (s, e) => SetAxisNumber(a, item.Text, Interaction.InputBox(item.Text, a.Title, AxisValue(a, item.Text).ToString()));
            }
        }

        //坐标轴菜单项的当前值
        private double AxisValue(AxisSetting a, string item)
        {
            // Values come from the last drawn result (Lo, Hi, TickStep, TickStart), not from the
            // user fields, which may still be NaN for automatic.
            switch (item)
            {
                case "间距":
                    return a.TickStep;
                case "起始":
                    return a.TickStart;
                case "厚度":
                    return a.Width;
                case "最小值":
                    return a.Lo;
                case "最大值":
                    return a.Hi;
                case "刻度线条数":
                    // Number of intervals between the ends; e.g. Lo 0, Hi 10, TickStep 2 gives 5.
                    return Math.Round((a.Hi - a.Lo) / a.TickStep);
                case "相对于左纵轴":
                    // When unset, the horizontal axis sits on the bottom edge, which is where the
                    // vertical axis's Lo is drawn, so Lo is the matching value.
                    return double.IsNaN(a.Position) ? AxisLeft.Lo : a.Position;
                case "相对于右纵轴":
                    return double.IsNaN(a.Position) ? AxisRight.Lo : a.Position;
                default: //纵轴的位置
                    // When unset, the left axis sits on the left edge (AxisX.Lo) and the right
                    // axis on the right edge (AxisX.Hi).
                    return double.IsNaN(a.Position) ? (a == AxisRight ? AxisX.Hi : AxisX.Lo) : a.Position;
            }
        }

        //按菜单项设置坐标轴的数值并重绘；回答不是数(或取消)、间距厚度条数不为正时不改变，返回false
        public bool SetAxisNumber(AxisSetting a, string item, string answer)
        {
            double v;
            // Spacing, width and count must be positive; ends, start and positions may be any
            // number, including negative.
            bool positive = item == "间距" || item == "厚度" || item == "刻度线条数";
            if (!double.TryParse(answer, out v) || positive && v <= 0d)
            {
                return false;
            }

            switch (item)
            {
                case "间距":
                    a.Step = v;
                    // Count is cleared because a positive Count overrides Step in AxisTicks.
                    a.Count = 0;
                    break;
                case "厚度":
                    a.Width = (float)v;
                    break;
                case "刻度线条数":
                    // Rounded up, e.g. 4.2 gives 5 intervals; Step and Start stay stored but are
                    // ignored while Count is positive.
                    a.Count = (int)Math.Ceiling(v);
                    break;
                case "起始":
                    a.Start = v;
                    a.Count = 0;
                    break;
                case "最小值":
                    a.Min = v;
                    break;
                case "最大值":
                    a.Max = v;
                    break;
                // Any other item text is treated as a position. OnRight is true only for the
                // right-relative item, so the vertical axes' own position items always store
                // false.
                default: //位置
                    a.Position = v;
                    a.OnRight = item == "相对于右纵轴";
                    break;
            }

            DrawPlot();
            return true;
        }

        public void SetAxisName(AxisSetting a, string answer)
        {
            // Empty text, including a cancelled InputBox, keeps the old name.
            if (answer.Length > 0)
            {
                a.Name = answer;
                DrawPlot();
            }
        }

        //字体对话框，取消时返回原字体
        private static Font PickFont(Font now)
        {
            // Returning the old font on cancel lets callers assign the result without checking.
            using (var d = new FontDialog { Font = now })
            {
                return d.ShowDialog() == DialogResult.OK ? d.Font : now;
            }
        }

        /// <summary>
        /// inner and outer choose which colours change; with both true they get the same colour,
        /// and the dialog opens on the inner colour whenever inner is set.
        /// </summary>
        private void SetBackground(bool inner, bool outer)
        {
            using (var d = new ColorDialog { Color = inner ? InnerColor : OuterColor })
            {
                // Cancel returns before any change or redraw.
                if (d.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                InnerColor = inner ? d.Color : InnerColor;
                OuterColor = outer ? d.Color : OuterColor;
            }

            DrawPlot();
        }

        private void 透明背景ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With both transparent, the Clear and the inner fill in DrawPlot leave those pixels
            // fully transparent.
            InnerColor = Color.Transparent;
            OuterColor = Color.Transparent;
            DrawPlot();
        }

        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only these three choices are offered; SavePicture picks the format from the
            // extension the file name ends with.
            using (var d = new SaveFileDialog { Filter = "*.png|*.png|*.bmp|*.bmp|*.jpg|*.jpg" })
            {
                if (d.ShowDialog() == DialogResult.OK)
                {
                    SavePicture(d.FileName);
                }
            }
        }

        //保存绘图区图片，显示标签时把标签画在其所在处，格式按扩展名
        public void SavePicture(string FileName)
        {
            // Works on a new Bitmap made from the displayed image, so merging the legend never
            // alters what the plot box shows.
            using (var bmp = new Bitmap(PictureBox_Plot.Image))
            {
                // The legend is merged only while its menu item is checked and it has an image.
                if (ToolStripMenuItem10.Checked && PictureBox_Label.Image != null)
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        // The offset moves the legend from form coordinates into plot box
                        // coordinates; e.g. legend Left 500 and plot Left 10 put it at x 490.
                        g.DrawImage(PictureBox_Label.Image, PictureBox_Label.Left - PictureBox_Plot.Left, PictureBox_Label.Top - PictureBox_Plot.Top, PictureBox_Label.Image.Width, PictureBox_Label.Image.Height);
                    }
                }

                // The extension is compared in lower case; anything other than .bmp or .jpg,
                // including ".jpeg" or no extension, is saved as PNG.
                string ext = Path.GetExtension(FileName).ToLower();
                bmp.Save(FileName, ext == ".bmp" ? ImageFormat.Bmp : ext == ".jpg" ? ImageFormat.Jpeg : ImageFormat.Png);
            }
        }

        //"宽,高"：改变窗口大小，使绘图区图片为该尺寸
        public bool SetPlotSize(string answer)
        {
            string[] s = answer.Split(',');
            int w, h;
            // Needs exactly two integer parts, both at least 1, e.g. "800,600"; anything else
            // returns false and changes nothing.
            if (s.Length != 2 || !int.TryParse(s[0], out w) || !int.TryParse(s[1], out h) || w < 1 || h < 1)
            {
                return false;
            }

            // Changes the client area by the difference; e.g. a 600x400 box and "800,600" add 200
            // to both width and height. If the box resizes with the form, its SizeChanged handler
            // redraws.
            ClientSize += new Size(w - PictureBox_Plot.Width, h - PictureBox_Plot.Height);
            return true;
        }

        //标签的显示与隐藏
        private void ToolStripMenuItem10_Click(object sender, EventArgs e)
        {
            // The check mark is the stored state; the legend box follows it, and SavePicture reads
            // it.
            ToolStripMenuItem10.Checked = !ToolStripMenuItem10.Checked;
            PictureBox_Label.Visible = ToolStripMenuItem10.Checked;
        }

        private void 文本ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Empty text, which includes a cancelled box, keeps the current title.
            string s = Interaction.InputBox("标题", "标题", Label1.Text);
            if (s.Length > 0)
            {
                Label1.Text = s;
            }
        }

        //显示或隐藏一条纵轴上曲线的点
        private void ShowPoints(ToolStripMenuItem item, bool isLeft)
        {
            // The menu check is the state: every curve on that side gets the check's value,
            // overwriting any per-curve IsShowPoint.
            item.Checked = !item.Checked;
            foreach (ClassDraw c in Curves)
            {
                if (c.IsLeftAxis == isLeft)
                {
                    c.IsShowPoint = item.Checked;
                }
            }

            DrawPlot();
        }

        //各坐标轴回到自动的两端、间距、起始与边上的位置
        private void 重置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the range, tick and position fields are reset; names, fonts, Width, Grid,
            // ShowValues and OnRight keep their values.
            foreach (AxisSetting a in new[] { AxisX, AxisLeft, AxisRight })
            {
                a.Min = a.Max = a.Step = a.Start = a.Position = double.NaN;
                // Count must go back to 0 too, or it would keep overriding the automatic tick
                // spacing.
                a.Count = 0;
            }

            DrawPlot();
        }
    }
}
