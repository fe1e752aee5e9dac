using System;
using System.Drawing;
using System.Windows.Forms;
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
            FormPlotData o = new FormPlotData();
            o.SetPicture(bit);
            o.Show();
        }

        //BitTemp3 原图，BitTemp2 画有曲线的图，BitTemp 显示的图，图片框与图片一样大
        private void SetPicture(Bitmap bit)
        {
            BitTemp3 = bit;
            BitTemp2 = new Bitmap(bit);
            BitTemp = new Bitmap(bit);
            PictureBox_obj.Size = bit.Size;
            PictureBox_obj.Image = BitTemp;
        }

        //按比例缩放图片
        public void Zooms(double factor)
        {
            Size size = new Size(Convert.ToInt32(BitTemp3.Width * factor), Convert.ToInt32(BitTemp3.Height * factor));
            BitTemp3 = new Bitmap(BitTemp3, size);
            BitTemp2 = new Bitmap(BitTemp2, size);
            BitTemp = new Bitmap(BitTemp, size);
            PictureBox_obj.Size = size;
            PictureBox_obj.Image = BitTemp;
        }
    }
}
