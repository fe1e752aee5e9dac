using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace plugin
{
    public partial class FormNumber : System.Windows.Forms.Form
    {
        /// <summary>
        /// Solves a system of equations by particle swarm search. Each comma-separated expression
        /// in f is a residual, and the script minimises the sum of their squares. Tyep_ 0 uses the
        /// nlinSolvePSO3.sym template with speed limits and swarm coefficients; any other value
        /// uses nlinSolve.sym, which takes only the count, loop, error, start and bound settings.
        /// The answer is stored as a 1×n row in Name_.
        /// </summary>
        private void nlinSolvePSO3(string f, string x_Name, string x0, string NBird, string LoopSum, string ErrorAbs, string c1, string c2, string weight, string Accelerate_A,
            string MaxSpeed, string MinSpeed, string MaxA, string MinA, ref short Tyep_, ref string Name_)
        {
            double A;
            int birdCount = 0, Pn;
            int Loops = 0;
            double errorLimit;
            double tv = 0;
            double[] x;
            double cc1, cc2;
            string dataPath, Temp;
            // A symbol name stands for its stored text, so f and x_Name are replaced by that text
            // before parsing.
            int I = GetSymIndex(f);
            if ((I != -1))
                f = SymsMath[1, I];
            I = GetSymIndex(x_Name);
            if ((I != -1))
                x_Name = SymsMath[1, I];
            string[] FName = x_Name.Split(',');
            int fn = FName.Length - 1;
            int j = 0;
            for (j = 0; j <= fn; j++)
                f = RegReplace(f, @"\b" + FName[j] + @"\b", "&(" + Convert.ToString(j) + ")");
            f = f.Replace("&", "x");
            x = new double[1];
            double[] maxSpeed, minSpeed;
            double[] Maxx2, Minx2;
            int k, m;
            var rnd = new Random(Environment.TickCount);
            // An empty start gives every variable a random value in [0, 100); values outside the
            // bounds are redrawn further down.
            if (Operators.CompareString(x0, "", false) == 0)
            {
                m = FName.Length - 1;
                x = new double[m + 1];
                for (j = 0; j <= m; j++)
                    x[j] = rnd.NextDouble() * 100;
            }
            else
            {
                // x0 is either a matrix variable or a number applied to every variable; any other
                // text stops with a message.
                fn = GetMathIndex(x0);
                if (fn == -1)
                {
                    try
                    {
                        cc1 = Conversions.ToDouble(x0);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        DispContant("第3个参数有误");
                        ProjectData.ClearProjectError();
                        return;
                    }
                    m = FName.Length - 1;
                    x = new double[m + 1];
                    for (j = 0; j <= m; j++)
                        x[j] = cc1;
                }
                else
                {
                    // The start matrix must hold exactly one element per variable name, and it is
                    // read row by row.
                    if (Math1[fn].K1.Length != FName.Length)
                    {
                        DispContant("第2、3个参数不对应");
                        return;
                    }

                    m = FName.Length - 1;
                    x = new double[m + 1];
                    Pn = Math1[fn].m - 1;

                    // This is the last column index, from element count over rows. Example: a 2×3
                    // matrix gives Pn = 1 and n2 = 2, filling x[0..5].
                    int n2 = Math1[fn].K1.Length / (Pn + 1) - 1;
                    m = 0;
                    for (j = 0; j <= Pn; j++)
                    {
                        for (k = 0; k <= n2; k++)
                        {
                            x[m] = Math1[fn].K1[j, k];
                            m = m + 1;
                        }
                    }
                }
            }
            try
            {
                // The checked cast throws on overflow, so a huge count falls back to 50, as
                // unparsable text does. Counts below 1 also become 50.
                birdCount = checked((int)Math.Round(Conversions.ToDouble(NBird)));
                if ((Conversions.ToDouble(NBird) < 1))
                    birdCount = 50;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                birdCount = 50;
                ProjectData.ClearProjectError();
            }
            try
            {
                // Unlike the other settings, the loop count has no default: bad text or overflow
                // stops the command.
                Loops = checked((int)Math.Round(Conversions.ToDouble(LoopSum)));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                DispContant("第5个参数有误");
                ProjectData.ClearProjectError();
                return;
            }
            try
            {
                // The sign of the tolerance is ignored, and unparsable text gives 1e-16.
                errorLimit = Math.Abs(Conversions.ToDouble(ErrorAbs));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                errorLimit = 0.0000000000000001;
                ProjectData.ClearProjectError();
            }
            try
            {
                cc1 = Conversions.ToDouble(c1);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                cc1 = 2;
                ProjectData.ClearProjectError();
            }
            try
            {
                cc2 = Conversions.ToDouble(c2);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                cc2 = 2;
                ProjectData.ClearProjectError();
            }
            // With no explicit value, A is the constriction factor from phi = c1 + c2: 2 / |2 -
            // phi - sqrt(phi(phi - 4))|, or 1 when phi <= 4. Example: c1 = c2 = 2.05 gives phi =
            // 4.1 and A ≈ 2 / 2.7403 ≈ 0.7298. The defaults 2 and 2 give A = 1.
            if (Operators.CompareString(Accelerate_A, "", false) == 0)
            {
                A = cc1 + cc2;
                // This keeps the square root real, since phi(phi - 4) is negative for 0 < phi < 4.
                if ((A <= 4))
                {
                    A = 1;
                }
                else
                {
                    A = (2.0 - A) - Math.Sqrt((A * (A - 4.0)));
                    A = 2.0 / Math.Abs(A);
                }
            }
            else
            {
                try
                {
                    A = Conversions.ToDouble(Accelerate_A);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    A = 1;
                    ProjectData.ClearProjectError();
                }
            }
            // Every per-variable array is sized from x, so all limit matrices must match the
            // variable count.
            Pn = x.Length - 1;
            maxSpeed = new double[Pn + 1];
            minSpeed = new double[Pn + 1];
            Maxx2 = new double[Pn + 1];
            Minx2 = new double[Pn + 1];
            // Each limit is either a matrix variable with one element per variable, read row by
            // row, or a number applied to every variable.
            fn = GetMathIndex(MaxSpeed);
            if (fn == -1)
            {
                try
                {
                    tv = Conversions.ToDouble(MaxSpeed);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                    // Only the type 0 script reads the speed limits.
                    if (Tyep_ == 0)
                    {
                        DispContant("第11个参数有误");
                        return;
                    }
                }
                // With a nonzero type and unparsable text, tv keeps whatever it last held. The
                // speed rows are written to the data file only for type 0.
                for (j = 0; j <= Pn; j++)
                    maxSpeed[j] = tv;
            }
            else
            {
                if (Math1[fn].K1.Length != x.Length)
                {
                    DispContant("第11个参数有误");
                    return;
                }

                int Rows = Math1[fn].m;
                int Cols = Math1[fn].K1.Length / Rows - 1;

                m = 0;
                for (j = 0; j < Rows; j++)
                {
                    for (k = 0; k <= Cols; k++)
                    {
                        maxSpeed[m] = Math1[fn].K1[j, k];
                        m = m + 1;
                    }
                }
            }
            fn = GetMathIndex(MinSpeed);
            if (fn == -1)
            {
                try
                {
                    tv = Conversions.ToDouble(MinSpeed);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                    if (Tyep_ == 0)
                    {
                        DispContant("第12个参数有误");
                        return;
                    }
                }
                for (j = 0; j <= Pn; j++)
                    minSpeed[j] = tv;
            }
            else
            {
                if (Math1[fn].K1.Length != x.Length)
                {
                    DispContant("第12个参数有误");
                    return;
                }

                int Rows = Math1[fn].m;
                int Cols = Math1[fn].K1.Length / Rows - 1;

                m = 0;
                for (j = 0; j < Rows; j++)
                {
                    for (k = 0; k <= Cols; k++)
                    {
                        minSpeed[m] = Math1[fn].K1[j, k];
                        m = m + 1;
                    }
                }
            }
            // Unlike the speed limits, the bounds are required for both script types.
            fn = GetMathIndex(MaxA);
            if (fn == -1)
            {
                try
                {
                    tv = Conversions.ToDouble(MaxA);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    DispContant("参数上限值有误");
                    ProjectData.ClearProjectError();
                    return;
                }
                for (j = 0; j <= Pn; j++)
                    Maxx2[j] = tv;
            }
            else
            {
                if (Math1[fn].K1.Length != x.Length)
                {
                    DispContant("参数上限值有误");
                    return;
                }

                int Rows = Math1[fn].m;
                int Cols = Math1[fn].K1.Length / Rows - 1;

                m = 0;
                for (j = 0; j < Rows; j++)
                {
                    for (k = 0; k <= Cols; k++)
                    {
                        Maxx2[m] = Math1[fn].K1[j, k];
                        m = m + 1;
                    }
                }
            }
            fn = GetMathIndex(MinA);
            if (fn == -1)
            {
                try
                {
                    tv = Conversions.ToDouble(MinA);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    DispContant("参数下限值有误");
                    ProjectData.ClearProjectError();
                    return;
                }
                for (j = 0; j <= Pn; j++)
                    Minx2[j] = tv;
            }
            else
            {
                if (Math1[fn].K1.Length != x.Length)
                {
                    DispContant("参数下限值有误");
                    return;
                }

                int Rows = Math1[fn].m;
                int Cols = Math1[fn].K1.Length / Rows - 1;

                m = 0;
                for (j = 0; j < Rows; j++)
                {
                    for (k = 0; k <= Cols; k++)
                    {
                        Minx2[m] = Math1[fn].K1[j, k];
                        m = m + 1;
                    }
                }
            }
            Pn = x.Length - 1;

            // Reversed pairs are swapped so each max is at least its min. Then any start value
            // outside its bounds is redrawn uniformly inside them.
            for (k = 0; k <= Pn; k++)
            {
                if ((maxSpeed[k] < minSpeed[k]))
                {
                    tv = maxSpeed[k];
                    maxSpeed[k] = minSpeed[k];
                    minSpeed[k] = tv;
                }
                if ((Maxx2[k] < Minx2[k]))
                {
                    tv = Maxx2[k];
                    Maxx2[k] = Minx2[k];
                    Minx2[k] = tv;
                }
                if ((x[k] > Maxx2[k]) | (x[k] < Minx2[k]))
                    x[k] = ((Maxx2[k] - Minx2[k]) * rnd.NextDouble()) + Minx2[k];
            }
            // tv served as the swap temporary above, so the weight has to be read after that loop.
            try
            {
                tv = Conversions.ToDouble(weight);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                tv = 1;
                ProjectData.ClearProjectError();
            }
            Temp = "";
            // Data file layout, one comma-separated row per line: start values, then for type 0
            // the max and min speeds, then upper and lower bounds. The last row has no line break.
            // The text is flushed every 512 values so the string stays short, and the counter
            // carries across rows.
            dataPath = Run_Function.GetTempFilePath();
            fn = 0;
            Pn = x.Length - 1;
            // All but the last value of each row end with a comma, and the last one closes the
            // row. With one variable m is -1 and these loops write nothing.
            m = Pn - 1;
            for (j = 0; j <= m; j++)
            {
                Temp = Temp + x[j] + ",";
                fn = fn + 1;
                if (fn >= 512)
                {
                    fn = 0;
                    System.IO.File.AppendAllText(dataPath, Temp, System.Text.Encoding.UTF8);
                    Temp = "";
                }
            }
            Temp = Temp + x[Pn] + "\r\n";
            if (Tyep_ == 0)
            {
                for (j = 0; j <= m; j++)
                {
                    Temp = Temp + maxSpeed[j] + ",";
                    fn = fn + 1;
                    if (fn >= 512)
                    {
                        fn = 0;
                        System.IO.File.AppendAllText(dataPath, Temp, System.Text.Encoding.UTF8);
                        Temp = "";
                    }
                }
                Temp = Temp + maxSpeed[Pn] + "\r\n";
                for (j = 0; j <= m; j++)
                {
                    Temp = Temp + minSpeed[j] + ",";
                    fn = fn + 1;
                    if (fn >= 512)
                    {
                        fn = 0;
                        System.IO.File.AppendAllText(dataPath, Temp, System.Text.Encoding.UTF8);
                        Temp = "";
                    }
                }
                Temp = Temp + minSpeed[Pn] + "\r\n";
            }
            for (j = 0; j <= m; j++)
            {
                Temp = Temp + Maxx2[j] + ",";
                fn = fn + 1;
                if (fn >= 512)
                {
                    fn = 0;
                    System.IO.File.AppendAllText(dataPath, Temp, System.Text.Encoding.UTF8);
                    Temp = "";
                }
            }
            Temp = Temp + Maxx2[Pn] + "\r\n";
            for (j = 0; j <= m; j++)
            {
                Temp = Temp + Minx2[j] + ",";
                fn = fn + 1;
                if (fn >= 512)
                {
                    fn = 0;
                    System.IO.File.AppendAllText(dataPath, Temp, System.Text.Encoding.UTF8);
                    Temp = "";
                }
            }
            Temp = Temp + Minx2[Pn];
            System.IO.File.AppendAllText(dataPath, Temp, System.Text.Encoding.UTF8);
            Temp = ApplicationDirectoryName;
            if (Tyep_ == 0)
            {
                Temp = Temp + "nlinSolvePSO3.sym";
            }
            else
            {
                Temp = Temp + "nlinSolve.sym";
            }
            if (!My.MyProject.Computer.FileSystem.FileExists(Temp))
            {
                DispContant("文件丢失:" + Temp);
                return;
            }
            Temp = My.MyProject.Computer.FileSystem.ReadAllText(Temp, System.Text.Encoding.Default);
            // Each comma-separated expression is one equation whose value should reach zero.
            FName = f.Split(',');
            fn = FName.Length - 1;
            if (Tyep_ == 0)
            {
                f = "f(x)";
                // The appended VB function returns the sum of squared residuals, so a root of the
                // system gives 0. Example: "x(0)-1,x(1)+2" at x = (3, 0) gives 4 + 4 = 8.
                x_Name = "Public Function f(ByRef x() As Double)As Double";
                x_Name = x_Name + "\r\nDim j As Integer";
                x_Name = x_Name + "\r\nDim temp,temp2 As Double";
                for (j = 0; j <= fn; j++)
                {
                    x_Name = x_Name + "\r\n";
                    x_Name = x_Name + "temp=" + Run_Function.GetShortFunctionExpress(FName[j]);
                    x_Name = x_Name + "\r\ntemp2+=temp*temp";
                }
                x_Name = x_Name + "\r\nReturn temp2";
                x_Name = x_Name + "\r\nEnd Function";
                Temp = Temp.Replace("@C1", System.Convert.ToString(cc1)).Replace("@C2", System.Convert.ToString(cc2)).Replace("@A", System.Convert.ToString(A));
                Temp = (Temp.Replace("@W", System.Convert.ToString(tv)).Replace("@LoopSum", System.Convert.ToString(Loops)).Replace("@Error", System.Convert.ToString(errorLimit)));
                // "@FilePath" is replaced before "@F"; the other order would turn "@FilePath" into
                // the function text followed by "ilePath". The same holds for "@PH" and "@F"
                // below.
                Temp = (Temp.Replace("@PN", System.Convert.ToString(birdCount)).Replace("@FilePath", dataPath).Replace("@F", f));
                Temp = Temp + "\r\n" + x_Name;
            }
            else
            {
                f = "";
                for (j = 0; j <= fn; j++)
                {
                    f = f + "temp=" + Run_Function.GetShortFunctionExpress(FName[j]);
                    f = f + "\r\nret+=temp*temp\r\n";
                }
                Temp = Temp.Replace("@LS", System.Convert.ToString(Loops)).Replace("@EA", System.Convert.ToString(errorLimit));
                Temp = Temp.Replace("@BN", System.Convert.ToString(birdCount)).Replace("@PH", dataPath).Replace("@F", f);
            }
            // RunCode returns the solution as comma-separated numbers, or an empty string on
            // failure.
            f = RunCode(Temp);
            if ((Operators.CompareString(f, "", false) == 0))
            {
                DispContant("请检查表达式是否有误");
            }
            else
            {
                FName = f.Split(',');
                fn = FName.Length - 1;
                var Result = new double[1, fn + 1];
                for (j = 0; j <= fn; j++)
                {
                    Result[0, j] = Conversions.ToDouble(FName[j]);
                }
                // MathIndex gives the slot for Name_, whose content is replaced by the 1×n result
                // row.
                k = MathIndex(Name_);
                Math1[k].m = 1;
                Math1[k].K1 = Result;
                显示矩阵(Result, 1, k);
            }

        }
        /// <summary>
        /// Fits a Gaussian to paired data. x and y must be matrix variables of the same shape, and
        /// both are flattened row by row into n×1 columns. An empty bounds argument fits without
        /// limits (type 1); otherwise type 2 uses per-parameter limits. On a zero return the result
        /// row is stored in name_.
        /// </summary>
        private void GaussFit(string x, string y, string bounds, string name_)
        {
            int k, l, n, i, j, c, Rows, Cols;
            short fitType;
            double[,] xData;
            double[,] yData;
            var Result = new double[1, 1];
            k = GetMathIndex(x);
            if ((k == -1))
            {
                DispContant("第1个参数有误");
                return;
            }
            l = GetMathIndex(y);
            if ((l == -1))
            {
                DispContant("第2个参数有误");
                return;
            }
            Rows = Math1[k].m;
            if (Math1[l].m != Rows | Math1[k].K1.Length != Math1[l].K1.Length)
            {
                DispContant("第1、2个矩阵参数维数不对应");
                return;
            }
            if (Operators.CompareString(bounds, "", false) == 0)
            {
                fitType = 1;
            }
            else
            {
                fitType = 2;
            }
            n = Math1[k].K1.Length;
            Cols = n / Rows - 1;
            xData = new double[n, 1];
            yData = new double[n, 1];
            i = 0;
            for (j = 0; j < Rows; j++)
            {
                for (c = 0; c <= Cols; c++)
                {
                    xData[i, 0] = Math1[k].K1[j, c];
                    yData[i, 0] = Math1[l].K1[j, c];
                    i = i + 1;
                }
            }
            double[,] T_Max = null;
            double[,] T_Min = null;
            if (fitType == 1)
            {
                n = Run_Function.GaussionFit(ref yData, ref xData, ref Result, ref T_Max, ref T_Min, ref fitType);
            }
            else
            {
                l = GetMathIndex(bounds);
                // Four parameters, each with one upper and one lower limit.
                T_Max = new double[4, 1];
                T_Min = new double[4, 1];
                if (l != -1)
                {
                    // The bounds matrix must be 4×2: column 0 is the upper limit and column 1 the
                    // lower limit of each parameter. A reversed pair is swapped.
                    if (Math1[l].m != 4 | Math1[l].K1.Length != 8)
                    {
                        DispContant("第3个参数必须是行为4列为2的矩阵变量");
                        return;
                    }
                    n = 0;
                    do
                    {
                        T_Max[n, 0] = Math1[l].K1[n, 0];
                        T_Min[n, 0] = Math1[l].K1[n, 1];
                        if (T_Max[n, 0] < T_Min[n, 0])
                        {
                            // Result[0, 0] serves as the swap temporary here.
                            Result[0, 0] = T_Max[n, 0];
                            T_Max[n, 0] = T_Min[n, 0];
                            T_Min[n, 0] = Result[0, 0];
                        }
                        n = n + 1;
                    }
                    while (n <= 3);
                }
                n = Run_Function.GaussionFit(ref yData, ref xData, ref Result, ref T_Max, ref T_Min, ref fitType);
            }
            // GaussionFit signals success with 0; n is reused to hold that return code.
            if ((n == 0))
            {
                n = MathIndex(name_);
                Math1[n].m = 1;
                Math1[n].K1 = Result;
                显示矩阵(Result, 1, n);
            }
            else
                DispContant("请检查数据是否有误");
        }
        /// <summary>
        /// Fits the parameters named in aname of model f, with independent variables xname, to
        /// observations y by differential evolution. All arguments are ref, so the caller's f,
        /// aname and xname are replaced by their symbol text, and f ends up holding the result
        /// string. The fitted parameters are stored as a 1×n row in Name_.
        /// </summary>
        private void nlinFitDE(ref string f, ref string aname, ref string xname, ref string y, ref string x, ref string a0, ref string NGroup,
            ref string LoopSum, ref string Error_, ref string Zoon, ref string Maxa, ref string Mina, ref string Name_)
        {
            int I = GetSymIndex(f);
            if ((I != -1))
                f = SymsMath[1, I];
            I = GetSymIndex(aname);
            if ((I != -1))
                aname = SymsMath[1, I];
            I = GetSymIndex(xname);
            if ((I != -1))
                xname = SymsMath[1, I];
            int n, yR, xN, rn, c;
            double[] ai;
            double Error_a;
            double Zoon_;
            double Bound;
            int LoopSum_;
            int NGroup_ = 0;
            var Paras = new string[1];
            var IndepNames = new string[1];
            Paras = aname.Split(',');
            IndepNames = xname.Split(',');
            var Y = new double[1];
            var X = new double[1, 1];
            ai = new double[1];
            var maxAi = new double[1];
            var minAi = new double[1];
            n = GetMathIndex(y);
            if ((n == -1))
            {
                DispContant("第4个参数必须是矩阵变量");
                return;
            }
            // y may have any shape; its elements are flattened row by row into Y.
            yR = Math1[n].m;
            rn = Math1[n].K1.Length / yR - 1;
            yR = yR - 1;
            xN = Math1[n].K1.Length - 1;
            Y = new double[xN + 1];
            xN = 0;
            for (I = 0; I <= yR; I++)
            {
                for (c = 0; c <= rn; c++)
                {
                    Y[xN] = Math1[n].K1[I, c];
                    xN = xN + 1;
                }
            }
            n = GetMathIndex(x);
            if ((n == -1))
            {
                DispContant("第5个参数必须是矩阵变量");
                return;
            }
            yR = Math1[n].m;
            // X needs one row per observation and one column per independent variable name.
            // Example: 10 observations with names "t,u" need a 10×2 X. The checked product throws
            // on overflow instead of wrapping.
            rn = IndepNames.Length;
            if ((yR != Y.Length))
            {
                DispContant("第4、5个参数的行必须一致");
                return;
            }
            if (checked(yR * rn) != Math1[n].K1.Length)
            {
                DispContant("第3、5个参数不一致");
                return;
            }
            X = Math1[n].K1;
            try
            {
                // Negative counts and tolerances are made positive. Unparsable text falls back to
                // 100 groups, 3000 loops, 1e-16 and a Zoon_ of 2.
                NGroup_ = System.Math.Abs(Conversions.ToInteger(NGroup));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                NGroup_ = 100;
                ProjectData.ClearProjectError();
            }
            try
            {
                LoopSum_ = System.Math.Abs(Conversions.ToInteger(LoopSum));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                LoopSum_ = 3000;
                ProjectData.ClearProjectError();
            }
            try
            {
                Error_a = System.Math.Abs(Conversions.ToDouble(Error_));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Error_a = 0.0000000000000001;
                ProjectData.ClearProjectError();
            }
            try
            {
                Zoon_ = Conversions.ToDouble(Zoon);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Zoon_ = 2;
                ProjectData.ClearProjectError();
            }
            xN = Paras.Length - 1;
            maxAi = new double[xN + 1];
            ai = new double[xN + 1];
            minAi = new double[xN + 1];
            // Bounds are a matrix variable with one element per parameter or a number applied to
            // all. Unparsable text gives +10000 and -10000.
            n = GetMathIndex(Maxa);
            if ((n != -1))
            {
                if ((Math1[n].K1.Length != Paras.Length))
                {
                    DispContant("第2、11个参数不对应");
                    return;
                }
                yR = Math1[n].m;
                rn = Math1[n].K1.Length / yR - 1;
                yR = yR - 1;
                xN = 0;
                for (I = 0; I <= yR; I++)
                {
                    for (c = 0; c <= rn; c++)
                    {
                        maxAi[xN] = Math1[n].K1[I, c];
                        xN = xN + 1;
                    }
                }
            }
            else
            {
                try
                {
                    Bound = Conversions.ToDouble(Maxa);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Bound = 10000;
                    ProjectData.ClearProjectError();
                }
                for (I = 0; I <= maxAi.Length - 1; I++)
                    maxAi[I] = Bound;
            }
            n = GetMathIndex(Mina);
            if ((n != -1))
            {
                if ((Math1[n].K1.Length != Paras.Length))
                {
                    DispContant("第2、12个参数不对应");
                    return;
                }
                yR = Math1[n].m;
                rn = Math1[n].K1.Length / yR - 1;
                yR = yR - 1;
                xN = 0;
                for (I = 0; I <= yR; I++)
                {
                    for (c = 0; c <= rn; c++)
                    {
                        minAi[xN] = Math1[n].K1[I, c];
                        xN = xN + 1;
                    }
                }
            }
            else
            {
                try
                {
                    Bound = Conversions.ToDouble(Mina);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Bound = -10000;
                    ProjectData.ClearProjectError();
                }
                for (I = 0; I <= maxAi.Length - 1; I++)
                    minAi[I] = Bound;
            }
            // The start values are read after both bounds because the random fallback draws each
            // value uniformly between its min and max. Text that is not a number takes that path.
            n = GetMathIndex(a0);
            if ((n != -1))
            {
                if ((Math1[n].K1.Length != Paras.Length))
                {
                    DispContant("第2、6个参数不对应");
                    return;
                }
                yR = Math1[n].m;
                rn = Math1[n].K1.Length / yR - 1;
                yR = yR - 1;
                xN = 0;
                for (I = 0; I <= yR; I++)
                {
                    for (c = 0; c <= rn; c++)
                    {
                        ai[xN] = Math1[n].K1[I, c];
                        xN = xN + 1;
                    }
                }
            }
            else
            {
                try
                {
                    Bound = Conversions.ToDouble(a0);
                    for (I = 0; I <= maxAi.Length - 1; I++)
                        ai[I] = Bound;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    var rnd = new Random(Environment.TickCount);
                    for (I = 0; I <= maxAi.Length - 1; I++)
                        ai[I] = ((maxAi[I] - minAi[I]) * rnd.NextDouble()) + minAi[I];
                    ProjectData.ClearProjectError();
                }
            }
            // An empty string means the run failed. A result of "1" is passed over with neither a
            // stored result nor a message.
            f = Run_Function.nlinFitDE(ref f, ref IndepNames, ref Paras, ref ai, ref X, ref Y, ref Zoon_, ref LoopSum_, ref Error_a, ref NGroup_, ref maxAi, ref minAi);
            if ((Operators.CompareString(f, "", false) == 0))
            {
                DispContant("执行出错,请检查你的表达式是否有误");
            }
            else if ((Operators.CompareString(f, "1", false) != 0))
            {
                Paras = f.Split(',');
                rn = Paras.Length - 1;
                var Result = new double[1, rn + 1];
                for (n = 0; n <= rn; n++)
                {
                    Result[0, n] = Conversions.ToDouble(Paras[n]);
                }
                n = MathIndex(Name_);
                Math1[n].m = 1;
                Math1[n].K1 = Result;
                显示矩阵(Result, 1, n);
            }
        }
    }
}
