/*
 * Fits curves for ClassMatrix. GaussionFit fits one Gaussian peak A*exp(-((x-xc)/w)^2) in one of
 * two ways. With Type_ 1 it solves in closed form from a quadratic fit of ln y. With Type_ 2 it
 * adds an offset and runs a bounded random population search that lowers the residual sum of
 * squares. Any other Type_ returns 0 without touching ret. nlinFitAutoFind and nlinFitDE do no
 * fitting themselves: they load script files, fill in formulas and data, and hand them to
 * FormNumber to run, and nlinFitDE first writes its data to a fresh file from GetTempFilePath.
 * CopyArry2DTo1D flattens a 2D array row by row.
 */
using System;
using System.Windows.Forms;

namespace plugin
{
    public partial class ClassMatrix
    {
        //一元高斯拟合位置
        /// <param name="y">因变量</param>
        /// <param name="x">自变量</param>
        /// <param name="ret">[0][0]:Ae:高斯模拟函数，[0][1]:峰值位置，[0][2]:半峰宽，[0][3]:基线</param>
        /// <param name="Maxa">参数约束范围（上限）</param>
        /// <param name="Mina">参数约束范围(下限)</param>
        /// <param name="Type_">1:一次高斯拟合，2：直接拟合</param>
        public short GaussionFit(ref double[,] y, ref double[,] x, ref double[,] ret, ref double[,] Maxa, ref double[,] Mina, ref short Type_)
        {
            //参数
            double a, b, c, d = 0;
            //方差
            double q, u;
            // In the direct fit, p[g] is the residual sum of squares of population member g, the
            // bar that member's next trial must meet or beat.
            double[] p;
            // In the direct fit, o holds 101 population members, one row each, with columns
            // amplitude, centre, width and offset in the same order as ret[0,0..3].
            double[,] o;
            //随机数
            double s;
            //最大最小值
            double h, i;
            double m;

            int j, f, g;

            int r = 0;

            // x and y are read as single-column arrays with x.Length rows, so j is the last row
            // index and y needs at least as many rows.
            j = x.Length - 1;

            //一次高斯拟合
            if (Type_ == 1)
            {
                // A*Exp(-(x-xc)^2)/(2*w^2)); 两边取对数 y = lnA-(x-xc)*(x-xc)/(2*w^2)
                for (f = 0; f <= j; f++)
                {
                    // The log-linear route needs ln y at every point, so any zero or negative
                    // sample ends the fit with -1 before ret is touched.
                    if (y[f, 0] <= 0)
                        return -1;
                }
                var n = new double[j + 1, 1];
                for (f = 0; f <= j; f++)
                    n[f, 0] = Math.Log(y[f, 0]);
                var k = new double[3, 1];
                // The formulas below read k[0], k[1] and k[2] as the constant, linear and squared
                // coefficients of ln y against x; a squared coefficient that is zero or positive
                // means ln y has no maximum, so the method returns -2.
                Math_Matrix_PolyFit(x, n, x.Length, 2, ref k);
                //未找到峰
                if (k[2, 0] >= 0)
                    return -2;

                ret = new double[1, 4];
                {
                    // With ln y = lnA - ((x-xc)/w)^2 we get k2 = -1/w^2, k1 = 2xc/w^2 and k0 = lnA
                    // - xc^2/w^2; for k = {0, 4, -1} this gives w = 1, xc = 2 and A = e^4, since
                    // 4x - x^2 = 4 - (x-2)^2.
                    ret[0, 2] = Math.Sqrt(-1 / k[2, 0]);  //半徐 
                    ret[0, 1] = -k[1, 0] / (k[2, 0] + k[2, 0]); //谱线位置
                    ret[0, 0] = Math.Exp(k[0, 0] - k[2, 0] * ret[0, 1] * ret[0, 1]); //强度值 
                }
                //残差平方和
                for (f = 0; f <= j; f++)
                {
                    {
                        m = (x[f, 0] - ret[0, 1]) / ret[0, 2];
                        m = y[f, 0] - ret[0, 0] * Math.Exp(-m * m);
                        // ret was just created as zeros, so ret[0,3] ends as the residual sum of
                        // squares of A*exp(-((x-xc)/w)^2) against y; this closed-form route has no
                        // offset term.
                        ret[0, 3] += m * m;
                    }
                }

                return 0;
            }

            //直接拟合
            if (Type_ == 2)
            {
                //计算期望
                m = x[0, 0];
                h = m;
                i = m;
                // Because min and max both start from the first sample, else-if is enough: no
                // later value can be both above the max and below the min.
                for (f = 1; f <= j; f++)
                {
                    if (x[f, 0] > h)
                        h = x[f, 0];
                    else if (x[f, 0] < i)
                        i = x[f, 0];
                    m += x[f, 0];
                }

                // Starting guesses: centre b is the mean of x, width c is the full span max x -
                // min x, and offset d stays 0.
                b = m / x.Length;
                c = h - i;
                h = y[0, 0];
                i = h;
                for (f = 1; f <= j; f++)
                {
                    if (y[f, 0] > h)
                        h = y[f, 0];
                    else if (y[f, 0] < i)
                        i = y[f, 0];
                }

                // h becomes the largest magnitude in y, max(max y, |min y|), which scales the
                // default amplitude and offset bounds.
                i = Math.Abs(i);
                if (h < i)
                    h = i;
                a = -(d == h ? 1 : 0);

                //设置约束范围
                if (Maxa[0, 0] == 0 & Mina[0, 0] == 0)
                {
                    // Defaults are set only when both amplitude bounds are zero. Amplitude gets
                    // [0, 100h], offset ±100h, centre ±100|b|, and width an upper bound of 100c,
                    // with Mina[2,0] kept from the caller. Example: h = 5 and b = 3 give amplitude
                    // [0, 500], offset [-500, 500] and centre [-300, 300]. The bounds are written
                    // into the caller's arrays, so a later call with the same arrays takes the
                    // clamping branch instead.
                    Maxa[0, 0] = 100 * h;
                    if (h < 0)
                    {
                        Mina[0, 0] = Maxa[0, 0];
                        Maxa[0, 0] = -Maxa[0, 0];
                    }

                    Maxa[3, 0] = Maxa[0, 0]; // 最大约束
                    Mina[3, 0] = -Maxa[3, 0];

                    Maxa[1, 0] = b * 100;
                    // For a zero or negative mean the signs are swapped so that Mina[1,0] stays at
                    // or below Maxa[1,0].
                    if (b > 0)
                        Mina[1, 0] = -Maxa[1, 0];
                    else
                    {
                        Mina[1, 0] = Maxa[1, 0];
                        Maxa[1, 0] = -Mina[1, 0];
                    }

                    Maxa[2, 0] = c * 100;
                }
                else // 判断初始值是否在约束范围内，否则进行修正
                {
                    // With bounds supplied by the caller, each starting guess is clamped into its
                    // own range one parameter at a time.
                    if (a > Maxa[0, 0])
                        a = Maxa[0, 0];
                    else if (a < Mina[0, 0])
                        a = Mina[0, 0];
                    if (b > Maxa[1, 0])
                        b = Maxa[1, 0];
                    else if (b < Mina[1, 0])
                        b = Mina[1, 0];
                    if (c > Maxa[2, 0])
                        c = Maxa[2, 0];
                    else if (c < Mina[2, 0])
                        c = Mina[2, 0];
                    if (d > Maxa[3, 0])
                        d = Maxa[3, 0];
                    else if (d < Mina[3, 0])
                        d = Mina[3, 0];
                }

                //初值赋值到缓存区
                ret = new double[1, 5];
                {
                    // ret[0,0..3] is the best point found so far and steers every later sampling
                    // step; ret[0,4] receives the final residual sum of squares.
                    ret[0, 0] = a;
                    ret[0, 1] = b;
                    ret[0, 2] = c;
                    ret[0, 3] = d;
                }

                o = new double[101, 4]; // 类似Excel 非线性回归工具存储中间公式位置
                p = new double[101]; // 公式结果

                //给随机变量赋上种子
                var t = new Random(Environment.TickCount);
                //内层循环总计数
                r = 0;
                //求初始残差方差和
                q = 0d;
                // q starts as the cost of the starting guess and only ever goes down, always
                // matching the point held in ret.
                for (f = 0; f <= j; f++)
                {
                    {
                        m = (x[f, 0] - b) / c;
                        m = a * Math.Exp(-m * m) + d - y[f, 0];
                        q += m * m;
                    }
                }

                //判断是否已经满足要求
                if (q <= 0.0000000000000001)
                {
                    ret[0, 4] = q;
                    // A start already within 1e-16 returns before any random sampling.
                    return 0;
                }

                g = 0;
                // Builds members g = 0 to 100. Each component is the current best plus up to one
                // eighth of its bound width either way, then clamped; for a centre range [-300,
                // 300], s = 0.9 adds 0.4*600/4 = 60. The Random is seeded from
                // Environment.TickCount, so repeated runs on the same data can end at different
                // fits.
                while (true)
                {
                    //根据初值产生101组随机变量
                    s = t.NextDouble();
                    {
                        a = ret[0, 0] + (s - 0.5d) * (Maxa[0, 0] - Mina[0, 0]) / 4;
                        if (a > Maxa[0, 0])
                            a = Maxa[0, 0];
                        else if (a < Mina[0, 0])
                            a = Mina[0, 0];
                    }

                    s = t.NextDouble();
                    {
                        b = ret[0, 1] + (s - 0.5d) * (Maxa[1, 0] - Mina[1, 0]) / 4;
                        if (b > Maxa[1, 0])
                            b = Maxa[1, 0];
                        else if (b < Mina[1, 0])
                            b = Mina[1, 0];
                    }

                    s = t.NextDouble();
                    {
                        c = ret[0, 2] + (s - 0.5d) * (Maxa[2, 0] - Mina[2, 0]) / 4;
                        if (c > Maxa[2, 0])
                            c = Maxa[2, 0];
                        else if (c < Mina[2, 0])
                            c = Mina[2, 0];
                    }

                    s = t.NextDouble();
                    {
                        d = ret[0, 3] + (s - 0.5d) * (Maxa[3, 0] - Mina[3, 0]) / 4;
                        if (d > Maxa[3, 0])
                            d = Maxa[3, 0];
                        else if (d < Mina[3, 0])
                            d = Mina[3, 0];
                    }

                    // 求随机变量残差平方和
                    u = 0d;
                    for (f = 0; f <= j; f++)
                    {
                        m = (x[f, 0] - b) / c;
                        m = a * Math.Exp(-m * m) + d - y[f, 0];
                        u += m * m;
                    }

                    // 保存初值产生的结果到缓存区
                    o[g, 0] = a;
                    o[g, 1] = b;
                    o[g, 2] = c;
                    o[g, 3] = d;
                    p[g] = u;

                    // 记录当前最优点
                    if (u <= q)
                    {
                        // Using <= lets an equal-cost point replace the best; because ret moves
                        // here, later members are centred on the improved point.
                        q = u;
                        for (f = 0; f <= 3; f++)
                            ret[0, f] = o[g, f];
                        // 已经满足精度，直接退出
                        if (q <= 0.0000000000000001)
                        {
                            ret[0, 4] = q;
                            return 0;
                        }
                    }

                    // g counts the members built so far; the loop ends once g passes 100, leaving
                    // o and p full.
                    g += 1;
                    if (g <= 100)
                        continue;
                    break;
                }

                // Runs up to 6000 generations over all 101 members. Each member tries up to three
                // candidate moves and keeps the first one whose cost does not exceed its own p[g].
                for (r = 0; r < 6000; r++) // 内层循环控制
                {
                    for (g = 0; g <= 100; g++)
                    {
                        s = t.NextDouble();
                        // The first move extrapolates away from the best: new = o + s*(o - best)
                        // with s in [0, 1), so o = 4, best = 2 and s = 0.5 give 5.
                        a = o[g, 0] + s * (o[g, 0] - ret[0, 0]);
                        s = t.NextDouble();
                        b = o[g, 1] + s * (o[g, 1] - ret[0, 1]);
                        s = t.NextDouble();
                        c = o[g, 2] + s * (o[g, 2] - ret[0, 2]);
                        s = t.NextDouble();
                        d = o[g, 3] + s * (o[g, 3] - ret[0, 3]);

                        //new group out of in the constraint range?
                        if (a > Maxa[0, 0] | a < Mina[0, 0])
                            a = (Mina[0, 0] + Maxa[0, 0]) / 2 + s * (Maxa[0, 0] - Mina[0, 0]) / 4;
                        // An out-of-range component is reset to its bound midpoint plus s times a
                        // quarter of the width, landing in [mid, mid + width/4); all four resets
                        // here use the s drawn for d.
                        if (b > Maxa[1, 0] | b < Mina[1, 0])
                            b = (Mina[1, 0] + Maxa[1, 0]) / 2 + s * (Maxa[1, 0] - Mina[1, 0]) / 4;
                        if (c > Maxa[2, 0] | c < Mina[2, 0])
                            c = (Mina[2, 0] + Maxa[2, 0]) / 2 + s * (Maxa[2, 0] - Mina[2, 0]) / 4;
                        if (d > Maxa[3, 0] | d < Mina[3, 0])
                            d = (Mina[3, 0] + Maxa[3, 0]) / 2 + s * (Maxa[3, 0] - Mina[3, 0]) / 4;

                        //求新的随机变量残差平方和
                        u = 0d;
                        for (f = 0; f <= j; f++)
                        {
                            m = (x[f, 0] - b) / c;
                            m = a * Math.Exp(-m * m) + d - y[f, 0];
                            u += m * m;
                        }

                        //优于原值?
                        bool better = u <= p[g];
                        if (!better)
                        {
                            //所有新值都偏离Maximum and minimum范围
                            s = t.NextDouble();
                            // The second move uses weights 0.5 - s and 0.5 + s, which sum to 1, so
                            // the point lies between the member and the best or past the best by
                            // up to half the gap. With o = 0 and best = 10, s = 0.2 gives 7 and s
                            // = 0.8 gives 13.
                            a = o[g, 0] * (0.5d - s) + ret[0, 0] * (0.5d + s); // ret[0][0]最可靠的最优点估计值.
                            s = t.NextDouble();
                            b = o[g, 1] * (0.5d - s) + ret[0, 1] * (0.5d + s);
                            s = t.NextDouble();
                            c = o[g, 2] * (0.5d - s) + ret[0, 2] * (0.5d + s);
                            s = t.NextDouble();
                            d = o[g, 3] * (0.5d - s) + ret[0, 3] * (0.5d + s);
                            if (a > Maxa[0, 0] | a < Mina[0, 0])
                                a = (Mina[0, 0] + Maxa[0, 0]) / 2 + s * (Maxa[0, 0] - Mina[0, 0]) / 4;
                            if (b > Maxa[1, 0] | b < Mina[1, 0])
                                b = (Mina[1, 0] + Maxa[1, 0]) / 2 + s * (Maxa[1, 0] - Mina[1, 0]) / 4;
                            if (c > Maxa[2, 0] | c < Mina[2, 0])
                                c = (Mina[2, 0] + Maxa[2, 0]) / 2 + s * (Maxa[2, 0] - Mina[2, 0]) / 4;
                            if (d > Maxa[3, 0] | d < Mina[3, 0])
                                d = (Mina[3, 0] + Maxa[3, 0]) / 2 + s * (Maxa[3, 0] - Mina[3, 0]) / 4;

                            //求新的随机变量残差平方和
                            u = 0d;
                            for (f = 0; f <= j; f++)
                            {
                                m = (x[f, 0] - b) / c;
                                m = a * Math.Exp(-m * m) + d - y[f, 0];
                                u += m * m;
                            }

                            //优于原值?
                            better = u <= p[g];
                            if (!better)
                            {
                                //逼近最优点
                                s = t.NextDouble();
                                // The third move is a plain mix, s*o + (1 - s)*best, which lies on
                                // the segment between the member and the best before any reset.
                                a = o[g, 0] * s + ret[0, 0] * (1 - s); // ret[0][0]最可靠的最优点估计值.
                                s = t.NextDouble();
                                b = o[g, 1] * s + ret[0, 1] * (1 - s);
                                s = t.NextDouble();
                                c = o[g, 2] * s + ret[0, 2] * (1 - s);
                                s = t.NextDouble();
                                d = o[g, 3] * s + ret[0, 3] * (1 - s);
                                if (a > Maxa[0, 0] | a < Mina[0, 0])
                                    a = (Mina[0, 0] + Maxa[0, 0]) / 2 + s * (Maxa[0, 0] - Mina[0, 0]) / 4;
                                if (b > Maxa[1, 0] | b < Mina[1, 0])
                                    b = (Mina[1, 0] + Maxa[1, 0]) / 2 + s * (Maxa[1, 0] - Mina[1, 0]) / 4;
                                if (c > Maxa[2, 0] | c < Mina[2, 0])
                                    c = (Mina[2, 0] + Maxa[2, 0]) / 2 + s * (Maxa[2, 0] - Mina[2, 0]) / 4;
                                if (d > Maxa[3, 0] | d < Mina[3, 0])
                                    d = (Mina[3, 0] + Maxa[3, 0]) / 2 + s * (Maxa[3, 0] - Mina[3, 0]) / 4;

                                //求新的随机变量残差平方和
                                u = 0d;
                                for (f = 0; f <= j; f++)
                                {
                                    m = (x[f, 0] - b) / c;
                                    m = a * Math.Exp(-m * m) + d - y[f, 0];
                                    u += m * m;
                                }
                                //优于原值?Yes, Write to Buffer:，No, 退出
                                better = u <= p[g];
                            }
                        }

                        //Yes, Write to Buffer:
                        if (better)
                        {
                            // An accepted move replaces member g and its cost, and it becomes the
                            // global best when it is no worse than q, which can end the search
                            // early at 1e-16.
                            p[g] = u;
                            o[g, 0] = a;
                            o[g, 1] = b;
                            o[g, 2] = c;
                            o[g, 3] = d;
                            if (u <= q)
                            {
                                q = u;
                                for (f = 0; f <= 3; f++)
                                    ret[0, f] = o[g, f];
                                //已经满足要求，退出
                                if (q <= 0.0000000000000001)
                                {
                                    ret[0, 4] = q;
                                    return 0;
                                }
                            }
                        }
                    }
                }
            }
            else
                return 0;

            //计算拟合残差
            ret[0, 4] = q;
            //返回正常运行
            return 0;
        }

