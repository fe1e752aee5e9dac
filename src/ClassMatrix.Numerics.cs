/*
 * Numeric helpers of the same partial class: hex and binary text conversion, Fourier coefficients
 * computed by a generated VB script, linear solvers (Levinson, Gauss, Householder QR),
 * least-squares polynomial fitting, a search over basic solutions for linear programming,
 * big-integer square and prime tests, and two-sample t and F tests. Fourier relies on
 * GetShortFunctionExpress and FormNumber.RunCode. PolyFit hands its normal equations to the Gauss
 * solver, and LinProg_Call solves each candidate basis with GolubSolve. Both big-number tests
 * build their value with BigNumberValue. Both statistical tests share SampleMeanVar and BetaI, and
 * BetaI in turn uses GammaLn and BetaCF.
 */
using System;
using System.Globalization;
using System.Numerics;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace plugin
{
    public partial class ClassMatrix
    {
        //进制转换：b=5 把16进制文字（可带符号与小数点，大小写均可）转为2进制文字，不是16进制时返回""
        //b=2 把2进制文字（可带小数点）转为16进制文字
        public string Cov_2_10_16(string s, int a, int b)
        {
            // A character's index in this string is its digit value; the string is used both to
            // read hex digits and to write them.
            const string Hex = "0123456789ABCDEF";
            string sign = "";
            string st_, ed_;
            int i, j;

            // A leading sign is removed and only a minus is kept for the output. Strings.Mid is
            // 1-based, so this keeps everything after the first character.
            if (s.StartsWith("-") | s.StartsWith("+"))
            {
                if (s.StartsWith("-"))
                {
                    sign = "-";
                }
                s = Strings.Mid(s, 2, s.Length - 1);
            }
            // The text is split at the first dot: st_ is everything before it and ed_ everything
            // after it. A second dot stays inside ed_ and later fails digit validation, which
            // returns "".
            j = s.IndexOf(".");
            if (j > -1)
            {
                st_ = Strings.Mid(s, 1, j);
                ed_ = Strings.Mid(s, j + 2, s.Length - j - 1);
            }
            else
            {
                st_ = s;
                ed_ = "";
            }
            // A bare sign, a bare dot or empty text gives "".
            if (st_.Length + ed_.Length == 0)
            {
                return "";
            }

            // Example with b = 5: "-1A.8" gives integer bits 0001 1010, trimmed to 11010, and
            // fraction bits 1000, so the result is "-11010.1000". The fraction keeps its trailing
            // zeros.
            if (b == 5)
            {
                //16进制 → 2进制，每一位写成4位
                string[] part = { st_.ToUpper(), ed_.ToUpper() };
                string[] bin = { "", "" };
                for (i = 0; i <= 1; i++)
                {
                    for (j = 0; j < part[i].Length; j++)
                    {
                        // The text was upper-cased above, so a–f are found too; any other
                        // character returns "".
                        int d = Hex.IndexOf(part[i][j]);
                        if (d == -1)
                        {
                            return "";
                        }
                        bin[i] += Convert.ToString(d, 2).PadLeft(4, '0');
                    }
                }
                //去掉整数部分前面的0
                bin[0] = bin[0].TrimStart('0');
                // An integer part made only of zeros, or an empty one as in ".8", is printed as 0.
                if (bin[0] == "")
                {
                    bin[0] = "0";
                }
                return sign + bin[0] + (bin[1] == "" ? "" : "." + bin[1]);
            }
            else if (b == 2)
            {
                //2进制 → 16进制，整数部分在左边补0，小数部分在右边补0，凑成4位一组
                if (st_.Length % 4 != 0)
                {
                    // Padding keeps the 4-bit groups aligned to the dot. Example: "101.11" becomes
                    // "0101" and "1100", giving "5.C".
                    st_ = Strings.StrDup(4 - st_.Length % 4, '0') + st_;
                }
                if (ed_.Length % 4 != 0)
                {
                    ed_ = ed_ + Strings.StrDup(4 - ed_.Length % 4, '0');
                }
                string[] part = { st_, ed_ };
                string[] hex = { "", "" };
                for (i = 0; i <= 1; i++)
                {
                    for (j = 0; j < part[i].Length; j += 4)
                    {
                        int d = 0;
                        for (int k = j; k < j + 4; k++)
                        {
                            // Every character is checked, padding included, so any character other
                            // than 0 or 1 returns "".
                            if (part[i][k] != '0' & part[i][k] != '1')
                            {
                                return "";
                            }
                            // The group value is built most significant bit first; for example
                            // 1100 → 12 → 'C'.
                            d = d * 2 + (part[i][k] - '0');
                        }
                        hex[i] += Hex[d];
                    }
                }
                hex[0] = hex[0].TrimStart('0');
                if (hex[0] == "")
                {
                    hex[0] = "0";
                }
                // Trailing zero digits of the fraction are dropped here, unlike in the b = 5 path.
                // A fraction that ends up empty prints no dot.
                hex[1] = hex[1].TrimEnd('0');
                return sign + hex[0] + (hex[1] == "" ? "" : "." + hex[1]);
            }
            // Any b other than 5 or 2 gives "".
            return "";
        }

        //函数f（自变量名为x）在[a,b]上的傅里叶系数，L=b-a：
        //ret[k,0]=(2/L)∫f(t)cos(2πkt/L)dt，ret[k,1]=(2/L)∫f(t)sin(2πkt/L)dt，k=0..n
        //f写成脚本里的VB表达式，由RunCode用Simpson公式数值积分；f不能计算时返回false
        public bool Fourier(string f, string x, double a, double b, int n, double[,] ret)
        {
            //Simpson公式的区间数（偶数）
            int m = 1000 + 200 * n;
            // m = 1000 + 200n is always even, as Simpson's rule requires; n = 3 gives 1600
            // subintervals. The expression is translated first so that ln, lg and arc names become
            // VB calls. Whole-word occurrences of x are then renamed to the script's parameter.
            // The \b boundaries leave names such as exp intact when x is the variable.
            f = GetShortFunctionExpress(f);
            f = Regex.Replace(f, "\\b" + Regex.Escape(x) + "\\b", "Fourier_X");

            // a and b use the round-trip "R" format with the invariant culture, so the script's
            // literals parse exactly under any locale. Each y(i) is computed once and reused for
            // every k, with Simpson weights 1, 4, 2. The angle uses the point a + i·h itself, not
            // its offset from a.
            string code = "Private Function Fourier_F(ByVal Fourier_X As Double) As Double\r\n" +
                "Return " + f + "\r\n" +
                "End Function\r\n" +
                "Public Function Run() As String\r\n" +
                "Dim a As Double = " + a.ToString("R", CultureInfo.InvariantCulture) + "\r\n" +
                "Dim b As Double = " + b.ToString("R", CultureInfo.InvariantCulture) + "\r\n" +
                "Dim n As Integer = " + n.ToString() + "\r\n" +
                "Dim m As Integer = " + m.ToString() + "\r\n" +
                "Dim L As Double = b - a\r\n" +
                "Dim h As Double = L / m\r\n" +
                "Dim y(m) As Double\r\n" +
                "For i As Integer = 0 To m\r\n" +
                "y(i) = Fourier_F(a + i * h)\r\n" +
                "Next\r\n" +
                "Dim s As New System.Text.StringBuilder()\r\n" +
                "For k As Integer = 0 To n\r\n" +
                "Dim sc As Double = 0, ss As Double = 0, w As Double, t As Double\r\n" +
                "For i As Integer = 0 To m\r\n" +
                "If i = 0 Or i = m Then\r\nw = 1\r\nElseIf i Mod 2 = 1 Then\r\nw = 4\r\nElse\r\nw = 2\r\nEnd If\r\n" +
                "t = 2 * PI * k * (a + i * h) / L\r\n" +
                "sc += w * y(i) * Cos(t)\r\n" +
                "ss += w * y(i) * Sin(t)\r\n" +
                "Next\r\n" +
                "If k > 0 Then s.Append(\",\")\r\n" +
                "s.Append((2 / L * h / 3 * sc).ToString(\"R\", Globalization.CultureInfo.InvariantCulture))\r\n" +
                "s.Append(\",\")\r\n" +
                "s.Append((2 / L * h / 3 * ss).ToString(\"R\", Globalization.CultureInfo.InvariantCulture))\r\n" +
                "Next\r\n" +
                "Return s.ToString()\r\n" +
                "End Function";

            // An empty string from RunCode is treated as failure to evaluate f.
            string result = My.MyProject.Forms.FormNumber.RunCode(code);
            if (result == "")
            {
                return false;
            }
            string[] items = result.Split(',');
            // The output holds cos,sin pairs for k = 0..n joined by commas, so exactly 2(n+1)
            // items are expected. Invariant formatting ensures no comma appears inside a number.
            if (items.Length != 2 * (n + 1))
            {
                return false;
            }
            // ret is written in place, not reallocated, so the caller must pass at least (n+1)×2.
            // For k = 0 the sine value is 0 and ret[0,0] is twice the mean of f over [a,b].
            for (int k = 0; k <= n; k++)
            {
                ret[k, 0] = double.Parse(items[2 * k], CultureInfo.InvariantCulture);
                ret[k, 1] = double.Parse(items[2 * k + 1], CultureInfo.InvariantCulture);
            }
            return true;
        }

        //Levinson递推解对称Toeplitz方程组，T1为第一行，k为右端项，解放在b中；矩阵奇异时返回false
        public bool SolveEquToeplitz(double[] T1, double[] k, ref double[] b)
        {
            // T1 describes the whole symmetric Toeplitz matrix, whose entry (i,j) is T1[|i−j|]. k
            // must have at least n entries.
            int n = T1.Length;
            double[] r, y, z, x;
            double beta, alpha, mu;
            int i, j;

            // With a zero diagonal the normalization cannot be done, so the method returns false
            // at once.
            if (T1[0] == 0)
            {
                return false;
            }
            //归一化，使主对角线为1
            r = new double[n];
            for (i = 0; i < n; i++)
            {
                r[i] = T1[i] / T1[0];
            }
            x = new double[n];
            y = new double[n];
            z = new double[n];
            // k is divided by T1[0] as well, so x still solves the original, unnormalized system.
            // y is the auxiliary vector that is extended order by order alongside x.
            x[0] = k[0] / T1[0];
            if (n > 1)
            {
                y[0] = -r[1];
                alpha = -r[1];
                beta = 1;
                for (j = 1; j < n; j++)
                {
                    // beta is updated before each new order. Once it falls below 1e-14, the
                    // recursion cannot divide by it safely and returns false.
                    beta = (1 - alpha * alpha) * beta;
                    if (Math.Abs(beta) < 1.0E-14)
                    {
                        return false;
                    }
                    // mu is the residual of equation j under the current x, divided by beta; it
                    // becomes the new last entry x[j].
                    mu = k[j] / T1[0];
                    for (i = 0; i < j; i++)
                    {
                        mu -= r[i + 1] * x[j - 1 - i];
                    }
                    mu = mu / beta;
                    // z buffers the update because x[i] and x[j−1−i] are read in the same pass.
                    for (i = 0; i < j; i++)
                    {
                        z[i] = x[i] + mu * y[j - 1 - i];
                    }
                    for (i = 0; i < j; i++)
                    {
                        x[i] = z[i];
                    }
                    x[j] = mu;
                    // y is only extended while another order remains to be solved.
                    if (j < n - 1)
                    {
                        alpha = -r[j + 1];
                        for (i = 0; i < j; i++)
                        {
                            alpha -= r[i + 1] * y[j - 1 - i];
                        }
                        alpha = alpha / beta;
                        for (i = 0; i < j; i++)
                        {
                            z[i] = y[i] + alpha * y[j - 1 - i];
                        }
                        for (i = 0; i < j; i++)
                        {
                            y[i] = z[i];
                        }
                        y[j] = alpha;
                    }
                }
            }
            // Example: T1 = {2, 1}, k = {3, 3} gives r = {1, 0.5}, x0 = 1.5 and y0 = −0.5. At j =
            // 1, beta = 0.75, mu = (1.5 − 0.75)/0.75 = 1 and x0 = 1.5 − 0.5 = 1, so b = {1, 1}.
            b = x;
            return true;
        }

        //矩阵乘法C=A*B，inner为A的列数（B的行数）
        public void Math_Matrix_Mul(double[,] A, double[,] B, int inner, ref double[,] C)
        {
            // Rows come from A and columns from B. inner fixes how many columns of A are used, so
            // A may be wider than needed.
            int m = A.GetLength(0);
            int n = B.GetLength(1);
            C = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    double s = 0;
                    for (int k = 0; k < inner; k++)
                    {
                        s += A[i, k] * B[k, j];
                    }
                    C[i, j] = s;
                }
            }
        }

        //高斯消去法求X，使A*X=B；IsPivot为真时选列主元
        public double[,] Math_Matrix_Div_Gauss(ref double[,] A, ref double[,] B, ref bool IsPivot)
        {
            // Both inputs are cloned, so A and B stay unchanged despite being passed by ref. X has
            // B's column count.
            int n = A.GetLength(0);
            int p = B.GetLength(1);
            double[,] a = (double[,])A.Clone();
            double[,] X = (double[,])B.Clone();
            int i, j, k;
            double t;

            for (k = 0; k < n; k++)
            {
                if (IsPivot)
                {
                    // The row with the largest |a(i,k)| at or below k is swapped into place, in a
                    // and in X together, so each equation keeps its right-hand side.
                    int r = k;
                    for (i = k + 1; i < n; i++)
                    {
                        if (Math.Abs(a[i, k]) > Math.Abs(a[r, k]))
                        {
                            r = i;
                        }
                    }
                    if (r != k)
                    {
                        for (j = 0; j < n; j++)
                        {
                            t = a[k, j]; a[k, j] = a[r, j]; a[r, j] = t;
                        }
                        for (j = 0; j < p; j++)
                        {
                            t = X[k, j]; X[k, j] = X[r, j]; X[r, j] = t;
                        }
                    }
                }
                for (i = k + 1; i < n; i++)
                {
                    // This clears column k below the pivot. j starts at k because columns left of
                    // k are already zero in these rows.
                    t = a[i, k] / a[k, k];
                    for (j = k; j < n; j++)
                    {
                        a[i, j] -= t * a[k, j];
                    }
                    for (j = 0; j < p; j++)
                    {
                        X[i, j] -= t * X[k, j];
                    }
                }
            }
            //回代
            for (k = n - 1; k >= 0; k--)
            {
                for (j = 0; j < p; j++)
                {
                    // Back substitution on the upper triangle: the rows below k are already
                    // solved, so X(k,j) can overwrite its own right-hand side.
                    t = X[k, j];
                    for (i = k + 1; i < n; i++)
                    {
                        t -= a[k, i] * X[i, j];
                    }
                    X[k, j] = t / a[k, k];
                }
            }
            return X;
        }

        //最小二乘多项式拟合，x、y为n个点的列，k为(degree+1)×1的系数，常数项在前
        public void Math_Matrix_PolyFit(double[,] x, double[,] y, int n, int degree, ref double[,] k)
        {
            // The normal equations are N(r,c) = Σ x^(r+c) and Y(r) = Σ x^r·y. For degree 1, N is
            // [[n, Σx], [Σx, Σx²]].
            double[,] N = new double[degree + 1, degree + 1];
            double[,] Y = new double[degree + 1, 1];
            for (int i = 0; i < n; i++)
            {
                double p = 1;
                // The powers x^0..x^(2·degree) are built once per point, because N needs exponents
                // up to 2·degree.
                double[] xp = new double[2 * degree + 1];
                for (int j = 0; j <= 2 * degree; j++)
                {
                    xp[j] = p;
                    p *= x[i, 0];
                }
                for (int r = 0; r <= degree; r++)
                {
                    Y[r, 0] += xp[r] * y[i, 0];
                    for (int c = 0; c <= degree; c++)
                    {
                        N[r, c] += xp[r + c];
                    }
                }
            }
            bool IsPivot = true;
            // The system is solved with pivoting. k is replaced by a (degree+1)×1 array whose row
            // r is the coefficient of x^r.
            k = Math_Matrix_Div_Gauss(ref N, ref Y, ref IsPivot);
        }

        //Householder变换（Golub）的QR分解解n阶方程组A*C=B；R的对角元小于eps时矩阵奇异，返回false
        public bool Math_Matrix_GolubSolve(double[,] A, int n, double[,] B, double eps, ref double[,] C)
        {
            // R and Q start as copies of A and B. After the loop, the upper triangle of R and the
            // reflected right-hand sides in Q satisfy R·C = Q, which back substitution solves.
            int p = B.GetLength(1);
            double[,] R = (double[,])A.Clone();
            double[,] Q = (double[,])B.Clone();
            double[] v = new double[n];
            int i, j, k;
            double s, alpha, vv;

            for (k = 0; k < n; k++)
            {
                s = 0;
                for (i = k; i < n; i++)
                {
                    s += R[i, k] * R[i, k];
                }
                s = Math.Sqrt(s);
                // alpha takes the sign opposite to R(k,k), so v[k] = R(k,k) − alpha adds
                // magnitudes instead of cancelling. This also keeps vv positive whenever |alpha| ≥
                // eps.
                alpha = R[k, k] > 0 ? -s : s;
                // |alpha| is the norm of column k from row k down. Below eps the column adds
                // nothing new to the earlier ones, and false is returned.
                if (Math.Abs(alpha) < eps)
                {
                    return false;
                }
                vv = 0;
                for (i = k; i < n; i++)
                {
                    v[i] = R[i, k];
                }
                v[k] -= alpha;
                for (i = k; i < n; i++)
                {
                    vv += v[i] * v[i];
                }
                //H=I-2vv'/(v'v) 作用在R的其余列与B上
                for (j = k + 1; j < n; j++)
                {
                    s = 0;
                    for (i = k; i < n; i++)
                    {
                        s += v[i] * R[i, j];
                    }
                    s = 2 * s / vv;
                    for (i = k; i < n; i++)
                    {
                        R[i, j] -= s * v[i];
                    }
                }
                for (j = 0; j < p; j++)
                {
                    s = 0;
                    for (i = k; i < n; i++)
                    {
                        s += v[i] * Q[i, j];
                    }
                    s = 2 * s / vv;
                    for (i = k; i < n; i++)
                    {
                        Q[i, j] -= s * v[i];
                    }
                }
                // Column k itself is not reflected. Its diagonal is set to alpha, and the entries
                // below it are never read by back substitution.
                R[k, k] = alpha;
            }
            //回代
            C = new double[n, p];
            for (j = 0; j < p; j++)
            {
                for (k = n - 1; k >= 0; k--)
                {
                    s = Q[k, j];
                    for (i = k + 1; i < n; i++)
                    {
                        s -= R[k, i] * C[i, j];
                    }
                    // R(k,k) equals an alpha that passed the eps check, so this division never
                    // divides by a value below eps.
                    C[k, j] = s / R[k, k];
                }
            }
            return true;
        }

        //在0..i1列中递归地选出CondNumber+1个基变量（IsUnknownVar标记已选，StartColumn为下一个可选的列，ChosenCount为已选的个数），
        //用GolubSolve解方阵方程组，在没有负值、假变量（IsZeroVar）为0的解中保留目标函数f·x最大的g与x
        public void LinProg_Call(ref bool[] IsUnknownVar, ref double[,] C2, ref int StartColumn, ref double[,] B0_, ref double[,] B1_, ref double[,] A, ref int i1, ref int CondNumber, ref int ChosenCount, ref double[] f, ref double g, ref double[] x, ref double[] C1, ref bool[] IsZeroVar)
        {
            // The same eps decides singularity, rejects negative values and rounds tiny values to
            // zero.
            const double eps = 1.0E-10;
            int j, r, col;
            double v, s;

            // The recursion stops once CondNumber+1 columns are marked. Those columns of A's first
            // CondNumber+1 rows form the square matrix C2, with B0_ as the right-hand side.
            if (ChosenCount == CondNumber + 1)
            {
                //基变量已选够：解方程组
                col = 0;
                for (j = 0; j <= i1; j++)
                {
                    if (IsUnknownVar[j])
                    {
                        for (r = 0; r <= CondNumber; r++)
                        {
                            C2[r, col] = A[r, j];
                        }
                        col += 1;
                    }
                }
                // A singular basis is skipped without changing g or x.
                if (!Math_Matrix_GolubSolve(C2, CondNumber + 1, B0_, eps, ref B1_))
                {
                    return;
                }
                col = 0;
                s = 0;
                for (j = 0; j <= i1; j++)
                {
                    C1[j] = 0;
                    if (IsUnknownVar[j])
                    {
                        v = B1_[col, 0];
                        col += 1;
                        // A basis is rejected if any value is clearly negative, or if a variable
                        // marked in IsZeroVar is clearly non-zero.
                        if (v < -eps | (IsZeroVar[j] & Math.Abs(v) > eps))
                        {
                            return;
                        }
                        //舍去计算误差
                        if (Math.Abs(v) > eps)
                        {
                            C1[j] = v;
                        }
                    }
                    // C1 is rewritten for every column, with 0 for non-basic ones, so s is the
                    // objective over all i1+1 variables.
                    s += f[j] * C1[j];
                }
                // Only a strictly larger value replaces g, so among ties the first basis found is
                // kept. g must start below every reachable objective for x to be filled.
                if (s > g)
                {
                    g = s;
                    Array.Copy(C1, x, i1 + 1);
                }
                return;
            }

            //还要选CondNumber+1-ChosenCount列，剩下的列必须够用
            for (j = StartColumn; j <= i1 - CondNumber + ChosenCount; j++)
            {
                // The loop bound i1 − CondNumber + ChosenCount leaves enough columns for the rest
                // of the choice; with i1 = 4, CondNumber = 2 and nothing chosen yet, j runs up to
                // 2. Marking, counting and unmarking around the call backtracks the shared by-ref
                // state.
                IsUnknownVar[j] = true;
                ChosenCount += 1;
                // Next exists because a ref argument needs a variable. The next level only picks
                // columns after j, so each combination is visited exactly once.
                int Next = j + 1;
                LinProg_Call(ref IsUnknownVar, ref C2, ref Next, ref B0_, ref B1_, ref A, ref i1, ref CondNumber, ref ChosenCount, ref f, ref g, ref x, ref C1, ref IsZeroVar);
                ChosenCount -= 1;
                IsUnknownVar[j] = false;
            }
        }

        //10^9进制的大整数（A[0]为最低位）是否为完全平方数：是返回1，否则返回-1
        public int BigNumberIsSqureNumber(long[] A)
        {
            // A negative value is never a square. Otherwise the floor square root is squared back
            // and compared with n.
            BigInteger n = BigNumberValue(A);
            if (n.Sign < 0)
            {
                return -1;
            }
            BigInteger r = BigNumberSqrt(n);
            return r * r == n ? 1 : -1;
        }

        //Miller-Rabin素性检验：合数返回-1，（很可能是）素数返回0
        public int BigNumberIsPrime(long[] A)
        {
            int[] Primes = { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37, 41, 43, 47, 53, 59, 61, 67, 71 };
            // Trial division by the 20 primes settles small inputs. Any n that gets past it is odd
            // and greater than 71.
            BigInteger n = BigNumberValue(A);
            if (n < 2)
            {
                return -1;
            }
            foreach (int p in Primes)
            {
                if (n == p)
                {
                    return 0;
                }
                if (n % p == 0)
                {
                    return -1;
                }
            }
            //n-1=d*2^s
            BigInteger d = n - 1;
            // This writes n − 1 = d·2^s with d odd; for example, n = 97 gives d = 3 and s = 5.
            int s = 0;
            while (d.IsEven)
            {
                d /= 2;
                s += 1;
            }
            foreach (int p in Primes)
            {
                // n passes base p if p^d is 1 or n − 1, or if repeated squaring reaches n − 1
                // within s − 1 steps. Failing any base proves n composite; passing all 20 returns
                // 0.
                BigInteger y = BigInteger.ModPow(p, d, n);
                if (y == 1 | y == n - 1)
                {
                    continue;
                }
                int i;
                for (i = 1; i < s; i++)
                {
                    y = BigInteger.ModPow(y, 2, n);
                    if (y == n - 1)
                    {
                        break;
                    }
                }
                // i reaches s only when no squaring hit n − 1.
                if (i >= s)
                {
                    return -1;
                }
            }
            return 0;
        }

        private BigInteger BigNumberValue(long[] A)
        {
            // Horner's scheme over base-10^9 digits, starting from the most significant: A = {5,
            // 2} gives 2·10^9 + 5.
            BigInteger n = 0;
            for (int i = A.Length - 1; i >= 0; i--)
            {
                n = n * 1000000000 + A[i];
            }
            return n;
        }

        //整数平方根（牛顿迭代，向下取整）
        private BigInteger BigNumberSqrt(BigInteger n)
        {
            if (n < 2)
            {
                return n;
            }
            // The start is 2^(4·bytes+1), which is above √n because n < 2^(8·bytes). Shift binds
            // more loosely than + and /, so the exponent is (8·bytes+1)/2 + 1.
            BigInteger x = BigInteger.One << (n.ToByteArray().Length * 8 + 1) / 2 + 1;
            while (true)
            {
                BigInteger y = (x + n / x) / 2;
                // Starting above √n, Newton steps decrease; the first step that does not decrease
                // leaves x equal to floor(√n). Example n = 10: 32, 16, 8, 4, 3, then 3 again, so 3
                // is returned.
                if (y >= x)
                {
                    return x;
                }
                x = y;
            }
        }

        //双侧两样本t检验（合并方差，自由度n1+n2-2）：两样本均值在显著性水平a下有差异返回1，否则返回0
        public double Test_T(ref double[,] y1, ref double[,] y2, ref double a)
        {
            double m1 = 0, m2 = 0, s1 = 0, s2 = 0;
            // The lengths count every element of each array, whatever its shape.
            int n1 = y1.Length, n2 = y2.Length;
            SampleMeanVar(y1, ref m1, ref s1);
            SampleMeanVar(y2, ref m2, ref s2);
            double df = n1 + n2 - 2;
            // Pooled variance, weighting each sample's variance by its n−1.
            double sp = ((n1 - 1) * s1 + (n2 - 1) * s2) / df;
            double t = (m1 - m2) / Math.Sqrt(sp * (1.0 / n1 + 1.0 / n2));
            //双侧概率 P(|T|>=|t|)=I_{df/(df+t^2)}(df/2,1/2)
            double p = BetaI(df / 2, 0.5, df / (df + t * t));
            // Example: equal means give t = 0, so the Beta argument is 1 and p = 1, and 0 is
            // returned for any a ≤ 1.
            return p < a ? 1 : 0;
        }

        //双侧F检验（自由度n1-1与n2-1）：两样本方差在显著性水平a下有差异返回1，否则返回0
        public double Test_F(ref double[,] y1, ref double[,] y2, ref double a)
        {
            double m1 = 0, m2 = 0, s1 = 0, s2 = 0;
            SampleMeanVar(y1, ref m1, ref s1);
            SampleMeanVar(y2, ref m2, ref s2);
            double d1 = y1.Length - 1, d2 = y2.Length - 1;
            // F is the ratio of the sample variances in argument order.
            double F = s1 / s2;
            //F分布函数 P(X<=F)=I_{d1F/(d1F+d2)}(d1/2,d2/2)
            double p = BetaI(d1 / 2, d2 / 2, d1 * F / (d1 * F + d2));
            // Doubling the smaller tail makes the test two-sided. Equal variances and equal sizes
            // give x = 0.5, I = 0.5 and p = 1.
            p = 2 * Math.Min(p, 1 - p);
            return p < a ? 1 : 0;
        }

        //样本（矩阵的全部元素）的均值与方差（除以n-1）
        private void SampleMeanVar(double[,] y, ref double m, ref double s)
        {
            m = 0;
            s = 0;
            foreach (double v in y)
            {
                m += v;
            }
            // The mean is taken over all elements; the variance then divides by n−1.
            m /= y.Length;
            foreach (double v in y)
            {
                s += (v - m) * (v - m);
            }
            s /= y.Length - 1;
        }

        //ln Γ(x)，Lanczos近似
        private double GammaLn(double x)
        {
            double[] c = { 76.18009172947146, -86.50532032941677, 24.01409824083091, -1.231739572450155, 0.1208650973866179E-2, -0.5395239384953E-5 };
            // x must be positive, because the final logarithm divides by x. y steps through
            // x+1..x+6 to build the series s.
            double y = x;
            double t = x + 5.5;
            t -= (x + 0.5) * Math.Log(t);
            double s = 1.000000000190015;
            for (int j = 0; j <= 5; j++)
            {
                y += 1;
                s += c[j] / y;
            }
            return -t + Math.Log(2.5066282746310005 * s / x);
        }

        //正则化不完全Beta函数 I_x(a,b)
        private double BetaI(double a, double b, double x)
        {
            if (x <= 0)
            {
                return 0;
            }
            if (x >= 1)
            {
                return 1;
            }
            // bt is x^a(1−x)^b/B(a,b), computed in logs from GammaLn so that large a and b do not
            // overflow.
            double bt = Math.Exp(GammaLn(a + b) - GammaLn(a) - GammaLn(b) + a * Math.Log(x) + b * Math.Log(1 - x));
            // The continued fraction converges quickly below (a+1)/(a+b+2). Above that point the
            // symmetry I_x(a,b) = 1 − I_(1−x)(b,a) is used.
            if (x < (a + 1) / (a + b + 2))
            {
                return bt * BetaCF(a, b, x) / a;
            }
            return 1 - bt * BetaCF(b, a, 1 - x) / b;
        }

        //不完全Beta函数的连分式（Lentz方法）
        private double BetaCF(double a, double b, double x)
        {
            const double FPMIN = 1.0E-300;
            double qab = a + b, qap = a + 1, qam = a - 1;
            double c = 1, d = 1 - qab * x / qap;
            // Modified Lentz method: any denominator close to zero is replaced by FPMIN, so no
            // step divides by zero.
            if (Math.Abs(d) < FPMIN)
            {
                d = FPMIN;
            }
            d = 1 / d;
            double h = d;
            for (int m = 1; m <= 300; m++)
            {
                int m2 = 2 * m;
                // Each pass applies an even term m(b−m)x/((a+2m−1)(a+2m)), then an odd term
                // −(a+m)(a+b+m)x/((a+2m)(a+2m+1)).
                double aa = m * (b - m) * x / ((qam + m2) * (a + m2));
                d = 1 + aa * d;
                if (Math.Abs(d) < FPMIN) d = FPMIN;
                c = 1 + aa / c;
                if (Math.Abs(c) < FPMIN) c = FPMIN;
                d = 1 / d;
                h *= d * c;
                aa = -(a + m) * (qab + m) * x / ((a + m2) * (qap + m2));
                d = 1 + aa * d;
                if (Math.Abs(d) < FPMIN) d = FPMIN;
                c = 1 + aa / c;
                if (Math.Abs(c) < FPMIN) c = FPMIN;
                d = 1 / d;
                double del = d * c;
                h *= del;
                // The loop stops when a full step changes h by a relative amount under 1e-15.
                // After 300 passes h is returned as it stands.
                if (Math.Abs(del - 1) < 1.0E-15)
                {
                    break;
                }
            }
            return h;
        }

        //把计算器的表达式写成脚本里的VB表达式：去掉空格，ln → Log，lg → Log10，反三角函数；VB能读的保持不变
        public string GetShortFunctionExpress(string f)
        {
            // Spaces are removed first so the (?=\() lookahead sees the bracket right after the
            // name; "ln (x)" still converts.
            f = f.Replace(" ", "");
            // \b prevents matches inside longer names, and case is ignored, so "LN(" converts too.
            // Example: "ln(x)+arcsin(x)" becomes "Log(x)+Asin(x)".
            f = Regex.Replace(f, @"\bln(?=\()", "Log", RegexOptions.IgnoreCase);
            f = Regex.Replace(f, @"\blg(?=\()", "Log10", RegexOptions.IgnoreCase);
            f = Regex.Replace(f, @"\barc(sin|cos|tan)(?=\()", "A$1", RegexOptions.IgnoreCase);
            return f;
        }
    }
}
