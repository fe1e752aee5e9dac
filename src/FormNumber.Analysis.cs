/*
 * Runs matrix commands for wavelet decomposition and reconstruction, convolution, multi-curve
 * plotting, nonlinear fitting and t/F tests on named matrices held in Math1. Each command resolves
 * its argument names with GetMathIndex, and it reports a message through DispContant and returns
 * early when a name is not a matrix or when the dimensions disagree. Validated data goes to
 * Run_Function for the numerical work. Most commands then write the result into a Math1 slot
 * obtained from MathIndex, setting its row count m and data K1 before displaying it. Row counts
 * are read from m, and column counts are derived as K1.Length divided by m.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace plugin
{
    //插件核心程序

    public partial class FormNumber : Form
    {
        //小波变换
        private void WaveletTransform(string x, string nGroup, ref short Type_)
        {
            int i;

            //x 为待分解的矩阵变量，Type_ 为选择分解方式
            int MatixIndex = GetMathIndex(x);
            // GetMathIndex returns -1 when the name is not an existing matrix, so the command
            // stops with a message before any Math1 access.
            if (MatixIndex == -1)
            {
                DispContant("第1个参数必须为矩阵变量");
                return;
            }
            // The second argument is resolved through GetSymMatrix and must convert to an integer,
            // which is passed to the wavelet routines as n_.
            var ncount = GetSymMatrix(nGroup);
            int n_, k, L, m_, j;
            try
            {
                n_ = Conversions.ToInteger(ncount);
            }
            catch (Exception exception)
            {
                // A failed conversion is recorded in the Visual Basic runtime error state and
                // cleared again, and the command ends after reporting it.
                ProjectData.SetProjectError(exception);
                DispContant("第2个参数无法识别");
                ProjectData.ClearProjectError();
                return;
            }
            double[,] Ca, Cd;
            // A negative Type_ selects the one-dimensional transform on the matrix flattened into
            // a vector. Zero or positive values run the two-dimensional transform on the matrix as
            // stored.
            if (Type_ < 0)
            {
                k = Math1[MatixIndex].K1.Length - 1;
                double[] PData;
                // PData is sized to hold every element, and k is then reused as the write cursor
                // into it.
                PData = new double[k + 1];
                Ca = new double[1, 1];
                Cd = new double[1, 1];
                k = 0;
                L = Math1[MatixIndex].m - 1;
                // The last column index is derived from the total length. For a 2x3 matrix
                // K1.Length is 6, so m_ = 6/2 - 1 = 2 and j runs 0..2.
                m_ = Math1[MatixIndex].K1.Length / Math1[MatixIndex].m - 1;
                for (i = 0; i <= L; i++)
                {
                    for (j = 0; j <= m_; j++)
                    {
                        PData[k] = Math1[MatixIndex].K1[i, j]; //将矩阵结构进行变换，按行进行组合
                        k += 1;
                    }
                }

                //一维小波
                if (Run_Function.WaveletTransformOneDimensional(ref PData, ref n_, ref Type_, ref Ca, ref Cd) == true)
                {
                    // Results go to the fixed names wave_ca and wave_cd, each stored as a single
                    // row in the Math1 slot MathIndex returns for that name.
                    k = MathIndex("wave_ca"); //创建一个名称为"wave_ca"的矩阵
                    Math1[k].m = 1; //创建矩阵的行数为1
                    Math1[k].K1 = Ca; //存储变换后的值
                    显示矩阵(Ca, 1, k); //按矩阵进行显示
                    k = MathIndex("wave_cd");
                    Math1[k].m = 1;
                    Math1[k].K1 = Cd;
                    显示矩阵(Cd, 1, k);
                }
                else
                {
                    DispContant("请检查第2个参数是否有误");
                }
            }
            else
            {
                double[,] cLL, cLH, cHL, cHH;
                cLL = new double[1, 1];
                cLH = new double[1, 1];
                cHL = new double[1, 1];
                cHH = new double[1, 1];
                //二维小波分解
                if (Run_Function.WaveletTransformTwoDimensional(ref Math1[MatixIndex].K1, ref n_, ref Type_,
                        ref cLL, ref cLH, ref cHL, ref cHH) == true)
                {
                    // All four sub-bands are given the row count of cLL, so they are displayed and
                    // stored with that same height.
                    var MIndex = MathIndex("wave_ll"); //创建 Wave_LL
                    L = cLL.GetLength(0);
                    Math1[MIndex].m = L;
                    Math1[MIndex].K1 = cLL;
                    显示矩阵(cLL, L, MIndex);
                    MIndex = MathIndex("wave_lh"); //创建 Wave_LH
                    Math1[MIndex].m = L;
                    Math1[MIndex].K1 = cLH;
                    显示矩阵(cLH, L, MIndex);
                    MIndex = MathIndex("wave_hl"); //创建 Wave_HL
                    Math1[MIndex].m = L;
                    Math1[MIndex].K1 = cHL;
                    显示矩阵(cHL, L, MIndex);
                    MIndex = MathIndex("wave_hh"); //创建 Wave_HH
                    Math1[MIndex].m = L;
                    Math1[MIndex].K1 = cHH;
                    显示矩阵(cHH, L, MIndex);
                }
                else
                {
                    DispContant("请检查第2个参数是否有误");
                }
            }
        }
        //一维小波反变换
        private void WaveletTransformInv1(ref string CA, ref string CD, ref short Type_, ref string name_)
        {
            double[] PData, CData;
            int i;

            //CA，CD 分别为一维小波分解后的两个矩阵，Types_是选择小波变换方式，name_为对应的矩阵结果名称
            int MatixIndex_Ca = GetMathIndex(CA);
            if (MatixIndex_Ca == -1)
            {
                DispContant("第1个参数有误");
                return;
            }
            var MatixIndex_Cd = GetMathIndex(CD);
            if (MatixIndex_Cd == -1)
            {
                DispContant("第2个参数有误");
                return;
            }
            int rows, cols;
            rows = Math1[MatixIndex_Ca].m;
            cols = Math1[MatixIndex_Ca].K1.Length;
            // Both inputs must match in row count and in total element count. The | operator
            // evaluates both comparisons, and the command stops if either differs.
            if (rows != Math1[MatixIndex_Cd].m | cols != Math1[MatixIndex_Cd].K1.Length)
            {
                DispContant("第1、2个矩阵参数维数不对应");
                return;
            }

            // m_ is the last column index computed from the Ca shape. rows and cols become last
            // indices, then cols is reset to serve as the shared write cursor for both buffers.
            int m_ = cols / rows - 1;
            rows = rows - 1;
            cols = cols - 1;
            PData = new double[cols + 1];
            CData = new double[cols + 1];
            var signal = new double[1, 1];
            cols = 0;
            int j;
            // Both matrices are flattened row by row in the same order, so element n of PData
            // pairs with element n of CData. For 2x2 inputs the order is [0,0], [0,1], [1,0],
            // [1,1].
            for (i = 0; i <= rows; i++)
            {
                for (j = 0; j <= m_; j++)
                {
                    PData[cols] = Math1[MatixIndex_Ca].K1[i, j];
                    CData[cols] = Math1[MatixIndex_Cd].K1[i, j];
                    cols += 1;
                }
            }

            signal = Run_Function.WaveletTransformOneDimensional_Inv(ref PData, ref CData, ref Type_);
            // The reconstructed signal is stored as a single row under the caller-supplied name.
            i = MathIndex(name_); //创建一矩阵
            Math1[i].m = 1;
            Math1[i].K1 = signal;
            显示矩阵(signal, 1, i);
        }
        //二维小波反变换
        private void WaveletTransformInv2(ref string LL0, ref string LH0, ref string HL0, ref string HH0, ref short Type_, ref string name_)
        {
            int MatixIndex_name;

            int MatixIndex_LL = GetMathIndex(LL0);
            if (MatixIndex_LL == -1)
            {
                DispContant("第1个参数必须为矩阵变量");
                return;
            }
            int MatixIndex_LH = GetMathIndex(LH0);
            if (MatixIndex_LH == -1)
            {
                DispContant("第2个参数必须为矩阵变量");
                return;
            }

            // Each sub-band is checked against LL for row count and total length as soon as it is
            // resolved, so the message names the first pair that disagrees.
            if (Math1[MatixIndex_LL].m != Math1[MatixIndex_LH].m || Math1[MatixIndex_LL].K1.Length != Math1[MatixIndex_LH].K1.Length)
            {
                DispContant("第1、2个矩阵变量维数不一致");
                return;
            }

            int MatixIndex_HL = GetMathIndex(HL0);
            if (MatixIndex_HL == -1)
            {
                DispContant("第3个参数必须为矩阵变量");
                return;
            }

            if (Math1[MatixIndex_LL].m != Math1[MatixIndex_HL].m || Math1[MatixIndex_LL].K1.Length != Math1[MatixIndex_HL].K1.Length)
            {
                DispContant("第1、3个矩阵变量维数不一致");
                return;
            }

            int MatixIndex_HH = GetMathIndex(HH0);
            if (MatixIndex_HH == -1)
            {
                DispContant("第4个参数必须为矩阵变量");
                return;
            }

            if (Math1[MatixIndex_LL].m != Math1[MatixIndex_HH].m || Math1[MatixIndex_LL].K1.Length != Math1[MatixIndex_HH].K1.Length)
            {
                DispContant("第1、4个矩阵变量维数不一致");
                return;
            }

            double[,] Data;
            Data = new double[1, 1];
            // The four sub-band arrays are passed in LL, LH, HL, HH order.
            Data = Run_Function.WaveletTransformTwoDimensional_Inv(ref Math1[MatixIndex_LL].K1, ref Math1[MatixIndex_LH].K1,
                ref Math1[MatixIndex_HL].K1, ref Math1[MatixIndex_HH].K1, ref Type_);
            MatixIndex_name = MathIndex(name_);
            // MatixIndex_HH is reused here to hold the reconstructed row count, taken from the
            // result's first dimension.
            MatixIndex_HH = Data.GetLength(0);
            Math1[MatixIndex_name].m = MatixIndex_HH;
            Math1[MatixIndex_name].K1 = Data;
            显示矩阵(Data, MatixIndex_HH, MatixIndex_name);
        }
        //卷积函数
        private void Convolution(ref string a, ref string b, ref string name_)
        {
            int resultIndex, MatixIndex;
            double[,] x, y;
            x = new double[1, 1];
            y = new double[1, 1];

            //a,b为参与卷积运算的两参数，name_为存储结果名称
            MatixIndex = GetMathIndex(a);
            if (MatixIndex == -1)
            {
                DispContant("第1个参数必须为矩阵变量");
                return;
            }

            //若矩阵的行数或列数为1时，先转化为二维矩阵
            if (Math1[MatixIndex].m + Math1[MatixIndex].m == Math1[MatixIndex].K1.Length)
            {
                // When m + m equals the length, the matrix has exactly two columns and is used as
                // is.
                x = Math1[MatixIndex].K1;
            }
            else if (Math1[MatixIndex].m == Math1[MatixIndex].K1.Length)
            {
                int i;
                // A single-column input is widened to m rows by 2 columns, and the new second
                // column keeps the default 0.0. For example, a 3x1 matrix [1,2,3] becomes rows
                // (1,0), (2,0), (3,0).
                x = new double[Math1[MatixIndex].m - 1 + 1, 1 + 1];
                for (i = 0; i <= Math1[MatixIndex].m - 1; i++)
                {
                    x[i, 0] = Math1[MatixIndex].K1[i, 0];
                }
            }
            else
            {
                // Any column count other than 1 or 2 is rejected.
                DispContant("第1个参数必须为列数为1或2的矩阵变量");
                return;
            }

            int MatixIndex_;
            MatixIndex_ = GetMathIndex(b);
            if (MatixIndex_ == -1)
            {
                DispContant("第2个参数必须为矩阵变量");
                return;
            }

            //若矩阵的行数或列数为1时，先转化为二维矩阵
            if (Math1[MatixIndex_].m + Math1[MatixIndex_].m == Math1[MatixIndex_].K1.Length)
            {
                // The second argument follows the same one-or-two-column rule as the first.
                y = Math1[MatixIndex_].K1;
            }
            else if (Math1[MatixIndex_].m == Math1[MatixIndex_].K1.Length)
            {
                int i;
                y = new double[Math1[MatixIndex_].m - 1 + 1, 1 + 1];
                for (i = 0; i <= Math1[MatixIndex_].m - 1; i++)
                {
                    y[i, 0] = Math1[MatixIndex_].K1[i, 0];
                }
            }
            else
            {
                DispContant("第2个参数必须为列数为1或2的矩阵变量");
                return;
            }

            // x is replaced by the convolution result, and MatixIndex is then reused for that
            // result's row count.
            x = Run_Function.Convolution(ref x, ref y);
            resultIndex = MathIndex(name_);
            MatixIndex = x.GetLength(0);
            // The row count is taken from the result's first dimension.
            Math1[resultIndex].m = MatixIndex;
            Math1[resultIndex].K1 = x;
            显示矩阵(x, MatixIndex, resultIndex);
        }
        //多维绘图
        //a为参数，type_为Y轴方式，type_0表示单Y轴， type_1表示双Y轴
        private void PlotDoubleY(ref string[] a, ref short type_)
        {
            // Arguments come in pairs of matrix names, x then y, and k is the pair count. An odd
            // number of names is rejected: 5 names give k = 2, and 2 + 2 < 5.
            var s = a.Length;
            var k = s / 2;
            if (k + k < s)
            {
                DispContant("参数个数有误");
                return;
            }

            // k becomes the last curve index. With no names at all it is -1, so the array is empty
            // and no curve is built.
            k = k - 1;
            var curves = new ClassDraw[k + 1];
            ClassDraw curve;
            var rnd = new Random(Environment.TickCount);
            int i, j;
            // s is reset to walk the names. It is incremented after each lookup, so an error
            // message shows the 1-based position of the bad name.
            s = 0;
            for (i = 0; i <= k; i++)
            {
                j = GetMathIndex(a[s]); //获得矩阵变量的序数
                s += 1;
                if (j == -1)
                {
                    DispContant("第" + s.ToString() + "非矩阵变量");
                    return;
                }

                int j1;
                j1 = GetMathIndex(a[s]);
                s += 1;
                if (j1 == -1)
                {
                    DispContant("第" + s.ToString() + "非矩阵变量");
                    return;
                }

                // Each x/y pair must agree in row count and total length before it is turned into
                // a curve.
                if (Math1[j].m != Math1[j1].m | Math1[j].K1.Length != Math1[j1].K1.Length)
                {
                    DispContant("第" + (s - 1).ToString() + "、" + s.ToString() + "矩阵变量维数不对应");
                    return;
                }

                curve = new ClassDraw();
                curve.x = Run_Function.CopyArry2DTo1D(ref Math1[j].K1);
                curve.y = Run_Function.CopyArry2DTo1D(ref Math1[j1].K1);
                curve.IsShowLine = true;
                curve.IsShowPoint = false;
                curve.IsLeftAxis = true;
                // rnd.Next(0, 255) returns 0 to 254, so each colour channel falls in that range.
                // The generator is seeded from Environment.TickCount, so colours differ between
                // runs.
                curve.LineColor = new Pen(new SolidBrush(Color.FromArgb(rnd.Next(0, 255), rnd.Next(0, 255), rnd.Next(0, 255))), 2.0f); //产生颜色
                curve.LineType = 1;
                curve.PointType = (short)rnd.Next(0, 6);
                if (rnd.NextDouble() > 0.5d)
                {
                    curve.PointIsFill = true;
                }
                else
                {
                    curve.PointIsFill = false;
                }

                // Curves are named by their zero-based index, starting from 曲线0.
                curve.Name = "曲线" + i.ToString();
                curve.PointBrush = new SolidBrush(Color.FromArgb(rnd.Next(0, 255), rnd.Next(0, 255), rnd.Next(0, 255)));
                curve.PointPen = new Pen(curve.PointBrush, 1.0f);
                curve.PointSize = 8;
                curve.PointSpace = 24;
                curve.PointType = 1;
                curves[i] = curve;
            }

            // With type_ 1 and more than one curve, only the last curve moves to the right axis,
            // and the rest stay on the left.
            if (k > 0 & type_ == 1)
            {
                curves[k].IsLeftAxis = false; //最后一条曲线设置为右侧
            }

            {
                var plotForm = new FormDrawNew();
                plotForm.AxisXName = "x";
                // A single pair or type_ 0 gets one y axis label. Otherwise both the left and
                // right axes are labelled.
                if (type_ == 0 | a.Length == 2)
                {
                    plotForm.AxisLeftName = "y";
                }
                else
                {
                    plotForm.AxisLeftName = "y1";
                    plotForm.AxisRightName = "y2";
                }

                plotForm.Curves = curves;
                // The plot form is not shown here. It is stored in FormToShow, and a 24 ms timer
                // is started with TimerTick as its handler.
                FormToShow = plotForm;
            }

            var timer = new Timer();
            timer.Interval = 24;
            timer.Tick += TimerTick;
            timer.Enabled = true;
        }
        //非线性拟合
        private void nlinFitAutoMatch(ref string y0, ref string x0, ref string loopn0, ref KeyEventArgs e)
        {
            int MatixIndex = GetMathIndex(y0);
            if (MatixIndex == -1)
            {
                DispContant("第1个参数必须为矩阵变量");
                return;
            }

            Matrix y = Math1[MatixIndex];
            MatixIndex = GetMathIndex(x0);
            if (MatixIndex == -1)
            {
                DispContant("第2个参数必须为矩阵变量");
                return;
            }

            Matrix x = Math1[MatixIndex];
            // x and y must have the same number of rows. y must also be a single column, meaning
            // its length equals its row count, while x is not limited in columns.
            if (y.m != x.m)
            {
                DispContant("第1、2个矩阵变量行数不一致");
                return;
            }

            if (y.K1.Length != y.m)
            {
                DispContant("第1个参数必须为列数为1的矩阵变量");
                return;
            }

            try
            {
                // MatixIndex is reused for the loop count. A third argument that does not convert
                // to an integer falls back to 3 instead of stopping the command.
                MatixIndex = Conversions.ToInteger(loopn0);
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                MatixIndex = 3;
                ProjectData.ClearProjectError();
            }

            // The key event arguments are passed through to the fitting routine along with the
            // data and the loop count.
            Run_Function.nlinFitAutoFind(ref y, ref x, ref MatixIndex, ref e);
        }
        //t检验与F检验
        //y1，y2为待比较的数值，a0为显著性水平
        //Type_分为t检验与F检验，0表示T检验，1表示F检验
        //name_为检验结果矩阵变量名称
        private void Test(string y1, string y2, string a0, ref short Type_, ref string name_)
        {
            double a;
            double[,] dat;
            // dat is a 1x1 result whose single cell receives the test outcome.
            dat = new double[1, 1];
            int M1 = GetMathIndex(y1);
            if (M1 == -1)
            {
                DispContant("第1个参数必须为矩阵变量");
                return;
            }

            int M2 = GetMathIndex(y2);
            if (M2 == -1)
            {
                DispContant("第2个参数必须为矩阵变量");
                return;
            }

            try
            {
                a = Conversions.ToDouble(a0);
                // The significance level must lie in [0, 1] with both ends included. The range
                // check runs inside the try, so only a conversion failure reaches the catch.
                if (a < 0.0d | a > 1.0d)
                {
                    DispContant("显著水平参数的范围必须在[0,1]");
                    return;
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                DispContant("第3个参数必须为数据变量");
                ProjectData.ClearProjectError();
                return;
            }

            //不同的算法
            if (Type_ == 0)
            {
                // Type_ 0 runs the t test and 1 runs the F test. Any other value leaves dat[0,0]
                // at its default 0.0, which is still stored below.
                dat[0, 0] = Run_Function.Test_T(ref Math1[M1].K1, ref Math1[M2].K1, ref a);
            }
            else if (Type_ == 1)
            {
                dat[0, 0] = Run_Function.Test_F(ref Math1[M1].K1, ref Math1[M2].K1, ref a);
            }

            // M1 is reused for the slot of the result name, which receives the 1x1 matrix with one
            // row.
            M1 = MathIndex(name_);
            Math1[M1].K1 = dat;
            Math1[M1].m = 1;
            显示矩阵(dat, 1, M1);
        }
    }
}
