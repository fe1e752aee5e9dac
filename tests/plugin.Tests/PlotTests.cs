/*
 * Checks the plotting window opened by plot and plotyy. Each test runs the command, pumps messages
 * until the form appears, then reads the curves, the axes and the rendered bitmap in the picture
 * box. Rows turns the bitmap into a vertical pixel span for one colour, which lets tests compare
 * how tall each curve is drawn. Menu commands are driven through PerformClick or through
 * SetAxisNumber and SetPlotSize, whose return values tell whether the typed answer was accepted.
 */
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace plugin.Tests
{
    public class PlotTests
    {
        // Pumps the message loop until the 24 ms timer has shown the plot window.
        private static FormDrawNew Shown(Calculator c)
        {
            // Gives up after 200 rounds of 10 ms.
            for (int i = 0; i < 200 && !c.Form.FormToShow.Visible; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            var f = Application.OpenForms.OfType<FormDrawNew>().Single(o => o == c.Form.FormToShow);
            // One more pump lets a pending repaint finish before the test reads the image.
            Application.DoEvents();
            return f;
        }

        // Top and bottom rows holding pixels of the colour, or (-1, -1) when none.
        private static int[] Rows(Bitmap b, Color col)
        {
            int first = -1, last = -1;
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                    if (b.GetPixel(x, y).ToArgb() == col.ToArgb())
                    {
                        if (first < 0) first = y;
                        last = y;
                        // One match is enough for a row, so the scan moves on to the next row.
                        break;
                    }
            return new[] { first, last };
        }

        [Fact]
        public void PlotDrawsTheCurveFollowsTheSizeAndCloses()
        {
            var c = new Calculator();
            c.Run("x=[0,1,2,3,4]", "y1=[0,1,4,9,16]", "plot(x,y1)");
            var f = Shown(c);
            Assert.True(f.Curves[0].IsLeftAxis);
            // A non-negative top row means the curve's colour appears in the image.
            Assert.True(Rows((Bitmap)f.PictureBox_Plot.Image, f.Curves[0].LineColor.Color)[0] >= 0);

            f.Size = new Size(500, 400);
            Application.DoEvents();
            // The image is redrawn to the new picture-box size.
            Assert.Equal(f.PictureBox_Plot.Size, f.PictureBox_Plot.Image.Size);

            f.Button_Close.PerformClick();
            Application.DoEvents();
            // Closing removes the form from OpenForms.
            Assert.DoesNotContain(f, Application.OpenForms.OfType<FormDrawNew>());
        }

        [Fact]
        public void PlotyyPutsTheLastCurveOnItsOwnRightAxis()
        {
            var c = new Calculator();
            c.Run("x=[0,1,2,3,4]", "y1=[0,1,4,9,16]", "y2=[10,8,6,4,2]", "plotyy(x,y1,x,y2)");
            var f = Shown(c);
            Assert.True(f.Curves[0].IsLeftAxis);
            Assert.False(f.Curves[1].IsLeftAxis);
            // The right axis takes the name of the last y variable.
            Assert.Equal("y2", f.AxisRightName);
            var b = (Bitmap)f.PictureBox_Plot.Image;
            int[] r1 = Rows(b, f.Curves[0].LineColor.Color);
            int[] r2 = Rows(b, f.Curves[1].LineColor.Color);
            Assert.True(r1[0] >= 0 && r2[0] >= 0);
            // y2 spans its own axis (2 to 10) from bottom to top; y1 fills only part of the left one.
            Assert.True(r2[1] - r2[0] > r1[1] - r1[0], $"y1 rows {r1[0]}-{r1[1]}, y2 rows {r2[0]}-{r2[1]}");
            f.Close();
        }

        [Fact]
        public void MenuSetsTheLeftAxisEndsPointsGridAndSavesThePicture()
        {
            var c = new Calculator();
            c.Run("x=[0,1,2,3,4]", "y=[0,1,4,9,16]", "plot(x,y)");
            var f = Shown(c);
            Color line = f.Curves[0].LineColor.Color;
            // bottom sits 50 pixels above the lower edge of the picture box and serves as the low
            // end of the span in the assertion below.
            int bottom = f.PictureBox_Plot.Height - 50;
            int top = Rows((Bitmap)f.PictureBox_Plot.Image, line)[0];

            // 左纵轴 → 刻度 → 最大值 = 40: y = 16 now reaches under half the height.
            Assert.True(f.SetAxisNumber(f.AxisLeft, "最大值", "40"));
            int fixedTop = Rows((Bitmap)f.PictureBox_Plot.Image, line)[0];
            Assert.True(fixedTop > (40 + bottom) / 2, $"curve top {top} -> {fixedTop}");
            // A top of 40 gives a tick step of 10.
            Assert.Equal(10, f.AxisLeft.TickStep);

            f.网格ToolStripMenuItem1.PerformClick();
            f.Curves[0].PointIsFill = true;
            f.曲线ToolStripMenuItem.PerformClick();
            var b = (Bitmap)f.PictureBox_Plot.Image;
            // Grid lines are drawn light grey, and after clicking the 曲线 item the filled points
            // appear in the point brush's colour.
            Assert.True(Rows(b, Color.LightGray)[0] >= 0);
            Assert.True(Rows(b, ((SolidBrush)f.Curves[0].PointBrush).Color)[0] >= 0);

            // The size answer is given as width,height, and the saved file takes that size.
            Assert.True(f.SetPlotSize("300,200"));
            Application.DoEvents();
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "plot_test.png");
            f.SavePicture(file);
            using (var saved = new Bitmap(file))
            {
                Assert.Equal(new Size(300, 200), saved.Size);
            }

            f.重置ToolStripMenuItem.PerformClick();
            // Reset drops the fixed 40 and goes back to the automatic top of 20 for data reaching
            // 16.
            Assert.Equal(20, f.AxisLeft.Hi);
            f.Close();
        }

        [Fact]
        public void MenuAnswersThatAreNotNumbersChangeNothing()
        {
            var c = new Calculator();
            c.Run("x=[0,1,2,3,4]", "y=[0,1,4,9,16]", "plot(x,y)");
            var f = Shown(c);
            Image before = f.PictureBox_Plot.Image;
            // Each rejected answer returns false: text that is not a number, a zero spacing, and a
            // size without a height.
            Assert.False(f.SetAxisNumber(f.AxisLeft, "最大值", "abc"));
            Assert.False(f.SetAxisNumber(f.AxisX, "间距", "0"));
            Assert.False(f.SetPlotSize("300"));
            // The same Image object shows that nothing was redrawn.
            Assert.Same(before, f.PictureBox_Plot.Image);
            f.Close();
        }

        [Fact]
        public void PlotArgumentErrors()
        {
            var c = new Calculator();
            c.Run("x=[0,1,2]");
            // plot rejects three arguments.
            Assert.Contains("参数个数有误", c.Run("plot(x,x,x)"));
            // The unknown second argument is reported by its position.
            Assert.Contains("第2非矩阵变量", c.Run("plotyy(x,nosuch)"));
            // Neither failed command prepared a window.
            Assert.Null(c.Form.FormToShow);
        }
    }
}
