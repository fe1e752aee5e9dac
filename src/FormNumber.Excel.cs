/*
 * Writes chosen matrix variables of the calculator window to a new .xls workbook through NPOI's
 * HSSF model. Each index in Sheets selects an entry of Math1, which becomes one sheet named after
 * that matrix, with one spreadsheet row per matrix row and one cell per element.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace plugin
{
    public partial class FormNumber : Form
    {
        //把序号在Sheets中的矩阵变量保存为xls文件，每个矩阵一页，页名为矩阵名；a、b 不用(取数窗口传入Nothing)
        public void SaveAsExcelFile(string FileName, ref int[] Sheets, ref int[] a, ref int[] b)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            foreach (int k in Sheets)
            {
                ISheet sheet = book.CreateSheet(Math1[k].Name);
                double[,] K = Math1[k].K1;
                for (int i = 0; i < K.GetLength(0); i++)
                {
                    IRow row = sheet.CreateRow(i);
                    for (int j = 0; j < K.GetLength(1); j++)
                    {
                        row.CreateCell(j).SetCellValue(K[i, j]);
                    }
                }
            }
            // FileMode.Create replaces any existing file of that name, and the workbook is written
            // only after every sheet has been built.
            using (FileStream fs = new FileStream(FileName, FileMode.Create))
            {
                book.Write(fs);
            }
        }
    }
}
