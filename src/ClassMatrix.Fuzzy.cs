/*
 * Works on fuzzy matrices stored as double[,] with explicit row and column counts: set operations,
 * max-min composition, λ-cuts, relation properties, solving relation equations, fuzziness,
 * distance and closeness. Every method that builds a matrix allocates a new one into its ref
 * parameter, so the caller's array is replaced, not filled. FuzzySolve depends on FuzzyMul to
 * check its candidate solution. The closeness methods take the last row and column index, not
 * counts as the other methods do.
 */
using System;

namespace plugin
{
    public partial class ClassMatrix
    {
        //是否模糊矩阵：元素都在[0,1]内返回0，否则返回第一个不在其内的元素
        public double FuzzyIsMatrix(double[,] A, int m, int n)
        {
            // Elements are scanned row by row, so the value returned is the first one out of
            // range. 0 itself lies inside [0,1], so a return of 0 cannot be confused with a bad
            // element. A NaN fails both comparisons and counts as in range.
            int i, j;

            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= n - 1; j++)
                {
                    if (A[i, j] < 0d | A[i, j] > 1d)
                    {
                        return A[i, j];
                    }
                }
            }
            return 0d;
        }

        //模糊矩阵的余：1-a
        public void FuzzyResidual(double[,] A, int m, int n, ref double[,] ret)
        {
            int i, j;

            ret = new double[m, n];
            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= n - 1; j++)
                {
                    // Example: 0.3 becomes 0.7, and applying the method twice gives back the
                    // input.
                    ret[i, j] = 1d - A[i, j];
                }
            }
        }

        //模糊矩阵的性质：自反加1，对称加2，传递加4
        public int FuzzyProperty(double[,] A, int n)
        {
            int i, j, k;
            // The result is a bit mask with 1 for reflexive, 2 for symmetric and 4 for transitive,
            // so it lies in 0..7. A relation that is reflexive and symmetric but not transitive
            // gives 3.
            int ret = 0;
            bool flag;
            double temp;

            //自反性
            flag = true;
            for (i = 0; i <= n - 1; i++)
            {
                if (A[i, i] != 1d)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                ret += 1;
            }

            //对称性
            flag = true;
            // The inner break only leaves the current row; the flag in this loop's condition stops
            // the remaining rows. Only the upper triangle is visited, so each pair is compared
            // once.
            for (i = 0; i <= n - 1 & flag; i++)
            {
                for (j = i + 1; j <= n - 1; j++)
                {
                    if (A[i, j] != A[j, i])
                    {
                        flag = false;
                        break;
                    }
                }
            }
            if (flag)
            {
                ret += 2;
            }

            //传递性：R∘R 的每个元素不大于 R 的对应元素
            flag = true;
            for (i = 0; i <= n - 1 & flag; i++)
            {
                for (j = 0; j <= n - 1 & flag; j++)
                {
                    // Starting at 0 works as the neutral value for max only because entries are
                    // assumed to lie in [0,1].
                    temp = 0d;
                    for (k = 0; k <= n - 1; k++)
                    {
                        temp = Math.Max(temp, Math.Min(A[i, k], A[k, j]));
                    }
                    // One entry of R∘R that exceeds R is enough to fail. The flag then stops both
                    // outer loops once the current k sweep finishes.
                    if (temp > A[i, j])
                    {
                        flag = false;
                    }
                }
            }
            if (flag)
            {
                ret += 4;
            }
            return ret;
        }

        //模糊矩阵的交：取小
        public void FuzzyIntersection(double[,] A, double[,] B, int m, int n, ref double[,] ret)
        {
            int i, j;

            ret = new double[m, n];
            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= n - 1; j++)
                {
                    // Example: 0.4 and 0.7 give 0.4 here, while FuzzyUnion gives 0.7.
                    ret[i, j] = Math.Min(A[i, j], B[i, j]);
                }
            }
        }

        //模糊矩阵的并：取大
        public void FuzzyUnion(double[,] A, double[,] B, int m, int n, ref double[,] ret)
        {
            int i, j;

            ret = new double[m, n];
            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= n - 1; j++)
                {
                    ret[i, j] = Math.Max(A[i, j], B[i, j]);
                }
            }
        }

        //模糊矩阵的乘法(max-min合成)：A为m×n，B为n×p
        public void FuzzyMul(double[,] A, double[,] B, int m, int n, int p, ref double[,] ret)
        {
            int i, j, k;
            double temp;

            ret = new double[m, p];
            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= p - 1; j++)
                {
                    // Example: row (0.3, 0.8) with column (0.5, 0.6) gives minima 0.3 and 0.6, so
                    // the entry is 0.6.
                    temp = 0d;
                    for (k = 0; k <= n - 1; k++)
                    {
                        temp = Math.Max(temp, Math.Min(A[i, k], B[k, j]));
                    }
                    ret[i, j] = temp;
                }
            }
        }

        //λ-截矩阵：a>=λ 为1，否则为0
        public void FuzzyCut(double[,] A, int m, int n, double r, ref double[,] ret)
        {
            int i, j;

            ret = new double[m, n];
            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= n - 1; j++)
                {
                    // Equality counts as reaching the level: with r = 0.5, an entry of exactly 0.5
                    // becomes 1.
                    if (A[i, j] >= r)
                    {
                        ret[i, j] = 1d;
                    }
                    else
                    {
                        ret[i, j] = 0d;
                    }
                }
            }
        }

        //解模糊关系方程 A∘X=B：A为m×n，B为m×p，X(n×p)取最大解，无解返回False
        public bool FuzzySolve(double[,] A, double[,] B, int m, int n, int p, ref double[,] ret)
        {
            int i, j, k;
            double temp;
            // Placeholder only; FuzzyMul replaces it with an m×p array.
            double[,] C = new double[1, 1];

            ret = new double[n, p];
            for (k = 0; k <= n - 1; k++)
            {
                for (j = 0; j <= p - 1; j++)
                {
                    //a<=b 取1，否则取b，再取各行的最小值
                    temp = 1d;
                    for (i = 0; i <= m - 1; i++)
                    {
                        if (A[i, k] > B[i, j])
                        {
                            temp = Math.Min(temp, B[i, j]);
                        }
                    }
                    ret[k, j] = temp;
                }
            }

            //验证 A∘X=B
            FuzzyMul(A, ret, m, n, p, ref C);
            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= p - 1; j++)
                {
                    if (C[i, j] != B[i, j])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        //模糊度(海明)：2/(mn)*Σ|a-a0.5|
        public double FuzzyAmbiguity(double[,] A, int m, int n)
        {
            int i, j;
            double ret = 0d;

            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= n - 1; j++)
                {
                    // Each term is min(a, 1−a), the distance to the nearest crisp value. A matrix
                    // of all 0.5 gives the maximum of 1; a matrix of only 0 and 1 gives 0.
                    if (A[i, j] >= 0.5d)
                    {
                        ret += 1d - A[i, j];
                    }
                    else
                    {
                        ret += A[i, j];
                    }
                }
            }
            return 2d * ret / (m * n);
        }

        //模糊度(欧几里得)：2/√(mn)*√Σ(a-a0.5)^2
        public double FuzzyAmbiguity2(double[,] A, int m, int n)
        {
            int i, j;
            double ret = 0d;
            double temp;

            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= n - 1; j++)
                {
                    if (A[i, j] >= 0.5d)
                    {
                        temp = 1d - A[i, j];
                    }
                    else
                    {
                        temp = A[i, j];
                    }
                    // Uses the same per-entry distance as FuzzyAmbiguity, squared. A matrix of all
                    // 0.5 gives 2·√(0.25mn)/√(mn) = 1.
                    ret += temp * temp;
                }
            }
            return 2d * Math.Sqrt(ret) / Math.Sqrt(m * n);
        }

        //加权闵可夫斯基距离：(Σc*|a-b|^p)^(1/p)
        public double FuzzyDistance(double[,] A, double[,] B, int m, int n, double p, double[,] C)
        {
            int i, j;
            double ret = 0d;

            for (i = 0; i <= m - 1; i++)
            {
                for (j = 0; j <= n - 1; j++)
                {
                    // C supplies one weight per entry. With p = 1 and all weights 1 this is the
                    // Hamming distance; with p = 2 it is the Euclidean one. p must be non-zero for
                    // the final root.
                    ret += C[i, j] * Math.Pow(Math.Abs(A[i, j] - B[i, j]), p);
                }
            }
            return Math.Pow(ret, 1d / p);
        }

        //海明贴近度：1-1/N*Σ|a-b|，i、j为最后的行号与列号
        public double FuzzyClose(double[,] A, double[,] B, int i, int j)
        {
            int k, l;
            double ret = 0d;

            // The loops include i and j, so the element count is (i+1)(j+1). For a 2×3 matrix,
            // pass i = 1 and j = 2.
            for (k = 0; k <= i; k++)
            {
                for (l = 0; l <= j; l++)
                {
                    ret += Math.Abs(A[k, l] - B[k, l]);
                }
            }
            // Identical matrices give 1, and the value falls as the mean absolute difference
            // grows.
            return 1d - ret / ((i + 1) * (j + 1));
        }

        //欧几里得贴近度：1-1/√N*√Σ(a-b)^2
        public double FuzzyClose2(double[,] A, double[,] B, int i, int j)
        {
            int k, l;
            double ret = 0d;

            for (k = 0; k <= i; k++)
            {
                for (l = 0; l <= j; l++)
                {
                    ret += (A[k, l] - B[k, l]) * (A[k, l] - B[k, l]);
                }
            }
            // Example: one-element matrices 0.2 and 0.6 give 1 − 0.4/1 = 0.6.
            return 1d - Math.Sqrt(ret) / Math.Sqrt((i + 1) * (j + 1));
        }

        //最大最小贴近度：Σmin(a,b)/Σmax(a,b)
        public double FuzzyClose4(double[,] A, double[,] B, int i, int j)
        {
            int k, l;
            double min_ = 0d;
            double max_ = 0d;

            for (k = 0; k <= i; k++)
            {
                for (l = 0; l <= j; l++)
                {
                    min_ += Math.Min(A[k, l], B[k, l]);
                    max_ += Math.Max(A[k, l], B[k, l]);
                }
            }
            // Identical matrices give 1, and matrices with no overlap give 0. Example: A = (1, 0)
            // and B = (0, 1) give 0/2.
            return min_ / max_;
        }

        //算术平均最小贴近度：Σmin(a,b)/(1/2*Σ(a+b))
        public double FuzzyClose8(double[,] A, double[,] B, int i, int j)
        {
            int k, l;
            double min_ = 0d;
            double sum_ = 0d;

            for (k = 0; k <= i; k++)
            {
                for (l = 0; l <= j; l++)
                {
                    min_ += Math.Min(A[k, l], B[k, l]);
                    sum_ += A[k, l] + B[k, l];
                }
            }
            // Half the total sum is the mean of the two matrices' sums. Example: A = (0.4) and B =
            // (0.8) give 0.4/0.6 ≈ 0.667.
            return min_ / (sum_ / 2d);
        }
    }
}
