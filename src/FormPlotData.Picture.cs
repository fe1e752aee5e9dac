/*
 * Opens an image file in a new plot-data window and handles several of its menu commands. The
 * picture is kept as three bitmaps: the original, one with curves drawn on it, and the one
 * displayed. Zooming rescales all three together. Other handlers swap list rows, toggle the
 * curve-style text and scan the original image for the picked colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using plugin.My;

namespace plugin
{
    public partial class FormPlotData : Form
    {
        //打开图片并显示窗口；文件不存在或不是图片时在计算窗口显示信息
        public static void OpenPicture(string FileName)
        {
            Bitmap bit;
            try
            {
                //复制为32位图，以便在上面画线(索引色的图片不能取Graphics)，也不锁住文件
                using (Image img = Image.FromFile(FileName))
                {
                    bit = new Bitmap(img);
                }
            }
            catch (Exception)
            {
                MyProject.Forms.FormNumber.DispContant("无法打开图片:" + FileName);
                return;
            }
            FormPlotData form = new FormPlotData();
            form.SetPicture(bit);
            form.Show();
        }

        //OriginalBitmap 原图，CurveBitmap 画有曲线的图，ShownBitmap 显示的图，图片框与图片一样大
        private void SetPicture(Bitmap bit)
        {
            // OriginalBitmap keeps the passed bitmap itself while the other two are copies, so
            // drawing on CurveBitmap or ShownBitmap leaves the original pixels intact.
            OriginalBitmap = bit;
            CurveBitmap = new Bitmap(bit);
            ShownBitmap = new Bitmap(bit);
            PictureBox_obj.Size = bit.Size;
            PictureBox_obj.Image = ShownBitmap;
        }

        //按比例缩放图片
        public void Zooms(double factor)
        {
            // Convert.ToInt32 rounds half to even, so a 201×100 image at factor 0.5 becomes
            // 100×50; each call scales the current bitmaps, so two 0.5 zooms give a quarter of the
            // size.
            Size size = new Size(Convert.ToInt32(OriginalBitmap.Width * factor), Convert.ToInt32(OriginalBitmap.Height * factor));
            OriginalBitmap = new Bitmap(OriginalBitmap, size);
            CurveBitmap = new Bitmap(CurveBitmap, size);
            ShownBitmap = new Bitmap(ShownBitmap, size);
            PictureBox_obj.Size = size;
            PictureBox_obj.Image = ShownBitmap;
        }

        //上移：选中行与上一行交换x、y，序号不变，选中随该点上移；第一行不动
        private void 上移ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A selected row is required; only columns 1 and 2 (x and y) swap, so column 0 keeps
            // each row's number.
            int index = this.ListView_data.SelectedItems[0].Index;
            if (index > 0)
            {
                ListViewItem item = this.ListView_data.Items[index];
                ListViewItem up = this.ListView_data.Items[index - 1];
                string x = up.SubItems[1].Text;
                string y = up.SubItems[2].Text;
                up.SubItems[1].Text = item.SubItems[1].Text;
                up.SubItems[2].Text = item.SubItems[2].Text;
                item.SubItems[1].Text = x;
                item.SubItems[2].Text = y;
                item.Selected = false;
                up.Selected = true;
            }
        }

        //文字为"折线"时绘制曲线用DrawCurve，为"曲线"时用DrawLines；切换后有两点以上即重画
        private void 折线ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Operators.CompareString(this.折线ToolStripMenuItem.Text, "折线", false) == 0)
            {
                this.折线ToolStripMenuItem.Text = "曲线";
            }
            else
            {
                this.折线ToolStripMenuItem.Text = "折线";
            }
            // A redraw needs at least two points; with fewer, only the text toggles.
            if (this.ListView_data.Items.Count > 1)
            {
                this.绘制曲线ToolStripMenuItem_Click(null, null);
            }
        }

        //区域取值：在起点、终点之间的区域内逐列(从左到右)在原图中自上而下找第一个拾取颜色的像素，按取点加入列表
        private void ToolStripMenuItem16_Click(object sender, EventArgs e)
        {
            // ToArgb includes alpha, so a pixel matches only when it is exactly the picked colour.
            // Search_X doubles as the loop variable, and the start and end points must lie inside
            // OriginalBitmap or GetPixel throws.
            int color = this.Label_Color.BackColor.ToArgb();
            int y1 = Math.Min(this.Start_y, this.End_y);
            int y2 = Math.Max(this.Start_y, this.End_y);
            for (this.Search_X = Math.Min(this.Start_x, this.End_x); this.Search_X <= Math.Max(this.Start_x, this.End_x); this.Search_X++)
            {
                for (int y = y1; y <= y2; y++)
                {
                    // Breaking at the first match means each column adds at most one point, its
                    // topmost; a rectangle spanning x = 10…12 adds up to three points through 取点.
                    if (this.OriginalBitmap.GetPixel(this.Search_X, y).ToArgb() == color)
                    {
                        this.NumericUpDown_x3.Value = this.Search_X;
                        this.NumericUpDown_y3.Value = y;
                        this.取点ToolStripMenuItem_Click(null, null);
                        break;
                    }
                }
            }
            this.Search_X = -1;
        }
    }
}
