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
            FormPlotData f = Application.OpenForms.OfType<FormPlotData>().Last();
            try
            {
                Assert.True(f.Visible);
                Assert.Equal(new Size(200, 100), f.BitTemp3.Size);
                Assert.Equal(new Size(200, 100), f.PictureBox_obj.Size);
                Assert.Same(f.BitTemp, f.PictureBox_obj.Image);

                f.ToolStripMenuItem5.PerformClick(); // 110%
                Assert.Equal(new Size(220, 110), f.BitTemp3.Size);
                Assert.Equal(new Size(220, 110), f.BitTemp2.Size);
                Assert.Equal(new Size(220, 110), f.BitTemp.Size);
                Assert.Equal(new Size(220, 110), f.PictureBox_obj.Size);
            }
            finally
            {
                f.Close();
            }

            Assert.Contains("无法打开图片", c.Run("plotdata(" + file + ".missing)"));
            File.WriteAllText(file + ".txt", "no picture");
            Assert.Contains("无法打开图片", c.Run("plotdata(" + file + ".txt)"));
        }

        [Fact]
        public void SaveAsExcelFileWritesOneSheetPerMatrix()
        {
            string file = Path.Combine(Path.GetTempPath(), "plotdata_test.xls");
            var c = new Calculator();
            c.Run("a=[1,2;3,4.5]");
            int[] sheets = { c.Form.GetMathIndex("a") };
            int[] none = null;
            c.Form.SaveAsExcelFile(file, ref sheets, ref none, ref none);
            using (var fs = File.OpenRead(file))
            {
                var sheet = new HSSFWorkbook(fs).GetSheet("a");
                Assert.Equal(4.5, sheet.GetRow(1).GetCell(1).NumericCellValue);
                Assert.Equal(2, sheet.GetRow(0).GetCell(1).NumericCellValue);
                Assert.Equal(1, sheet.LastRowNum);
            }
        }
    }
}
