using Microsoft.VisualBasic.CompilerServices;

namespace plugin
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class FormDrawNew : global::System.Windows.Forms.Form
    {
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new global::System.ComponentModel.Container();
            Label1 = new global::System.Windows.Forms.Label();
            Button_Close = new global::System.Windows.Forms.Button();
            Button_Max = new global::System.Windows.Forms.Button();
            Button_Min = new global::System.Windows.Forms.Button();
            PictureBox_Plot = new global::System.Windows.Forms.PictureBox();
            ContextMenuStrip1 = new global::System.Windows.Forms.ContextMenuStrip(components);
            背景ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            内景ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            外景ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            内外景ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            透明背景ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            保存ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem11 = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem10 = new global::System.Windows.Forms.ToolStripMenuItem();
            标题ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            文本ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            字体ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            横轴ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            名称ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            字体ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            刻度ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            间距ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem4 = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem9 = new global::System.Windows.Forms.ToolStripMenuItem();
            最小值ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            最大值ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            刻度值ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            刻度线条数ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            位置ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            相对于左纵轴ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            相对于右纵轴ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            网格ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            左纵轴ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            名称ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            字体ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            刻度ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            间距ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem5 = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem8 = new global::System.Windows.Forms.ToolStripMenuItem();
            最小值ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            最大值ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            刻度值ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            刻度线条数ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            位置ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            网格ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            曲线ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            右纵轴ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            名称ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            字体ToolStripMenuItem3 = new global::System.Windows.Forms.ToolStripMenuItem();
            刻度ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem3 = new global::System.Windows.Forms.ToolStripMenuItem();
            间距ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem6 = new global::System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem7 = new global::System.Windows.Forms.ToolStripMenuItem();
            最小值ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            最大值ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            刻度值ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            刻度线条数ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            位置ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            网格ToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            曲线ToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            重置ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            PictureBox_Label = new global::System.Windows.Forms.PictureBox();
            ((global::System.ComponentModel.ISupportInitialize)PictureBox_Plot).BeginInit();
            ContextMenuStrip1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)PictureBox_Label).BeginInit();
            SuspendLayout();
            Label1.AutoSize = true;
            Label1.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Label1.Font = new global::System.Drawing.Font("微软雅黑", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(134));
            Label1.ForeColor = global::System.Drawing.Color.Black;
            Label1.Location = new global::System.Drawing.Point(12, 9);
            Label1.Name = "Label1";
            Label1.Size = new global::System.Drawing.Size(106, 21);
            Label1.TabIndex = 2;
            Label1.Text = "二维曲线绘制";
            Button_Close.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            Button_Close.FlatAppearance.BorderSize = 0;
            Button_Close.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.RosyBrown;
            Button_Close.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.DarkGray;
            Button_Close.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Button_Close.Font = new global::System.Drawing.Font("微软雅黑", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(134));
            Button_Close.Location = new global::System.Drawing.Point(660, 0);
            Button_Close.Name = "Button_Close";
            Button_Close.Size = new global::System.Drawing.Size(40, 40);
            Button_Close.TabIndex = 7;
            Button_Close.UseVisualStyleBackColor = true;
            Button_Max.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            Button_Max.FlatAppearance.BorderSize = 0;
            Button_Max.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.RosyBrown;
            Button_Max.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.DarkGray;
            Button_Max.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Button_Max.Font = new global::System.Drawing.Font("微软雅黑", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(134));
            Button_Max.Location = new global::System.Drawing.Point(620, 0);
            Button_Max.Name = "Button_Max";
            Button_Max.Size = new global::System.Drawing.Size(40, 40);
            Button_Max.TabIndex = 8;
            Button_Max.UseVisualStyleBackColor = true;
            Button_Min.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            Button_Min.FlatAppearance.BorderSize = 0;
            Button_Min.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.RosyBrown;
            Button_Min.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.DarkGray;
            Button_Min.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Button_Min.Font = new global::System.Drawing.Font("微软雅黑", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(134));
            Button_Min.Location = new global::System.Drawing.Point(580, 0);
            Button_Min.Name = "Button_Min";
            Button_Min.Size = new global::System.Drawing.Size(40, 40);
            Button_Min.TabIndex = 9;
            Button_Min.UseVisualStyleBackColor = true;
            PictureBox_Plot.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            PictureBox_Plot.ContextMenuStrip = ContextMenuStrip1;
            PictureBox_Plot.Location = new global::System.Drawing.Point(0, 40);
            PictureBox_Plot.Name = "PictureBox_Plot";
            PictureBox_Plot.Size = new global::System.Drawing.Size(700, 560);
            PictureBox_Plot.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            PictureBox_Plot.TabIndex = 10;
            PictureBox_Plot.TabStop = false;
            ContextMenuStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] { 背景ToolStripMenuItem, 保存ToolStripMenuItem, ToolStripMenuItem11, ToolStripMenuItem10, 标题ToolStripMenuItem, 横轴ToolStripMenuItem, 左纵轴ToolStripMenuItem, 右纵轴ToolStripMenuItem, 重置ToolStripMenuItem });
            ContextMenuStrip1.Name = "ContextMenuStrip1";
            ContextMenuStrip1.Size = new global::System.Drawing.Size(125, 202);
            背景ToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { 内景ToolStripMenuItem, 外景ToolStripMenuItem, 内外景ToolStripMenuItem, 透明背景ToolStripMenuItem });
            背景ToolStripMenuItem.Name = "背景ToolStripMenuItem";
            背景ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            背景ToolStripMenuItem.Text = "背景";
            内景ToolStripMenuItem.Name = "内景ToolStripMenuItem";
            内景ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            内景ToolStripMenuItem.Text = "内景";
            外景ToolStripMenuItem.Name = "外景ToolStripMenuItem";
            外景ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            外景ToolStripMenuItem.Text = "外景";
            内外景ToolStripMenuItem.Name = "内外景ToolStripMenuItem";
            内外景ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            内外景ToolStripMenuItem.Text = "内外景";
            透明背景ToolStripMenuItem.Name = "透明背景ToolStripMenuItem";
            透明背景ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            透明背景ToolStripMenuItem.Text = "透明背景";
            保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            保存ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            保存ToolStripMenuItem.Text = "保存";
            ToolStripMenuItem11.Name = "ToolStripMenuItem11";
            ToolStripMenuItem11.Size = new global::System.Drawing.Size(124, 22);
            ToolStripMenuItem11.Text = "尺寸";
            ToolStripMenuItem10.Name = "ToolStripMenuItem10";
            ToolStripMenuItem10.Size = new global::System.Drawing.Size(124, 22);
            ToolStripMenuItem10.Text = "标签";
            标题ToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { 文本ToolStripMenuItem, 字体ToolStripMenuItem });
            标题ToolStripMenuItem.Name = "标题ToolStripMenuItem";
            标题ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            标题ToolStripMenuItem.Text = "标题";
            文本ToolStripMenuItem.Name = "文本ToolStripMenuItem";
            文本ToolStripMenuItem.Size = new global::System.Drawing.Size(100, 22);
            文本ToolStripMenuItem.Text = "文本";
            字体ToolStripMenuItem.Name = "字体ToolStripMenuItem";
            字体ToolStripMenuItem.Size = new global::System.Drawing.Size(100, 22);
            字体ToolStripMenuItem.Text = "字体";
            横轴ToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { 名称ToolStripMenuItem, 字体ToolStripMenuItem1, 刻度ToolStripMenuItem, 位置ToolStripMenuItem, 网格ToolStripMenuItem });
            横轴ToolStripMenuItem.Name = "横轴ToolStripMenuItem";
            横轴ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            横轴ToolStripMenuItem.Text = "横轴";
            名称ToolStripMenuItem.Name = "名称ToolStripMenuItem";
            名称ToolStripMenuItem.Size = new global::System.Drawing.Size(100, 22);
            名称ToolStripMenuItem.Text = "名称";
            字体ToolStripMenuItem1.Name = "字体ToolStripMenuItem1";
            字体ToolStripMenuItem1.Size = new global::System.Drawing.Size(100, 22);
            字体ToolStripMenuItem1.Text = "字体";
            刻度ToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { ToolStripMenuItem1, 间距ToolStripMenuItem, ToolStripMenuItem4, ToolStripMenuItem9, 最小值ToolStripMenuItem, 最大值ToolStripMenuItem, 刻度值ToolStripMenuItem, 刻度线条数ToolStripMenuItem2 });
            刻度ToolStripMenuItem.Name = "刻度ToolStripMenuItem";
            刻度ToolStripMenuItem.Size = new global::System.Drawing.Size(100, 22);
            刻度ToolStripMenuItem.Text = "刻度";
            ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            ToolStripMenuItem1.Size = new global::System.Drawing.Size(136, 22);
            ToolStripMenuItem1.Text = "字体";
            间距ToolStripMenuItem.Name = "间距ToolStripMenuItem";
            间距ToolStripMenuItem.Size = new global::System.Drawing.Size(136, 22);
            间距ToolStripMenuItem.Text = "间距";
            ToolStripMenuItem4.Name = "ToolStripMenuItem4";
            ToolStripMenuItem4.Size = new global::System.Drawing.Size(136, 22);
            ToolStripMenuItem4.Text = "起始";
            ToolStripMenuItem9.Name = "ToolStripMenuItem9";
            ToolStripMenuItem9.Size = new global::System.Drawing.Size(136, 22);
            ToolStripMenuItem9.Text = "厚度";
            最小值ToolStripMenuItem.Name = "最小值ToolStripMenuItem";
            最小值ToolStripMenuItem.Size = new global::System.Drawing.Size(136, 22);
            最小值ToolStripMenuItem.Text = "最小值";
            最大值ToolStripMenuItem.Name = "最大值ToolStripMenuItem";
            最大值ToolStripMenuItem.Size = new global::System.Drawing.Size(136, 22);
            最大值ToolStripMenuItem.Text = "最大值";
            刻度值ToolStripMenuItem.Name = "刻度值ToolStripMenuItem";
            刻度值ToolStripMenuItem.Size = new global::System.Drawing.Size(136, 22);
            刻度值ToolStripMenuItem.Text = "刻度值";
            刻度线条数ToolStripMenuItem2.Name = "刻度线条数ToolStripMenuItem2";
            刻度线条数ToolStripMenuItem2.Size = new global::System.Drawing.Size(136, 22);
            刻度线条数ToolStripMenuItem2.Text = "刻度线条数";
            位置ToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { 相对于左纵轴ToolStripMenuItem, 相对于右纵轴ToolStripMenuItem });
            位置ToolStripMenuItem.Name = "位置ToolStripMenuItem";
            位置ToolStripMenuItem.Size = new global::System.Drawing.Size(100, 22);
            位置ToolStripMenuItem.Text = "位置";
            相对于左纵轴ToolStripMenuItem.Name = "相对于左纵轴ToolStripMenuItem";
            相对于左纵轴ToolStripMenuItem.Size = new global::System.Drawing.Size(148, 22);
            相对于左纵轴ToolStripMenuItem.Text = "相对于左纵轴";
            相对于右纵轴ToolStripMenuItem.Name = "相对于右纵轴ToolStripMenuItem";
            相对于右纵轴ToolStripMenuItem.Size = new global::System.Drawing.Size(148, 22);
            相对于右纵轴ToolStripMenuItem.Text = "相对于右纵轴";
            网格ToolStripMenuItem.Name = "网格ToolStripMenuItem";
            网格ToolStripMenuItem.Size = new global::System.Drawing.Size(100, 22);
            网格ToolStripMenuItem.Text = "网格";
            左纵轴ToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { 名称ToolStripMenuItem1, 字体ToolStripMenuItem2, 刻度ToolStripMenuItem1, 位置ToolStripMenuItem1, 网格ToolStripMenuItem1, 曲线ToolStripMenuItem });
            左纵轴ToolStripMenuItem.Name = "左纵轴ToolStripMenuItem";
            左纵轴ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            左纵轴ToolStripMenuItem.Text = "左纵轴";
            名称ToolStripMenuItem1.Name = "名称ToolStripMenuItem1";
            名称ToolStripMenuItem1.Size = new global::System.Drawing.Size(100, 22);
            名称ToolStripMenuItem1.Text = "名称";
            字体ToolStripMenuItem2.Name = "字体ToolStripMenuItem2";
            字体ToolStripMenuItem2.Size = new global::System.Drawing.Size(100, 22);
            字体ToolStripMenuItem2.Text = "字体";
            刻度ToolStripMenuItem1.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { ToolStripMenuItem2, 间距ToolStripMenuItem1, ToolStripMenuItem5, ToolStripMenuItem8, 最小值ToolStripMenuItem1, 最大值ToolStripMenuItem1, 刻度值ToolStripMenuItem1, 刻度线条数ToolStripMenuItem1 });
            刻度ToolStripMenuItem1.Name = "刻度ToolStripMenuItem1";
            刻度ToolStripMenuItem1.Size = new global::System.Drawing.Size(100, 22);
            刻度ToolStripMenuItem1.Text = "刻度";
            ToolStripMenuItem2.Name = "ToolStripMenuItem2";
            ToolStripMenuItem2.Size = new global::System.Drawing.Size(136, 22);
            ToolStripMenuItem2.Text = "字体";
            间距ToolStripMenuItem1.Name = "间距ToolStripMenuItem1";
            间距ToolStripMenuItem1.Size = new global::System.Drawing.Size(136, 22);
            间距ToolStripMenuItem1.Text = "间距";
            ToolStripMenuItem5.Name = "ToolStripMenuItem5";
            ToolStripMenuItem5.Size = new global::System.Drawing.Size(136, 22);
            ToolStripMenuItem5.Text = "起始";
            ToolStripMenuItem8.Name = "ToolStripMenuItem8";
            ToolStripMenuItem8.Size = new global::System.Drawing.Size(136, 22);
            ToolStripMenuItem8.Text = "厚度";
            最小值ToolStripMenuItem1.Name = "最小值ToolStripMenuItem1";
            最小值ToolStripMenuItem1.Size = new global::System.Drawing.Size(136, 22);
            最小值ToolStripMenuItem1.Text = "最小值";
            最大值ToolStripMenuItem1.Name = "最大值ToolStripMenuItem1";
            最大值ToolStripMenuItem1.Size = new global::System.Drawing.Size(136, 22);
            最大值ToolStripMenuItem1.Text = "最大值";
            刻度值ToolStripMenuItem1.Name = "刻度值ToolStripMenuItem1";
            刻度值ToolStripMenuItem1.Size = new global::System.Drawing.Size(136, 22);
            刻度值ToolStripMenuItem1.Text = "刻度值";
            刻度线条数ToolStripMenuItem1.Name = "刻度线条数ToolStripMenuItem1";
            刻度线条数ToolStripMenuItem1.Size = new global::System.Drawing.Size(136, 22);
            刻度线条数ToolStripMenuItem1.Text = "刻度线条数";
            位置ToolStripMenuItem1.Name = "位置ToolStripMenuItem1";
            位置ToolStripMenuItem1.Size = new global::System.Drawing.Size(100, 22);
            位置ToolStripMenuItem1.Text = "位置";
            网格ToolStripMenuItem1.Name = "网格ToolStripMenuItem1";
            网格ToolStripMenuItem1.Size = new global::System.Drawing.Size(100, 22);
            网格ToolStripMenuItem1.Text = "网格";
            曲线ToolStripMenuItem.Name = "曲线ToolStripMenuItem";
            曲线ToolStripMenuItem.Size = new global::System.Drawing.Size(100, 22);
            曲线ToolStripMenuItem.Text = "曲线";
            右纵轴ToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { 名称ToolStripMenuItem2, 字体ToolStripMenuItem3, 刻度ToolStripMenuItem2, 位置ToolStripMenuItem2, 网格ToolStripMenuItem2, 曲线ToolStripMenuItem1 });
            右纵轴ToolStripMenuItem.Name = "右纵轴ToolStripMenuItem";
            右纵轴ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            右纵轴ToolStripMenuItem.Text = "右纵轴";
            名称ToolStripMenuItem2.Name = "名称ToolStripMenuItem2";
            名称ToolStripMenuItem2.Size = new global::System.Drawing.Size(100, 22);
            名称ToolStripMenuItem2.Text = "名称";
            字体ToolStripMenuItem3.Name = "字体ToolStripMenuItem3";
            字体ToolStripMenuItem3.Size = new global::System.Drawing.Size(100, 22);
            字体ToolStripMenuItem3.Text = "字体";
            刻度ToolStripMenuItem2.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { ToolStripMenuItem3, 间距ToolStripMenuItem2, ToolStripMenuItem6, ToolStripMenuItem7, 最小值ToolStripMenuItem2, 最大值ToolStripMenuItem2, 刻度值ToolStripMenuItem2, 刻度线条数ToolStripMenuItem });
            刻度ToolStripMenuItem2.Name = "刻度ToolStripMenuItem2";
            刻度ToolStripMenuItem2.Size = new global::System.Drawing.Size(100, 22);
            刻度ToolStripMenuItem2.Text = "刻度";
            ToolStripMenuItem3.Name = "ToolStripMenuItem3";
            ToolStripMenuItem3.Size = new global::System.Drawing.Size(136, 22);
            ToolStripMenuItem3.Text = "字体";
            间距ToolStripMenuItem2.Name = "间距ToolStripMenuItem2";
            间距ToolStripMenuItem2.Size = new global::System.Drawing.Size(136, 22);
            间距ToolStripMenuItem2.Text = "间距";
            ToolStripMenuItem6.Name = "ToolStripMenuItem6";
            ToolStripMenuItem6.Size = new global::System.Drawing.Size(136, 22);
            ToolStripMenuItem6.Text = "起始";
            ToolStripMenuItem7.Name = "ToolStripMenuItem7";
            ToolStripMenuItem7.Size = new global::System.Drawing.Size(136, 22);
            ToolStripMenuItem7.Text = "厚度";
            最小值ToolStripMenuItem2.Name = "最小值ToolStripMenuItem2";
            最小值ToolStripMenuItem2.Size = new global::System.Drawing.Size(136, 22);
            最小值ToolStripMenuItem2.Text = "最小值";
            最大值ToolStripMenuItem2.Name = "最大值ToolStripMenuItem2";
            最大值ToolStripMenuItem2.Size = new global::System.Drawing.Size(136, 22);
            最大值ToolStripMenuItem2.Text = "最大值";
            刻度值ToolStripMenuItem2.Name = "刻度值ToolStripMenuItem2";
            刻度值ToolStripMenuItem2.Size = new global::System.Drawing.Size(136, 22);
            刻度值ToolStripMenuItem2.Text = "刻度值";
            刻度线条数ToolStripMenuItem.Name = "刻度线条数ToolStripMenuItem";
            刻度线条数ToolStripMenuItem.Size = new global::System.Drawing.Size(136, 22);
            刻度线条数ToolStripMenuItem.Text = "刻度线条数";
            位置ToolStripMenuItem2.Name = "位置ToolStripMenuItem2";
            位置ToolStripMenuItem2.Size = new global::System.Drawing.Size(100, 22);
            位置ToolStripMenuItem2.Text = "位置";
            网格ToolStripMenuItem2.Name = "网格ToolStripMenuItem2";
            网格ToolStripMenuItem2.Size = new global::System.Drawing.Size(100, 22);
            网格ToolStripMenuItem2.Text = "网格";
            曲线ToolStripMenuItem1.Name = "曲线ToolStripMenuItem1";
            曲线ToolStripMenuItem1.Size = new global::System.Drawing.Size(100, 22);
            曲线ToolStripMenuItem1.Text = "曲线";
            重置ToolStripMenuItem.Name = "重置ToolStripMenuItem";
            重置ToolStripMenuItem.Size = new global::System.Drawing.Size(124, 22);
            重置ToolStripMenuItem.Text = "重置刻度";
            PictureBox_Label.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            PictureBox_Label.BackColor = global::System.Drawing.Color.Transparent;
            PictureBox_Label.Location = new global::System.Drawing.Point(420, 83);
            PictureBox_Label.Name = "PictureBox_Label";
            PictureBox_Label.Size = new global::System.Drawing.Size(200, 117);
            PictureBox_Label.TabIndex = 11;
            PictureBox_Label.TabStop = false;
            AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new global::System.Drawing.Size(700, 600);
            Controls.Add(PictureBox_Label);
            Controls.Add(PictureBox_Plot);
            Controls.Add(Button_Min);
            Controls.Add(Button_Max);
            Controls.Add(Button_Close);
            Controls.Add(Label1);
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
            KeyPreview = true;
            Name = "FormDrawNew";
            Text = "FormDrawNew";
            ((global::System.ComponentModel.ISupportInitialize)PictureBox_Plot).EndInit();
            ContextMenuStrip1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)PictureBox_Label).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        public global::System.Windows.Forms.Label Label1;

        public global::System.Windows.Forms.Button Button_Close;

        public global::System.Windows.Forms.Button Button_Max;

        public global::System.Windows.Forms.Button Button_Min;
        public global::System.Windows.Forms.PictureBox PictureBox_Plot;

        public global::System.Windows.Forms.ContextMenuStrip ContextMenuStrip1;

        public global::System.Windows.Forms.ToolStripMenuItem 背景ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 内景ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 外景ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 内外景ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 透明背景ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 保存ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 标题ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 文本ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 字体ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 横轴ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 名称ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 字体ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 刻度ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 间距ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem4;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem9;

        public global::System.Windows.Forms.ToolStripMenuItem 最小值ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 最大值ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 刻度值ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 刻度线条数ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem 位置ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 相对于左纵轴ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 相对于右纵轴ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 网格ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 左纵轴ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 名称ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 字体ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem 刻度ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem 间距ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem5;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem8;

        public global::System.Windows.Forms.ToolStripMenuItem 最小值ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 最大值ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 刻度值ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 刻度线条数ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 位置ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 网格ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 曲线ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 右纵轴ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 名称ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem 字体ToolStripMenuItem3;

        public global::System.Windows.Forms.ToolStripMenuItem 刻度ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem3;

        public global::System.Windows.Forms.ToolStripMenuItem 间距ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem6;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem7;

        public global::System.Windows.Forms.ToolStripMenuItem 最小值ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem 最大值ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem 刻度值ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem 刻度线条数ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem 位置ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem 网格ToolStripMenuItem2;

        public global::System.Windows.Forms.ToolStripMenuItem 曲线ToolStripMenuItem1;

        public global::System.Windows.Forms.ToolStripMenuItem 重置ToolStripMenuItem;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem11;

        public global::System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem10;
        public global::System.Windows.Forms.PictureBox PictureBox_Label;
    }
}
