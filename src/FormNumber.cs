/*
 * Carries out calculator commands for a Windows Forms form: each method takes operand names or
 * literal text, resolves names through the symbol table SymsMath or the matrix list Math1, checks
 * shapes and values, and hands the arithmetic to Run_Function or to helpers on the same form. A
 * method that stores a result puts it in the entry returned for name_ by SymIndex or MathIndex and
 * shows it with DispSyms or 显示矩阵, and it does so only after all of its checks have passed.
 * Rejected input is reported with DispContant and the method returns early. Parse failures are
 * caught, passed through the Visual Basic ProjectData error state, and also end the method early.
 * LevinsonToeplitz, FuzzyMatrix and RemoveDuplication work on arrays supplied by the caller and
 * hand results back through ref parameters.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;



namespace plugin
{
    public partial class FormNumber : Form
    {

        /// <summary>
        /// Applies a digit-wise operation to numbers held as text and writes the result to symbol
        /// name_. Type_ 1 is AND, 2 is OR, 3 is XOR, and any other value inverts a alone.
        /// </summary>
        private void BitCompute(string a, string b, uint Type_, string name_)
        {
            string st_, ed_;
            bool IsNonNegative;
            string st2_ = default(string), ed2_ = default(string);
            bool IsNonNegative2;

            // A name found in the symbol table is replaced by its stored value; any other text is
            // used as the literal operand.
            int i = GetSymIndex(a);
            if ((i > -1))
            {
                a = SymsMath[1, i];
            }

            // An empty b skips the lookup. Only a Type_ below 4 reads b later.
            if ((Strings.StrComp(b, "", 0) != 0))
            {
                i = GetSymIndex(b);
                if ((i > -1))
                {
                    b = SymsMath[1, i];
                }
            }

            int j;
            // The rest of the method treats the converted text as '0' and '1' digits with an
            // optional '-' and '.'. An empty result is the only failure this code checks for.
            string ret = Run_Function.Cov_2_10_16(a, 0, 5);
            if ((Strings.StrComp(ret, "", 0) == 0))
            {
                DispContant("错误的16进制数据:" + a);
                return;
            }
            a = ret;

            // Splits at the first '.', using 1-based Mid: with "101.01", j is 3, so st_ is "101"
            // and ed_ is "01". A '.' in the first position (j = 0) is not split, and the whole
            // text stays in st_.
            j = a.IndexOf(".");
            if ((j > 0))
            {
                st_ = Strings.Mid(a, 1, j);
                ed_ = Strings.Mid(a, j + 1 + 1, a.Length - j - 1);
            }
            else
            {
                st_ = a;
                ed_ = "";
            }

            // The sign is removed here and added back below as an extra leading digit, so the
            // digit loops never meet a '-'.
            if (st_.StartsWith("-"))
            {
                IsNonNegative = false;
                st_ = Strings.Mid(st_, 1 + 1, st_.Length - 1);
            }
            else
            {
                IsNonNegative = true;
            }

            // Only a Type_ below 4 converts and aligns b. For Type_ 4 and above, st2_ and ed2_
            // stay unset, and the default branch never reads them.
            if ((Type_ < 4u))
            {
                ret = Run_Function.Cov_2_10_16(b, 0, 5);
                if ((Strings.StrComp(ret, "", 0) == 0))
                {
                    DispContant("错误的16进制数据:" + b);
                    return;
                }
                b = ret;

                j = b.IndexOf(".");
                if ((j > 0))
                {
                    st2_ = Strings.Mid(b, 1, j);
                    ed2_ = Strings.Mid(b, j + 1 + 1, b.Length - j - 1);
                }
                else
                {
                    st2_ = b;
                    ed2_ = "";
                }

                if (st2_.StartsWith("-"))
                {
                    IsNonNegative2 = false;
                    st2_ = Strings.Mid(st2_, 1 + 1, st2_.Length - 1);
                }
                else
                {
                    IsNonNegative2 = true;
                }

                // Integer parts are zero-padded on the left and fractions on the right, so each
                // digit position lines up. For example, "110" and "11" become "110" and "011", and
                // fractions "1" and "011" become "100" and "011".
                if ((st_.Length > st2_.Length))
                {
                    st2_ = Strings.StrDup(st_.Length - st2_.Length, '0') + st2_;
                }
                else
                {
                    st_ = Strings.StrDup(st2_.Length - st_.Length, '0') + st_;
                }
                if ((ed_.Length > ed2_.Length))
                {
                    ed2_ = ed2_ + Strings.StrDup(ed_.Length - ed2_.Length, '0');
                }
                else
                {
                    ed_ = ed_ + Strings.StrDup(ed2_.Length - ed_.Length, '0');
                }

                // The sign digit ('0' for non-negative, '1' for negative) is added after padding,
                // so it takes part in the operation like any other digit.
                if (IsNonNegative2)
                {
                    st2_ = '0' + st2_;
                }
                else
                {
                    st2_ = '1' + st2_;
                }
            }

            // a gets its sign digit in every case, because the one-operand inversion also flips
            // it.
            if ((IsNonNegative))
            {
                st_ = '0' + st_;
            }
            else
            {
                st_ = '1' + st_;
            }

            ret = "";

            // Cov_Bit:
            switch (Type_)
            {
                // Each case walks the integer digits from the rightmost (j runs from Length down
                // to 1) and prepends each result, then appends the fraction digits left to right
                // after a '.'. For example, AND of "0110" and "0011" gives "0010".
                case 1u:
                    {
                        j = st_.Length;
                        while ((j > 0))
                        {
                            a = Strings.Mid(st_, j, 1);
                            b = Strings.Mid(st2_, j, 1);

                            // A digit is '1' only where both operand digits are '1'. The
                            // non-short-circuit & evaluates both comparisons.
                            if ((Strings.StrComp("1", b, 0) == 0 & Strings.StrComp(a, "1", 0) == 0))
                            {
                                ret = '1' + ret;
                            }
                            else
                            {
                                ret = '0' + ret;
                            }
                            j += -1;
                        }

                        // The fraction loop runs ed_.Length times. ed2_ was padded to that length,
                        // so Mid never reads past its end.
                        if ((ed_.Length > 0))
                        {
                            j = 0;
                            ret += '.';
                            while ((j < ed_.Length))
                            {
                                j += 1;
                                a = Strings.Mid(ed_, j, 1);
                                b = Strings.Mid(ed2_, j, 1);

                                if ((Strings.StrComp("1", b, 0) == 0 & Strings.StrComp(a, "1", 0) == 0))
                                {
                                    ret += '1';
                                }
                                else
                                {
                                    ret += '0';
                                }
                            }
                        }
                        break;
                    }

                // OR sets a digit when either operand digit is '1'. Because this includes the sign
                // digit, OR with a negative operand always gives a negative result.
                case 2u:
                    {
                        j = st_.Length;
                        while ((j > 0))
                        {
                            a = Strings.Mid(st_, j, 1);
                            b = Strings.Mid(st2_, j, 1);

                            if ((Strings.StrComp("1", b, 0) == 0 | Strings.StrComp(a, "1", 0) == 0))
                            {
                                ret = '1' + ret;
                            }
                            else
                            {
                                ret = '0' + ret;
                            }
                            j += -1;
                        }

                        if ((ed_.Length > 0))
                        {
                            j = 0;
                            ret += '.';
                            while ((j < ed_.Length))
                            {
                                j += 1;
                                a = Strings.Mid(ed_, j, 1);
                                b = Strings.Mid(ed2_, j, 1);

                                if ((Strings.StrComp("1", b, 0) == 0 | Strings.StrComp(a, "1", 0) == 0))
                                {
                                    ret += '1';
                                }
                                else
                                {
                                    ret += '0';
                                }
                            }
                        }
                        break;
                    }

                // XOR gives '0' for equal digits and '1' for different ones. The sign digit
                // follows the same rule, so two negative operands give a non-negative result.
                case 3u:
                    {
                        j = st_.Length;
                        while ((j > 0))
                        {
                            a = Strings.Mid(st_, j, 1);
                            b = Strings.Mid(st2_, j, 1);

                            if ((Strings.StrComp(a, b, 0) == 0))
                            {
                                ret = '0' + ret;
                            }
                            else
                            {
                                ret = '1' + ret;
                            }
                            j += -1;
                        }

                        if ((ed_.Length > 0))
                        {
                            j = 0;
                            ret += '.';
                            while ((j < ed_.Length))
                            {
                                j += 1;
                                a = Strings.Mid(ed_, j, 1);
                                b = Strings.Mid(ed2_, j, 1);

                                if ((Strings.StrComp(a, b, 0) == 0))
                                {
                                    ret += '0';
                                }
                                else
                                {
                                    ret += '1';
                                }
                            }
                        }
                        break;
                    }

                // Every digit of a is inverted, sign digit included, so the sign always flips. b
                // is ignored here, even when Type_ 0 has converted it.
                default:
                    {
                        j = st_.Length;
                        while ((j > 0))
                        {
                            a = Strings.Mid(st_, j, 1);

                            if ((Strings.StrComp(a, "1", 0) == 0))
                            {
                                ret = '0' + ret;
                            }
                            else
                            {
                                ret = '1' + ret;
                            }
                            j += -1;
                        }

                        if ((ed_.Length > 0))
                        {
                            j = 0;
                            ret += '.';
                            while ((j < ed_.Length))
                            {
                                j += 1;
                                a = Strings.Mid(ed_, j, 1);

                                if ((Strings.StrComp(a, "1", 0) == 0))
                                {
                                    ret += '0';
                                }
                                else
                                {
                                    ret += '1';
                                }
                            }
                        }
                        break;
                    }
            }

            // The leading digit of ret is the sign digit produced by the operation; it decides the
            // sign of the final value.
            if ((ret.StartsWith("0")))
            {
                IsNonNegative = true;
            }
            else
            {
                IsNonNegative = false;
            }

            // Mid from position 2 drops the sign digit, so "0010" becomes "010".
            a = Strings.Mid(ret, 1 + 1, ret.Length - 1);

            // The remaining digits are converted back with mode 2 rather than the 5 used when
            // parsing. A '-' is then prefixed if the sign digit was '1'.
            ret = Run_Function.Cov_2_10_16(a, 0, 2);

            if ((!IsNonNegative))
            {
                ret = '-' + ret;
            }

            // The text result is written to row 1 of SymsMath at the index SymIndex gives for
            // name_, and that entry is then displayed.
            i = SymIndex(name_);
            SymsMath[1, i] = ret;

            DispSyms(ref i);
        }

        /// <summary>
        /// Passes the function text f, the variable x, bounds a and b, and count n to
        /// Run_Function.Fourier, which fills an (n + 1)-by-2 array. On success, that array becomes
        /// matrix name_.
        /// </summary>
        private void Fourier(string f, string n, string a, string b, string x, string name_)
        {
            double b_, a_;
            double[,] ret;

            // f may name a stored symbol, in which case its stored text is used instead.
            int i = GetSymIndex(f);
            if ((i > -1))
            {
                f = SymsMath[1, i];
            }

            // n must parse as an integer of at least 1. m serves only this check, and n is parsed
            // again below.
            try
            {
                int m = Conversions.ToInteger(n);
                if (m < 1)
                {
                    DispContant("参数必须大于0" + n);
                    return;
                }
            }
            catch (Exception ex)

            {
                ProjectData.SetProjectError(ex);
                DispContant("参数有误:" + n);
                ProjectData.ClearProjectError();
                return;
            }

            // Both bounds must parse as doubles. No order between a and b is checked here.
            try
            {
                a_ = Conversions.ToDouble(a);
                b_ = Conversions.ToDouble(b);
            }
            catch (Exception ex1)

            {
                ProjectData.SetProjectError(ex1);
                DispContant("逼近区间出现非数字参数");
                ProjectData.ClearProjectError();
                return;
            }

            // The array has one row for each index from 0 to n and two columns, so n = 3 gives a
            // 4-by-2 array.
            ret = new double[Conversions.ToInteger(n) + 1, 2];
            // Run_Function.Fourier fills ret in place and reports failure through its return
            // value.
            if (Run_Function.Fourier(f, x, a_, b_, Conversions.ToInteger(n), ret))
            {
                i = MathIndex(name_);
                // The stored m is n + 1, the row count of ret.
                Math1[i].m = (int)Math.Round(Conversions.ToDouble(n) + 1d);
                Math1[i].SetK(ret);
                显示矩阵(ret, (int)Math.Round(Conversions.ToDouble(n) + 1d), i);
            }
            else
            {
                DispContant("函数运行出错,请仔细检查你的输入参数是否有误.");
            }
        }

        /// <summary>
        /// Solves T·x = B for a symmetric Toeplitz T by reducing T to its defining vector and
        /// calling Run_Function.SolveEquToeplitz. ret is assigned only on success, as a column. The
        /// branches below choose among three ways T may be given, based on n and T.Length.
        /// </summary>
        private bool LevinsonToeplitz(double[,] T, double[,] B, int n, ref double[,] ret)
        {
            double[] k;
            int i, LastColumn, i0, i1;
            double[] T1;
            double[] b;
            int m;

            // Full n-by-n form. Every entry right of the diagonal must equal its mirror, and every
            // subdiagonal must be constant: T[i1, i1 - m] must equal T[m, 0]. For n = 3, this
            // compares T[0,2] with T[2,0] and T[2,2] with T[0,0].
            if ((n * n) == T.Length)
            {
                i = n;
                n += -1;
                LastColumn = 0;
                for (m = 0; m <= n; m++)
                {
                    i0 = 1;
                    for (i1 = m + 1; i1 <= n; i1++)
                    {
                        if (T[m, i1] != T[i1, m] | T[m, 0] != T[i1, i0])
                        {
                            DispContant("矩阵非对称Toeplitz矩阵.");
                            return false;
                        }
                        i0 += 1;
                    }
                }
            }
            else if (n == 1)
            {
                // With n = 1, T is read as a single row: T[0, 0] to T[0, T.Length - 1] are copied,
                // and the system size is T.Length. A 1-by-1 T with n = 1 is caught by the first
                // branch instead.
                n = 0;
                LastColumn = T.Length - 1;
                i = T.Length;
            }
            else if (n == T.Length)
            {
                // When n equals T.Length, T is read as an n-by-1 column, and only column 0 is
                // copied.
                i = n;
                n += -1;
                LastColumn = 0;
            }
            else
            {
                DispContant("矩阵变量维数不正确.");
                return false;
            }

            // i now holds the system size. B must have exactly that many elements and is read from
            // its first column.
            if ((B.Length != i))
            {
                DispContant("2矩阵变量维数不正确.");
                return false;
            }

            // T1 receives the defining vector: the first column in the square and column forms, or
            // the single row otherwise. i0 counts the elements copied.
            i0 = 0;
            i = i - 1;
            T1 = new double[i + 1];
            k = new double[i + 1];
            b = new double[1];

            for (m = 0; m <= n; m++)
            {
                for (i1 = 0; i1 <= LastColumn; i1++)
                {
                    T1[i0] = T[m, i1];
                    i0 += 1;
                }
            }

            n = B.Length - 1;
            for (m = 0; m <= n; m++)
            {
                k[m] = B[m, 0];
            }

            // b starts with one element and is passed by reference, so the solver can replace it.
            // Its first B.Length entries form the n-by-1 result.
            if (Run_Function.SolveEquToeplitz(T1, k, ref b))
            {
                ret = new double[n + 1, 1];
                for (m = 0; m <= n; m++)
                {
                    ret[m, 0] = b[m];
                }
                return true;
            }
            else
            {
                DispContant("Toeplitz矩阵当中数据有误,矩阵奇异.");
                return false;
            }
        }

        /// <summary>
        /// Fits y on x by least squares with an intercept and stores the coefficients as name_. It
        /// also stores name_ + "_reg", whose two rows give, for each y column, the residual sum of
        /// squares and the correlation between fitted and observed values.
        /// </summary>
        private void linreg(string y, string x, string name_)
        {
            int Index;
            int n, n1, i, j, n2;
            double[,] ret;
            int Index1;
            double[,] T, TT, NUMY, Var, NUM;

            Index = GetMathIndex(y);
            if ((Index == -1))
            {
                DispContant("无法识别的矩阵变量:" + y);
                return;
            }

            Index1 = GetMathIndex(x);
            if ((Index1 == -1))
            {
                DispContant("无法识别的矩阵变量:" + x);
                return;
            }

            // Both matrices must share m. n1 is x's column count (K1.Length / m), and n2 is the
            // last column index of y.
            if ((Math1[Index].m != Math1[Index1].m))
            {
                DispContant("矩阵行数不一致");
                return;
            }

            n = Math1[Index1].m;
            n1 = Math1[Index1].K1.Length / n;
            // 得到行数   
            n2 = Math1[Index].K1.Length / n - 1; // n2从0开始
            n = n - 1; // n从0开始
            // T is the design matrix: column 0 is all ones for the intercept, and columns 1 to n1
            // copy x. Five observations and two predictors give a 5-by-3 T. TT is its transpose,
            // filled in the same pass.
            T = new double[n + 1, n1 + 1];

            TT = new double[n1 + 1, n + 1];
            NUMY = new double[n1 + 1, n1 + 1];
            Var = new double[n1 + 1, n2 + 1];

            ret = new double[1, 1];

            // 得到数据矩阵T
            for (i = 0; i <= n; i++)
            {
                T[i, 0] = 1;
                TT[0, i] = 1;
                for (j = 1; j <= n1; j++)
                {
                    T[i, j] = Math1[Index1].K1[i, j - 1];
                    TT[j, i] = T[i, j];
                }
            }

            // 计算得到数据矩阵
            n = n + 1;
            // n is back to the observation count. NUMY and Var were preallocated as (n1 +
            // 1)-square and (n1 + 1)-by-(n2 + 1), the shapes of TT·T and TT·y.
            Run_Function.Math_Matrix_Mul(TT, T, n, ref NUMY);
            Run_Function.Math_Matrix_Mul(TT, Math1[Index].K1, n, ref Var);
            bool IsPivot = true;
            // The coefficients come from Math_Matrix_Div_Gauss applied to NUMY and Var. The result
            // has one column per y column, and row 0 holds the intercept.
            ret = Run_Function.Math_Matrix_Div_Gauss(ref NUMY, ref Var, ref IsPivot);
            // 求出a
            Run_Function.Math_Matrix_Mul(T, ret, n1 + 1, ref NUMY);
            // NUMY has been reused for T·ret, the fitted values. n returns to being the last row
            // index for the sums.
            n = n - 1;


            // 得到所有值
            Var = new double[6, n2 + 1];
            // Var is reused as six accumulators per y column: the sums of y, of fitted values and
            // of their products, the residual sum of squares, and two deviation sums filled
            // further down.
            for (i = 0; i <= n; i++)
            {
                for (j = 0; j <= n2; j++)
                {
                    Var[0, j] = Var[0, j] + Math1[Index].K1[i, j];
                    Var[1, j] = Var[1, j] + NUMY[i, j];
                    Var[2, j] = Var[2, j] + NUMY[i, j] * Math1[Index].K1[i, j];
                    Var[3, j] = Var[3, j] + Math.Pow(NUMY[i, j] - Math1[Index].K1[i, j], 2);
                }
            }
            // Rows 0 to 2 become means by dividing by the observation count. Row 3 stays a sum.
            n = n + 1;
            for (i = 0; i <= n2; i++)
            {
                Var[0, i] = Var[0, i] / n;
                Var[1, i] = Var[1, i] / n;
                Var[2, i] = Var[2, i] / n;
            }

            // 求出相关系数
            n1 = n * n;
            // n1 now holds the squared observation count, so Var[4] · Var[5] / n1 is the product
            // of the two population variances.
            n = n - 1;

            // Var[4] sums the squared deviations of y from its mean, and Var[5] does the same for
            // the fitted values.
            for (i = 0; i <= n; i++)
            {
                for (j = 0; j <= n2; j++)
                {
                    Var[4, j] = Var[4, j] + Math.Pow(Math1[Index].K1[i, j] - Var[0, j], 2);
                    Var[5, j] = Var[5, j] + Math.Pow(NUMY[i, j] - Var[1, j], 2);
                }
            }

            NUM = new double[2, n2 + 1];

            // The correlation is (mean(ŷy) − ȳ·mean(ŷ)) / sqrt(var y · var ŷ). For y = 1, 2, 3
            // fitted exactly: (14/3 − 4) / (2/3) = 1. A constant y column makes the denominator
            // zero.
            for (j = 0; j <= n2; j++)
            {
                NUM[0, j] = Var[3, j];
                NUM[1, j] = (Var[2, j] - Var[0, j] * Var[1, j]) / Math.Sqrt((Var[4, j] * Var[5, j]) / n1);
            }

            // The coefficient matrix is stored with m set to its row count, n1 + 1.
            Index = MathIndex(name_);
            Math1[Index].m = ret.GetLength(0);
            Math1[Index].K1 = ret;
            显示矩阵(ret, Math1[Index].m, Index);

            // Row 0 of the "_reg" entry is the residual sum of squares, and row 1 is the
            // correlation, one column per y column.
            Index = MathIndex(name_ + "_reg");
            Math1[Index].m = 2;
            Math1[Index].K1 = NUM;
            显示矩阵(NUM, 2, Index);
        }

        /// <summary>
        /// Validates fuzzy matrices with Run_Function.FuzzyIsMatrix, then dispatches on RunType. 1
        /// reports whether A is fuzzy, 0 is FuzzyResidual, -1 reports properties, 5 is FuzzyCut, 2
        /// is intersection, 3 is union, 4 is FuzzyMul and 6 is FuzzySolve.
        /// </summary>
        private bool FuzzyMatrix(double[,] A, int A_m, double[,] B, int B_m, ref double[,] ret, int RunType)
        {
            int A_n;
            double ret_;
            string prop_;

            // The column count comes from the element count: a 3-by-4 A with A_m = 3 gives 12 / 3
            // = 4.
            A_n = (int)Math.Round(A.Length / (double)A_m);

            // 基本属性
            if (RunType == 1 | RunType == 0 | RunType == -1)
            {
                // A return of 0 from FuzzyIsMatrix is taken as valid. Any other value is shown as
                // the element that failed the check.
                ret_ = Run_Function.FuzzyIsMatrix(A, A_m, A_n);

                if ((RunType == 1))
                {
                    if ((ret_ != 0d))
                    {
                        DispContant("此矩阵非模糊矩阵,因为当中出现元素:" + ret_);
                    }
                    else
                    {
                        DispContant("此矩阵是模糊矩阵");
                    }
                    // Type 1 only reports its finding, and it returns false so no result is
                    // signalled; type -1 does the same.
                    return false;
                }
                else if ((RunType == 0))
                {
                    if ((ret_ != 0d))
                    {
                        DispContant("此矩阵非模糊矩阵,因为当中出现元素:" + ret_ + ",因此不能进行求余运算.");
                        return false;

                    }
                    Run_Function.FuzzyResidual(A, A_m, A_n, ref ret);
                }
                else
                {
                    if ((ret_ != 0d))
                    {
                        DispContant("此矩阵非模糊矩阵,因为当中出现元素:" + ret_ + ",因此不能进行模糊矩阵性质判断.");
                        return false;
                    }
                    // The properties need a square matrix. A non-square A is reported as having
                    // none of them.
                    if ((A_m != A_n))
                    {
                        DispContant("此模糊矩阵不具有自反关系,不具有对称关系,不具有传递关系.");
                        return false;

                    }

                    // 自反性
                    A_n = Run_Function.FuzzyProperty(A, A_m);
                    // A_n is reused for FuzzyProperty's flag value, read as bits: 1 means
                    // reflexive, 2 means symmetric, and anything left over means transitive. For
                    // 7: reflexive, leaving 6; 6 % 4 is 2, so symmetric, leaving 4; transitive.
                    // For 5: reflexive, but 4 % 4 is 0, so not symmetric; transitive.
                    prop_ = "此模糊矩阵:";
                    if ((A_n % 2 == 1))
                    {
                        prop_ += "具有自反关系,";
                        A_n += -1;
                    }
                    else
                    {
                        prop_ += "不具有自反关系,";
                    }

                    // 对称性
                    if ((A_n % 4 == 2))
                    {
                        A_n += -2;
                        prop_ += "具有对称关系,";
                    }
                    else
                    {
                        prop_ += "不具有对称关系,";
                    }

                    // 传递性
                    if ((A_n == 0))
                    {
                        prop_ += "不具有传递关系.";
                    }
                    else
                    {
                        prop_ += "具有传递关系.";
                    }
                    DispContant(prop_);

                    return false;
                }
            }
            else
            {
                // All remaining types first require A to pass the fuzzy check.
                ret_ = Run_Function.FuzzyIsMatrix(A, A_m, A_n);
                if ((ret_ != 0d))
                {
                    DispContant("第一个参数矩阵出现:" + ret_ + " 元素,因此此矩阵不满足模糊矩阵的要求,不能进行模糊矩阵的运算.");
                    return false;
                }

                // Type 5 reads only B[0, 0], as the cut level, and requires it to lie in [0, 1]. B
                // itself is not checked as a fuzzy matrix here.
                if (RunType == 5)
                {
                    if ((B[0, 0] < 0d | B[0, 0] > 1d))
                    {
                        DispContant("r-截矩阵的系数r必须介于[0,1]之间.");
                        return false;
                    }
                    Run_Function.FuzzyCut(A, A_m, A_n, B[0, 0], ref ret);
                }
                else
                {
                    // B's column count is derived the same way as A's, using B_m.
                    ret_ = Run_Function.FuzzyIsMatrix(B, B_m, (int)Math.Round(B.Length / (double)B_m));
                    if ((ret_ != 0d))
                    {
                        DispContant("第二个矩阵出现:" + ret_ + " 元素,因此此矩阵不满足模糊矩阵的要求,不能进行模糊矩阵的运算.");
                        return false;
                    }

                    // Intersection and union require equal element counts and equal row counts, so
                    // both matrices have the same shape.
                    if ((RunType == 2))
                    {
                        if ((A.Length != B.Length) | A_m != B_m)
                        {
                            DispContant("两个矩阵维数不一致,不能进行交运算.");
                            return false;
                        }
                        Run_Function.FuzzyIntersection(A, B, A_m, A_n, ref ret);
                    }
                    else if ((RunType == 3))
                    {
                        if ((A.Length != B.Length) | A_m != B_m)
                        {
                            DispContant("两个矩阵维数不一致,不能进行并运算.");
                            return false;
                        }
                        Run_Function.FuzzyUnion(A, B, A_m, A_n, ref ret);
                    }
                    else if ((RunType == 4))
                    {
                        // For the product, A's column count must equal B_m. B's column count
                        // B.Length / A_n is then the same as B.Length / B_m.
                        if ((A_n != B_m))
                        {
                            DispContant("第一个矩阵的列数不等于第二个矩阵的行数,因此不能进行乘法运算.");
                            return false;
                        }
                        Run_Function.FuzzyMul(A, B, A_m, A_n, (int)Math.Round(B.Length / (double)A_n), ref ret);
                    }
                    else if ((RunType == 6))
                    {
                        // Solving needs equal row counts, and B's column count is derived from
                        // A_m. A false return from FuzzySolve means the equation has no solution.
                        if ((A_m != B_m))
                        {
                            DispContant("第一个矩阵的行数不等于第二个矩阵的行数,因此不能进行求解运算.");
                            return false;
                        }

                        if (!Run_Function.FuzzySolve(A, B, A_m, A_n, (int)Math.Round(B.Length / (double)A_m), ref ret))
                        {
                            DispContant("本方程无解.");
                            return false;
                        }
                    }
                }
            }
            // Reached after types 0 and 2 to 6 succeed, and also for any RunType not listed, which
            // leaves ret as it was passed in.
            return true;
        }

        /// <summary>
        /// Computes one number from fuzzy matrix a and, for most types, b. Type_ 1 is FuzzyDistance
        /// with positive p and weights c, Type_ 2 is one of four closeness measures chosen by p,
        /// and Type_ 3 is an ambiguity measure of a alone. The number is stored as a 1-by-1 matrix
        /// under name_.
        /// </summary>
        private void FuzzyRun(string a, string b, string c, string p, uint Type_, string name_)
        {
            double[,] ret;
            double[,] B;
            double[,] C;
            int Index;
            int A_m, A_n;
            double ret_;

            ret = new double[1, 1];
            B = new double[1, 1];
            C = new double[1, 1];

            Index = GetMathIndex(a);
            if ((Index == -1))
            {
                DispContant("无法识别的矩阵变量:" + a);
                return;

            }
            // ret receives a's elements through GetK, and A_n is derived as element count / m.
            A_m = Math1[Index].m;
            Math1[Index].GetK(ref ret);


            A_n = ret.Length / A_m;

            // Type_ 3 uses only a. Every other type needs b with the same m and element count as
            // a.
            if ((Type_ != 3u))
            {
                Index = GetMathIndex(b);
                if ((Index == -1))
                {
                    DispContant("无法识别的矩阵变量:" + b);
                    return;

                }
                Math1[Index].GetK(ref B);
                if ((Math1[Index].m != A_m) | ret.Length != B.Length)
                {
                    DispContant("矩阵 " + a + " 与 " + b + " 维数不一致");
                    return;

                }

                if (Type_ == 1u)
                {
                    // With c empty, the weights default to all ones in a's shape, so a 2-by-3 a
                    // gives six weights of 1.
                    if ((Strings.StrComp(c, "", 0) == 0))
                    {
                        // 默认为1
                        C = new double[A_m - 1 + 1, A_n - 1 + 1];
                        for (Index = 0; Index <= A_m - 1; Index++)
                        {
                            for (int Index1 = 0, loopTo = A_n - 1; Index1 <= loopTo; Index1++)
                            {
                                C[Index, Index1] = 1d;
                            }
                        }
                    }
                    else
                    {
                        Index = GetMathIndex(c);
                        if ((Index == -1))
                        {
                            DispContant("无法识别的矩阵变量:" + c);
                            return;

                        }
                        // A named c must match a in m and element count.
                        Math1[Index].GetK(ref C);
                        if ((Math1[Index].m != A_m) | ret.Length != C.Length)
                        {
                            DispContant("矩阵 " + a + " 与 " + c + " 维数不一致");
                            return;

                        }
                    }
                }
            }

            // p is parsed for every type, though its role differs: distance parameter, closeness
            // selector or ambiguity switch.
            try
            {
                ret_ = Conversions.ToDouble(p);
            }
            catch (Exception ex)

            {
                ProjectData.SetProjectError(ex);
                DispContant("无法识别的数字变量:" + p);
                ProjectData.ClearProjectError();
                return;
            }

            // a must pass the fuzzy check for every type.
            if ((Run_Function.FuzzyIsMatrix(ret, A_m, A_n) != 0d))
            {
                DispContant("矩阵" + a + "非模糊矩阵,本程序不给于计算.");
                return;
            }
            // p equal to 0 selects FuzzyAmbiguity; any other value selects FuzzyAmbiguity2.
            if (Type_ == 3u)
            {
                if ((ret_ == 0d))
                {
                    ret_ = Run_Function.FuzzyAmbiguity(ret, A_m, A_n);
                }
                else
                {
                    ret_ = Run_Function.FuzzyAmbiguity2(ret, A_m, A_n);
                }
            }
            else
            {
                if ((Run_Function.FuzzyIsMatrix(B, A_m, A_n) != 0d))
                {
                    DispContant("矩阵" + b + "非模糊矩阵,本程序不给于计算.");
                    return;
                }

                if (Type_ == 1u)
                {
                    // 距离  
                    if ((ret_ <= 0))
                    {
                        DispContant("最后一个参数必须是正数");
                        return;
                    }

                    // Reached only for p > 0. C is either the all-ones default or matrix c.
                    ret_ = Run_Function.FuzzyDistance(ret, B, A_m, A_n, ret_, C);
                }
                else if ((Type_ == 2u))
                {
                    // 贴近度 
                    Index = (int)Math.Round(ret_);
                    // Math.Round breaks ties to even, so p = 2.5 selects 2 and 3.5 selects 4. The
                    // closeness functions are passed the last row and column indexes, not the
                    // counts used elsewhere in this method.
                    A_m += -1;
                    A_n += -1;
                    switch (Index)
                    {

                        case 1:
                            {
                                ret_ = Run_Function.FuzzyClose(ret, B, A_m, A_n);
                                break;
                            }

                        case 2:
                            {
                                ret_ = Run_Function.FuzzyClose2(ret, B, A_m, A_n);
                                break;
                            }

                        case 3:
                            {
                                ret_ = Run_Function.FuzzyClose4(ret, B, A_m, A_n);
                                break;
                            }

                        case 4:
                            {
                                ret_ = Run_Function.FuzzyClose8(ret, B, A_m, A_n);
                                break;
                            }

                        // Selectors outside 1 to 4 are rejected, and nothing is stored.
                        default:
                            {
                                DispContant("错误的参数:" + p);
                                return;
                            }
                    }
                }
            }
            // For any Type_ other than 1, 2 or 3, no branch replaces ret_, so the stored value is
            // p itself.
            ret = new double[1, 1];
            ret[0, 0] = ret_;
            Index = MathIndex(name_);
            Math1[Index].m = 1;
            Math1[Index].SetK(ret);

            显示矩阵(ret, 1, Index);
        }

        /// <summary>
        /// Reads the number text f into an array of longs with GetNumber. Type_ 1 tests for a
        /// perfect square and Type_ 2 for primality; results are only displayed.
        /// </summary>
        private void BigIsSqureNumber(string f, int Type_, string name_)
        {
            long[] A;
            int Result;

            A = new long[1];

            if ((GetNumber(f, ref A)))
            {
                // The square test treats -1 as no and 1 as yes. Any other value is reported with a
                // fixed probability text.
                if ((Type_ == 1))
                {
                    Result = Run_Function.BigNumberIsSqureNumber(A);
                    if ((Result == -1))
                    {
                        DispContant("此数据非完全平方数");

                    }
                    else if ((Result == 1))
                    {
                        DispContant("此数是完全平方数");
                    }
                    else
                    {
                        DispContant("此数据有" + "99.6882374591353" + "%的可能是完全平方数");
                    }
                }
                else if ((Type_ == 2))
                {
                    // 素数

                    if ((A[0] % 2 == 0 & !(A.Length == 1 & A[0] == 2)))
                    {
                        // For two entries, the number is A[0] + A[1]·10^9, and 10^9 is even, so
                        // the parity of A[0] is the parity of the whole number. Every even value
                        // other than a lone 2 is rejected here, 0 included.
                        DispContant("非素数");
                        return;
                    }
                    else if ((A.Length == 1))
                    {

                        // A single entry goes straight to IsPrimeNumber. A result above 1 is shown
                        // as a factor; anything else is reported as prime.
                        Result = IsPrimeNumber(A[0]);

                    }
                    else if ((A.Length == 2))
                    {
                        // Two entries are combined low entry first: A[0] = 7 and A[1] = 2 give
                        // 2000000007.
                        Result = IsPrimeNumber(A[0] + A[1] * 1000000000L);
                    }
                    else

                    {
                        // Longer values use BigNumberIsPrime: -1 means not prime and 0 means
                        // probably prime. Any other result displays nothing.
                        Result = Run_Function.BigNumberIsPrime(A);
                        if ((Result == -1))
                        {
                            DispContant("此数据非素数");
                        }
                        else if ((Result == 0))
                        {
                            DispContant("此数据很有可能是素数");
                        }
                        return;
                    }

                    if ((Result > 1))
                    {
                        DispContant("此数据非素数,因为它存在因子:" + Result);

                    }
                    else
                    {
                        DispContant("此数据是素数");
                    }
                }
            }
        }

        /// <summary>
        /// Takes the element-wise remainder of a by b, where each may be a matrix name or a number.
        /// A number operand is spread over the other operand's shape, and two numbers give a 1-by-1
        /// result. The result is stored as matrix name_.
        /// </summary>
        private void ModMatrix(string a, string b, string name_)
        {
            double[,] A;
            double[,] B;
            int Index;
            // m0 and n0 hold the last row and column indexes. They stay 0 when both operands are
            // numbers.
            int m0 = 0, n0 = 0;
            int m, n;
            double Scalar;

            A = new double[1, 1];
            B = new double[1, 1];

            // 处理第一个数据
            Index = GetMathIndex(a);
            if ((Index > -1))
            {
                Math1[Index].GetK(ref A);

                m0 = Math1[Index].m;
                // n0 is element count / m minus one, so a 2-by-3 A gives m0 = 1 and n0 = 2.
                n0 = A.Length / m0 - 1;
                m0 += -1;

                // 矩阵
                Index = GetMathIndex(b);
                if ((Index > -1))
                { // 给第二个加个条件
                    // A matrix b must have the same element count and the same m as a.
                    if (((Math1[Index].K1.Length != A.Length) | (Math1[Index].m - 1 != m0)))
                    {
                        DispContant("矩阵变量 " + a + " 与 " + b + " 维数不对应");
                        return;

                    }

                    // 矩阵
                    Math1[Index].GetK(ref B);

                }
                else
                {

                    try
                    {
                        Scalar = Conversions.ToDouble(b);
                    }
                    catch (Exception ex)

                    {
                        ProjectData.SetProjectError(ex);
                        DispContant("错误的变量:" + b);
                        ProjectData.ClearProjectError();
                        return;
                    }
                    // A numeric b is copied into every cell of an array shaped like a.
                    B = new double[m0 + 1, n0 + 1];
                    for (m = 0; m <= m0; m++)
                    {
                        for (n = 0; n <= n0; n++)
                        {
                            B[m, n] = Scalar;
                        }
                    }

                }
            }
            else
            {
                try
                {
                    Scalar = Conversions.ToDouble(a);
                }
                catch (Exception ex1)

                {
                    ProjectData.SetProjectError(ex1);
                    DispContant("错误的变量:" + a);
                    ProjectData.ClearProjectError();
                    return;
                }

                // 处理数字 + 矩阵
                // 矩阵
                Index = GetMathIndex(b);
                if ((Index == -1))
                {
                    // Both operands are numbers, so A and B stay the 1-by-1 arrays created at the
                    // start.
                    A[0, 0] = Scalar;
                    try
                    {
                        B[0, 0] = Conversions.ToDouble(b);
                    }
                    catch (Exception ex2)

                    {
                        ProjectData.SetProjectError(ex2);
                        DispContant("错误的变量:" + b);
                        ProjectData.ClearProjectError();
                        return;
                    }
                }
                else
                {
                    m0 = Math1[Index].m;
                    Math1[Index].GetK(ref B);

                    n0 = B.Length / m0 - 1;
                    m0 += -1;

                    // A is replaced by an array shaped like b, with the number a in every cell.
                    A = new double[m0 + 1, n0 + 1];

                    for (m = 0; m <= m0; m++)
                    {
                        for (n = 0; n <= n0; n++)
                        {
                            A[m, n] = Scalar;
                        }
                    }
                }
            }

            // 出结果
            for (m = 0; m <= m0; m++)
            {
                for (n = 0; n <= n0; n++)
                {
                    // C# % on doubles keeps the sign of the dividend and allows fractions: -7 % 3
                    // is -1, 7.5 % 2 is 1.5, and a zero divisor gives NaN.
                    A[m, n] = A[m, n] % B[m, n];
                }
            }



            Index = MathIndex(name_);
            // m0 is turned back from a last index into a count before it is stored.
            m0 += 1;
            Math1[Index].m = m0;
            Math1[Index].SetK(A);
            显示矩阵(A, m0, Index);

        }

        // 去除矩阵里面的重复个段
        private void RemoveDuplication(double[,] k, int k_m, ref double[,] ret1)
        {
            // Counts how often each distinct value occurs in k. Row 0 of ret1 lists the distinct
            // values, and row 1 holds their counts.
            int i, i1;
            int n = k.Length - 1;
            int m, j;

            // 构造新的矩阵
            double[,] k1 = new double[2, n + 1];
            // m is the last column index, and k_m becomes the last row index. k is flattened row
            // by row into row 0 of k1.
            m = k.Length / k_m - 1; // 得到列数
            k_m += -1;

            n = 0;
            for (i = 0; i <= k_m; i++)
            {
                for (i1 = 0; i1 <= m; i1++)
                {
                    k1[0, n] = k[i, i1];
                    n += 1;
                }
            }
            // n is now the last used index of the flattened values.
            n += -1;

            // 去重开始
            for (i = 0; i <= n; i++)
            {

                // Later copies of value i are removed by overwriting them with the current last
                // value and shrinking n. i1 is not advanced after a removal, so the moved value is
                // also checked. The outer loop re-reads n and never visits removed tail positions.
                i1 = i + 1;
                k1[1, i] = 1;
                while (i1 <= n)
                {
                    // Trace for 3, 1, 3, 3: at i = 0, index 2 matches and takes index 3's value, n
                    // drops to 2, then it matches again and n drops to 1, giving values 3, 1 with
                    // counts 3, 1. Matching uses exact ==, so each NaN is counted on its own.
                    if (k1[0, i1] == k1[0, i])
                    {
                        k1[0, i1] = k1[0, n];
                        k1[1, i] = k1[1, i] + 1;
                        n += -1;
                    }
                    else
                    {
                        i1 += 1;
                    }
                }
            }

            // Only the first n + 1 columns are kept. An empty k with a nonzero k_m leaves n at -1,
            // so ret1 has no columns.
            ret1 = new double[2, n + 1];

            for (i = 0; i <= n; i++)
            {
                ret1[0, i] = k1[0, i];
                ret1[1, i] = k1[1, i];
            }
        }

    }
}
