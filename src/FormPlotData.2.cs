using System;
using System.Windows.Forms;

namespace plugin
{
    public partial class FormPlotData : Form
    {
        public void Zooms(double factor)
        {
            throw new NotImplementedException("issue 7");
        }
    }
}