        //非线性多项式拟合
        public void nlinFitAutoFind(ref Matrix y, ref Matrix x, ref int Loopn, ref KeyEventArgs e)
        {
            string[] fs;
            string expression, fitVar, argument;
            int n, n1;
            int m = x.K1.Length / x.K1.GetLength(0);
            string fpt = My.MyProject.Forms.FormNumber.ApplicationDirectoryName + "\\Formula\\" + m.ToString() + ".txt";
            if (!My.MyProject.Computer.FileSystem.FileExists(fpt))
            {
                My.MyProject.Forms.FormNumber.DispContant("缺少文件【" + fpt + "】,请自行构建此情况下的公式库");
                return;
            }

            // Lowercasing and removing spaces here is what lets the regexes below match with [a-z]
            // only and with no blanks around each =.
            string wst = My.MyProject.Computer.FileSystem.ReadAllText(fpt, System.Text.Encoding.Default).ToLower().Replace(" ", "");
            // An entry is the text inside one pair of braces that contains argument=, fit_var= and
            // expression= in that order; text lacking any of the three keys is not matched.
            System.Text.RegularExpressions.Regex entryRegex = new System.Text.RegularExpressions.Regex(@"(?<={)[^}]*argument\=[^}]+fit_var\=[^}]+expression\=[^}]+(?=})");
            if (!entryRegex.IsMatch(wst))
            {
                My.MyProject.Forms.FormNumber.DispContant("文件里没有可用公式");
                return;
            }

            string fpt0 = My.MyProject.Forms.FormNumber.ApplicationDirectoryName + "nlinFitMulFind.sym";
            if (!My.MyProject.Computer.FileSystem.FileExists(fpt0))
            {
                My.MyProject.Forms.FormNumber.DispContant("文件丢失:" + fpt0);
                return;
            }
            // The script is lowercased first, then every occurrence of the substrings sy and sx is
            // replaced by the names of y and x, wherever it appears in the text.
            fpt0 = My.MyProject.Computer.FileSystem.ReadAllText(fpt0, System.Text.Encoding.UTF8).ToLower().Replace("sy", y.Name).Replace("sx", x.Name);
            // These three indices are slots in row 1 of SymsMath; each formula entry overwrites
            // them before the script runs, so the script sees one formula at a time.
            int fIndex = My.MyProject.Forms.FormNumber.SymIndex("sk_f");
            int aIndex = My.MyProject.Forms.FormNumber.SymIndex("sk_a");
            int xIndex = My.MyProject.Forms.FormNumber.SymIndex("sk_x");
            // Splitting on carriage return alone gives one script line per element, and m is
            // reused as the last line index.
            fs = fpt0.Split('\r');
            m = fs.Length - 1;
            System.Text.RegularExpressions.Regex argumentRegex = new System.Text.RegularExpressions.Regex(@"(?<=argument\=)[a-z\d,_]+");
            System.Text.RegularExpressions.Regex fitVarRegex = new System.Text.RegularExpressions.Regex(@"(?<=fit_var\=)[a-z\d,_]+");
            // Each regex takes the first run of allowed characters after its key, so a value stops
            // at the first character outside its class, such as a semicolon.
            System.Text.RegularExpressions.Regex expressionRegex = new System.Text.RegularExpressions.Regex(@"(?<=expression\=)[a-z\d\+\-\*\/\\\^\.\()_]+");
            foreach (System.Text.RegularExpressions.Match entry in entryRegex.Matches(wst))
            {
                expression = expressionRegex.Match(entry.Value).Value;
                My.MyProject.Forms.FormNumber.SymsMath[1, fIndex] = expression;
                argument = argumentRegex.Match(entry.Value).Value;
                My.MyProject.Forms.FormNumber.SymsMath[1, xIndex] = argument;
                fitVar = fitVarRegex.Match(entry.Value).Value;
                My.MyProject.Forms.FormNumber.SymsMath[1, aIndex] = fitVar;
                My.MyProject.Forms.FormNumber.DispContant("Expression = " + expression);
                My.MyProject.Forms.FormNumber.DispContant("Argument = " + argument);
                My.MyProject.Forms.FormNumber.DispContant("Fit_var = " + fitVar);

                // The whole script runs Loopn times for each formula entry; DoEvents before each
                // line keeps the window responsive during long runs.
                for (n1 = 0; n1 < Loopn; n1++)
                {
                    for (n = 0; n <= m; n++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        My.MyProject.Forms.FormNumber.RunMyCode(fs[n], ref e);
                    }
                }
            }
            // After all entries are done, die is run on the four sk_ symbols, including sk_b,
            // which this method never assigns.
            My.MyProject.Forms.FormNumber.RunMyCode("die(sk_f)", ref e);
            My.MyProject.Forms.FormNumber.RunMyCode("die(sk_b)", ref e);
            My.MyProject.Forms.FormNumber.RunMyCode("die(sk_a)", ref e);
            My.MyProject.Forms.FormNumber.RunMyCode("die(sk_x)", ref e);
        }

