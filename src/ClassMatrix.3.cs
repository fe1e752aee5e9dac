using System;
using System.Text.RegularExpressions;

namespace plugin
{
    public partial class ClassMatrix
    {
        public string Cov_2_10_16(string s, int a, int b)
        {
            throw new NotImplementedException("issue 3");
        }

        public bool Fourier(string f, string x, double a, double b, int n, double[,] ret)
        {
            throw new NotImplementedException("issue 3");
        }

        public bool SolveEquToeplitz(double[] T1, double[] k, ref double[] b)
        {
            throw new NotImplementedException("issue 3");
        }

        public void Math_Matrix_Mul(double[,] A, double[,] B, int inner, ref double[,] C)
        {
            throw new NotImplementedException("issue 3");
        }

        public double[,] Math_Matrix_Div_Gauss(ref double[,] A, ref double[,] B, ref bool IsPivot)
        {
            throw new NotImplementedException("issue 3");
        }

        public void Math_Matrix_PolyFit(double[,] x, double[,] y, int n, int degree, ref double[,] k)
        {
            throw new NotImplementedException("issue 3");
        }

        public bool Math_Matrix_GolubSolve(double[,] A, int n, double[,] B, double eps, ref double[,] C)
        {
            throw new NotImplementedException("issue 3");
        }

        public void LinProg_Call(ref bool[] IsUnknownVar, ref double[,] C2, ref int Zero1, ref double[,] B0_, ref double[,] B1_, ref double[,] A, ref int i1, ref int CondNumber, ref int Zero2, ref double[] f, ref double g, ref double[] x, ref double[] C1, ref int CondNumber2)
        {
            throw new NotImplementedException("issue 3");
        }

        public int BigNumberIsSqureNumber(long[] A)
        {
            throw new NotImplementedException("issue 3");
        }

        public int BigNumberIsPrime(long[] A)
        {
            throw new NotImplementedException("issue 3");
        }

        public double Test_T(ref double[,] y1, ref double[,] y2, ref double a)
        {
            throw new NotImplementedException("issue 3");
        }

        public double Test_F(ref double[,] y1, ref double[,] y2, ref double a)
        {
            throw new NotImplementedException("issue 3");
        }

        //把计算器的表达式写成脚本里的VB表达式：去掉空格，ln → Log，lg → Log10，反三角函数；VB能读的保持不变
        public string GetShortFunctionExpress(string f)
        {
            f = f.Replace(" ", "");
            f = Regex.Replace(f, @"\bln(?=\()", "Log", RegexOptions.IgnoreCase);
            f = Regex.Replace(f, @"\blg(?=\()", "Log10", RegexOptions.IgnoreCase);
            f = Regex.Replace(f, @"\barc(sin|cos|tan)(?=\()", "A$1", RegexOptions.IgnoreCase);
            return f;
        }
    }
}
