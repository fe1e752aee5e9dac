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
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
