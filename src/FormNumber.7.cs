using System;
using System.Windows.Forms;

namespace plugin
{
    public partial class FormNumber : Form
    {
        public void SaveAsExcelFile(string FileName, ref int[] Sheets, ref int[] a, ref int[] b)
        {
            throw new NotImplementedException("issue 7");
        }
    }
}
