using System;
using System.Windows.Forms;

namespace plugin
{
    public partial class FormNumber : Form
    {
        private bool GetNumber(string f, ref long[] A)
        {
            throw new NotImplementedException("issue 3");
        }

        private int IsPrimeNumber(long n)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