        public string GetTempFilePath()
        {
            string TempPath = My.MyProject.Forms.FormNumber.ApplicationDirectoryName + "TempFile\\";
            if (!My.MyProject.Computer.FileSystem.DirectoryExists(TempPath))
                My.MyProject.Computer.FileSystem.CreateDirectory(TempPath);
            // The file name is the current tick count; an existing file of that name is deleted so
            // the caller's appends start from an empty file.
            TempPath = TempPath + Environment.TickCount.ToString();
            if (My.MyProject.Computer.FileSystem.FileExists(TempPath))
                My.MyProject.Computer.FileSystem.DeleteFile(TempPath);
            return TempPath;
        }

        //非线性DE拟合
        public string nlinFitDE(ref string f, ref string[] x, ref string[] a, ref double[] a0, ref double[,] xdata, ref double[] ydata, ref double Zoon, ref int LoopSum, ref double Error_, ref int NGrop, ref double[] Maxa, ref double[] Mina)
        {
            //提取模版
            string fpt = My.MyProject.Forms.FormNumber.ApplicationDirectoryName + "nlinFitDE.sym";
            // A missing template makes the method return the string "1" without running anything.
            if (!My.MyProject.Computer.FileSystem.FileExists(fpt))
            {
                My.MyProject.Forms.FormNumber.DispContant("文件丢失:" + fpt);
                return "1";
            }
            fpt = My.MyProject.Computer.FileSystem.ReadAllText(fpt, System.Text.Encoding.UTF8);

            //解析公式
            int i, j, n;
            int m = x.Length - 1;
            int m1 = a.Length - 1;
            // Variable and parameter names are matched as whole words and first become #(i,k) and
            // &(k). These placeholders keep later whole-word replacements from hitting an x or a
            // already inserted, and become x and a only at the end. Example: x = {t}, a = {k} and
            // f = k*t end as a(0)*x(i,0)-x(i,1).
            for (i = 0; i <= m; i++)
                f = My.MyProject.Forms.FormNumber.RegReplace(f, @"\b" + x[i] + @"\b", "#(i," + i.ToString() + ")");
            for (i = 0; i <= m1; i++)
                f = My.MyProject.Forms.FormNumber.RegReplace(f, @"\b" + a[i] + @"\b", "&(" + i.ToString() + ")");
            // Appending -x(i,m+1) makes f the model minus the observed value, which sits in the
            // column after the x columns of each data row.
            f = f + "-x(i," + (m + 1).ToString() + ")"; //注意，所有参数全部输入
            f = f.Replace("&", "a").Replace("#", "x");


            string strbuff, OutFPT;
            //写模版环境参数
            fpt = fpt.Replace("@f", f).Replace("@LS", LoopSum.ToString()).Replace("@NG", NGrop.ToString());
            //准备误差参数
            fpt = fpt.Replace("@ZM", Zoon.ToString()).Replace("@ER", Error_.ToString());
            //get实验数据长度
            m1 = ydata.Length;
            // xdata is read as ydata.Length rows and m becomes its last column index, so
            // xdata.Length must be a multiple of ydata.Length.
            m = xdata.Length / m1 - 1;
            m1 -= 1;

            //生成数据文件
            OutFPT = GetTempFilePath();
            strbuff = "";
            fpt = fpt.Replace("@PH", OutFPT);
            // f is a ref parameter, so clearing it here leaves the caller's string empty after the
            // call.
            f = "";
            n = 0;
            //写入实验参数
            for (i = 0; i <= m1; i++)
            {
                // Each data row is written as its x values and then y, comma separated and ended
                // by a semicolon, with all rows on one text line.
                for (j = 0; j <= m; j++)
                {
                    strbuff = strbuff + xdata[i, j].ToString() + ",";
                    n++;
                    // The buffer is flushed to the file after every 513 counted values to keep the
                    // string short. y values are not counted, and the count carries on across the
                    // sections below.
                    if (n > 512)
                    {
                        n = 0;
                        System.IO.File.AppendAllText(OutFPT, strbuff, System.Text.Encoding.UTF8);
                        strbuff = "";
                    }
                }
                strbuff = strbuff + ydata[i].ToString() + ";";
            }

            //写入期望值,范围约束
            strbuff = strbuff + "\r\n";
            // Three comma-terminated lines follow: starting values a0, upper bounds Maxa and lower
            // bounds Mina. The bound loops use a0's length, so Maxa and Mina need at least that
            // many entries.
            m1 = a0.Length - 1;
            for (i = 0; i <= m1; i++)
            {
                strbuff = strbuff + a0[i].ToString() + ",";
                n++;
                if (n > 512)
                {
                    n = 0;
                    System.IO.File.AppendAllText(OutFPT, strbuff, System.Text.Encoding.UTF8);
                    strbuff = "";
                }
            }
            strbuff = strbuff + "\r\n";
            for (i = 0; i <= m1; i++)
            {
                strbuff = strbuff + Maxa[i].ToString() + ",";
                n++;
                if (n > 512)
                {
                    n = 0;
                    System.IO.File.AppendAllText(OutFPT, strbuff, System.Text.Encoding.UTF8);
                    strbuff = "";
                }
            }
            strbuff = strbuff + "\r\n";
            for (i = 0; i <= m1; i++)
            {
                strbuff = strbuff + Mina[i].ToString() + ",";
                n++;
                if (n > 512)
                {
                    n = 0;
                    System.IO.File.AppendAllText(OutFPT, strbuff, System.Text.Encoding.UTF8);
                    strbuff = "";
                }
            }
            // This last append writes whatever remains after the final flush, so the file is
            // complete before the template runs.
            System.IO.File.AppendAllText(OutFPT, strbuff, System.Text.Encoding.UTF8);
            //运行模版
            return My.MyProject.Forms.FormNumber.RunCode(fpt);
        }

        //将二维数组变换成一维
        public double[] CopyArry2DTo1D(ref double[,] x)
        {
            int i, j, n6;
            int n = x.GetLength(0);
            n6 = x.Length;
            // Copies row by row, so a 2 by 3 array becomes x00, x01, x02, x10, x11, x12. An array
            // with zero rows throws DivideByZeroException here, because the column count is Length
            // divided by the row count.
            int m = n6 / n - 1;
            n = n - 1;
            n6 = n6 - 1;
            var functionReturnValue = new double[n6 + 1];
            n6 = 0;
            for (i = 0; i <= n; i++)
            {
                for (j = 0; j <= m; j++)
                {
                    functionReturnValue[n6] = x[i, j];
                    n6 = n6 + 1;
                }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Holds one flag per digit 1 to 9 at indices 1 to 9 of Number; index 0 is left at its
        /// default.
        /// </summary>
        private class kakuroClass
        {
            public bool[] Number;

            public kakuroClass()
            {
                Number = new bool[10];
                for (int n = 1; n <= 9; n++)
                    Number[n] = false;
            }
        }
    }
}
