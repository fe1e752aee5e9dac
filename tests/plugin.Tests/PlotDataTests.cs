/*
 * Exercises the plot-digitising window that the plotdata command opens. Each test draws a picture
 * with GDI+, saves it to the temp folder, opens it through a Calculator and finds the new
 * FormPlotData among the open forms. Menu clicks and numeric fields stand in for mouse picks. Each
 * test closes its form in finally, so later tests find only their own window. The last test writes
 * a matrix with SaveAsExcelFile and reads it back with NPOI.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using Xunit;

namespace plugin.Tests
{
    public class PlotDataTests
    {
        [Fact]
        public void PlotDataOpensThePictureAndZooms()
        {
            string file = Path.Combine(Path.GetTempPath(), "plotdata_test.png");
            using (var bit = new Bitmap(200, 100))
            {
                bit.Save(file, ImageFormat.Png);
            }
            var c = new Calculator();
            c.Run("plotdata(" + file + ")");
            // plotdata shows the form without blocking, so the newest open instance is the one
            // just created.
            FormPlotData f = Application.OpenForms.OfType<FormPlotData>().Last();
            try
            {
                Assert.True(f.Visible);
                Assert.Equal(new Size(200, 100), f.OriginalBitmap.Size);
                // With no zoom, the picture box matches the bitmap size.
                Assert.Equal(new Size(200, 100), f.PictureBox_obj.Size);
                Assert.Same(f.ShownBitmap, f.PictureBox_obj.Image);

                // a crosshair move shows a new copy and disposes the one it replaces
                Bitmap shown = f.ShownBitmap;
                // Turns on the crosshair; the protected OnMouseMove is reached by reflection to
                // simulate the pointer at (50,40).
                f.MouseShow = 1U;
                typeof(Control).GetMethod("OnMouseMove", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(f.PictureBox_obj, new object[] { new MouseEventArgs(MouseButtons.None, 0, 50, 40, 0) });
                Assert.Same(f.ShownBitmap, f.PictureBox_obj.Image);
                // The vertical crosshair line runs through x=50, so a pixel above the pointer is
                // red.
                Assert.Equal(Color.Red.ToArgb(), f.ShownBitmap.GetPixel(50, 10).ToArgb());
                // Reading Width of a disposed Bitmap throws ArgumentException, which shows the
                // replaced copy was released.
                Assert.Throws<ArgumentException>(() => shown.Width);

                f.ToolStripMenuItem5.PerformClick(); // 110%
                // Zooming scales 200x100 by 1.1, and every bitmap and the picture box follow.
                Assert.Equal(new Size(220, 110), f.OriginalBitmap.Size);
                Assert.Equal(new Size(220, 110), f.CurveBitmap.Size);
                Assert.Equal(new Size(220, 110), f.ShownBitmap.Size);
                Assert.Equal(new Size(220, 110), f.PictureBox_obj.Size);
            }
            finally
            {
                f.Close();
            }

            // A missing file and a file that is not an image both give the same message.
            Assert.Contains("无法打开图片", c.Run("plotdata(" + file + ".missing)"));
            File.WriteAllText(file + ".txt", "no picture");
            Assert.Contains("无法打开图片", c.Run("plotdata(" + file + ".txt)"));
        }

        // a white picture with a blue line from (20,180) to (260,30)
        static FormPlotData Open()
        {
            string file = Path.Combine(Path.GetTempPath(), "plotdata_line.png");
            using (var bit = new Bitmap(300, 200))
            using (var g = Graphics.FromImage(bit))
            {
                g.Clear(Color.White);
                g.DrawLine(Pens.Blue, 20, 180, 260, 30);
                bit.Save(file, ImageFormat.Png);
            }
            new Calculator().Run("plotdata(" + file + ")");
            return Application.OpenForms.OfType<FormPlotData>().Last();
        }

        /// <summary>
        /// Typing coordinates and then clicking the menu item picks a point without using the
        /// mouse.
        /// </summary>
        static void Click(FormPlotData f, ToolStripMenuItem item, int x, int y)
        {
            f.NumericUpDown_x3.Value = x;
            f.NumericUpDown_y3.Value = y;
            item.PerformClick();
        }

        [Fact]
        public void RegionTakesOnePointAColumnOfThePickedColour()
        {
            FormPlotData f = Open();
            try
            {
                f.Label_Color.BackColor = Color.Blue;
                f.取值区域ToolStripMenuItem.PerformClick();
                // Start and end are given in reverse order and still bound a region around the
                // whole line.
                Click(f, f.起点ToolStripMenuItem, 280, 190);
                Click(f, f.终点ToolStripMenuItem, 10, 10);
                f.ToolStripMenuItem16.PerformClick();
                var rows = f.ListView_data.Items.Cast<ListViewItem>().ToList();
                // There is one row per column from x=20 to x=260, 241 in all, each holding index,
                // x and y.
                Assert.Equal(241, rows.Count);
                Assert.Equal(new[] { "0", "20", "180" }, rows[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal(new[] { "240", "260", "30" }, rows[240].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                // At x=140 the line is halfway along: 180 - 150*120/240 = 105, and rounding allows
                // one pixel either side.
                Assert.InRange(int.Parse(rows[120].SubItems[2].Text), 104, 106); // x=140, y=105 on the line
                // Search_X reads -1 afterwards.
                Assert.Equal(-1, f.Search_X);

                f.ListView_data.Items.Clear(); // a colour the region does not hold adds nothing
                f.Label_Color.BackColor = Color.Red;
                f.ToolStripMenuItem16.PerformClick();
                Assert.Empty(f.ListView_data.Items);
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void MoveUpSwapsRowsAndPolylineSwitchesTheCurve()
        {
            FormPlotData f = Open();
            try
            {
                Click(f, f.取点ToolStripMenuItem, 20, 180);
                Click(f, f.取点ToolStripMenuItem, 150, 30);
                Click(f, f.取点ToolStripMenuItem, 280, 180);
                // Row 2 is deselected so that only row 1 moves.
                f.ListView_data.Items[2].Selected = false;
                f.ListView_data.Items[1].Selected = true;
                f.上移ToolStripMenuItem.PerformClick();
                var rows = f.ListView_data.Items.Cast<ListViewItem>().Select(r => r.Text + "," + r.SubItems[1].Text + "," + r.SubItems[2].Text);
                // Moving up swaps the coordinates of rows 0 and 1 while the index column stays
                // 0,1,2, and the selection follows to row 0.
                Assert.Equal(new[] { "0,150,30", "1,20,180", "2,280,180" }, rows);
                Assert.Equal(0, f.ListView_data.SelectedItems.Cast<ListViewItem>().Single().Index);
                // rows is a deferred query, so the next assert reads the list again and shows that
                // moving the top row up changes nothing.
                f.上移ToolStripMenuItem.PerformClick();
                Assert.Equal(new[] { "0,150,30", "1,20,180", "2,280,180" }, rows);

                // 折线 -> 曲线: DrawLines, so the middle of the segment (150,30)-(20,180) is drawn
                f.折线ToolStripMenuItem.PerformClick();
                Assert.Equal("曲线", f.折线ToolStripMenuItem.Text);
                // (85,105) is the midpoint of the segment (150,30)-(20,180), so it lies on a
                // straight line between them.
                Assert.Equal(Color.Blue.ToArgb(), f.CurveBitmap.GetPixel(85, 105).ToArgb());
                f.折线ToolStripMenuItem.PerformClick();
                Assert.Equal("折线", f.折线ToolStripMenuItem.Text);
                // After switching back, that pixel is no longer blue.
                Assert.NotEqual(Color.Blue.ToArgb(), f.CurveBitmap.GetPixel(85, 105).ToArgb());
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void SaveAsExcelFileWritesOneSheetPerMatrix()
        {
            string file = Path.Combine(Path.GetTempPath(), "plotdata_test.xls");
            var c = new Calculator();
            c.Run("a=[1,2;3,4.5]");
            int[] sheets = { c.Form.GetMathIndex("a") };
            int[] none = null;
            // Only the first array lists matrix indices; the other two are passed as null.
            c.Form.SaveAsExcelFile(file, ref sheets, ref none, ref none);
            using (var fs = File.OpenRead(file))
            {
                // The sheet is named after the matrix.
                var sheet = new HSSFWorkbook(fs).GetSheet("a");
                Assert.Equal(4.5, sheet.GetRow(1).GetCell(1).NumericCellValue);
                Assert.Equal(2, sheet.GetRow(0).GetCell(1).NumericCellValue);
                // LastRowNum is zero-based, so 1 means two rows.
                Assert.Equal(1, sheet.LastRowNum);
            }
        }
    }
}
