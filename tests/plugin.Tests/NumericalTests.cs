/*
 * Drives the calculator's numerical and number-theory commands. Each test feeds matrices, quoted
 * strings or literal numbers as script lines, then checks either the stored results through M or
 * the printed text that Run returns. Variables persist across Run calls on the same Calculator,
 * and the linear-programming test relies on this when it reuses v.
 */
using System;
using Xunit;

namespace plugin.Tests
{
    public class NumericalTests
    {
        [Fact]
        public void LinReg()
        {
            var c = new Calculator();
            // The data lie exactly on y = 1 + 2x, so r holds the intercept and then the slope;
            // linreg also stores r_reg, which here holds 0 and 1.
            c.Run("y=[3;5;7;9]", "x=[1;2;3;4]", "r=linreg(y,x)");
            Calculator.Near(new double[,] { { 1 }, { 2 } }, c.M("r"), 1e-9);
            Calculator.Near(new double[,] { { 0 }, { 1 } }, c.M("r_reg"), 1e-9);
        }

        [Fact]
        public void GaussFitWithoutBounds()
        {
            var c = new Calculator();
            var x = new string[9];
            var y = new string[9];
            for (int i = 0; i < 9; i++)
            {
                // Round-trip formatting keeps the parsed samples equal to the doubles computed
                // here.
                x[i] = (i * 0.5).ToString("R");
                // Samples of 3*exp(-(x-2)^2) on 0..4, so the fit should give amplitude 3, centre
                // 2, width 1 and a zero fourth term.
                y[i] = (3 * Math.Exp(-Math.Pow(i * 0.5 - 2, 2))).ToString("R");
            }
            c.Run("x=[" + string.Join(";", x) + "]", "y=[" + string.Join(";", y) + "]", "r=gaussfit(x,y)");
            Calculator.Near(new double[,] { { 3, 2, 1, 0 } }, c.M("r"), 1e-9);
        }

        [Fact]
        public void Toeplitz()
        {
            var c = new Calculator();
            // T times [1;1;1] gives 5,6,5. A row vector t is taken as the first row of the
            // symmetric matrix [2,1,0.5;1,2,1;0.5,1,2], whose solution for B is 4/3, 5/3, 4/3.
            c.Run("T=[4,1,0;1,4,1;0,1,4]", "B=[5;6;5]", "r=toeplitz(T,B)", "t=[2,1,0.5]", "s=toeplitz(t,B)");
            Calculator.Near(new double[,] { { 1 }, { 1 }, { 1 } }, c.M("r"), 1e-12);
            Calculator.Near(new double[,] { { 4 / 3.0 }, { 5 / 3.0 }, { 4 / 3.0 } }, c.M("s"), 1e-12);
            // Changing one entry below the diagonal breaks symmetry, and the error is reported.
            Assert.Contains("矩阵非对称Toeplitz矩阵", c.Run("T=[4,1,0;1,4,1;0,2,4]", "r=toeplitz(T,B)"));
        }

        [Fact]
        public void LinProg()
        {
            var c = new Calculator();
            // The optimum lies at x=2, y=6 with 3*2+5*6 = 36, so the command maximises.
            string o = c.Run("f=\"3*x+5*y\"", "c=\"x<=4,2*y<=12,3*x+2*y<=18\"", "v=\"x,y\"", "linprog(f,c,v)");
            Assert.Contains("=36\r\nx=2\r\ny=6", o);
            // v is still defined from the previous run; the equality x-y=1 together with x+y=5
            // gives x=3, y=2 and 2*3+2 = 8.
            o = c.Run("c=\"x-y=1,x+y<=5\"", "f=\"2*x+y\"", "linprog(f,c,v)");
            Assert.Contains("=8\r\nx=3\r\ny=2", o);
            // The contradictory bounds leave no feasible point.
            Assert.Contains("此线性规划问题无最优解", c.Run("c=\"x+y<=1,x+y>=3\"", "linprog(f,c,v)"));
        }

        [Fact]
        public void Fourier()
        {
            var c = new Calculator();
            c.Run("f=\"t\"", "r=fourier(f,3,-3.14159265358979,3.14159265358979,t)");
            // For f(t)=t on [-pi,pi], row n holds the cosine and sine coefficients, the sine ones
            // being 2, -1 and 2/3; pi is truncated in the script, hence the 1e-6 tolerance.
            Calculator.Near(new double[,] { { 0, 0 }, { 0, 2 }, { 0, -1 }, { 0, 2 / 3.0 } }, c.M("r"), 1e-6);
            // An unknown function inside the integrand comes back as an error message rather than
            // an exception.
            Assert.Contains("函数运行出错", c.Run("g=\"nosuch(t)\"", "r=fourier(g,3,0,1,t)"));
        }

        [Fact]
        public void Bits()
        {
            var c = new Calculator();
            // Arguments are hexadecimal: C & A = 1100 & 1010 = 1000.
            Assert.Contains("ans = 8", c.Run("bitand(C,A)"));
            // Lower-case digits are accepted: C | a = 1110 = E.
            Assert.Contains("ans = E", c.Run("bitor(C,a)"));
            Assert.Contains("ans = 6", c.Run("bitxor(C,A)"));
            Assert.Contains("ans = -5", c.Run("bitnot(A)"));
            // Fractional hex digits take part: 11111.1 & 1111.11 = 1111.1, printed as F.8.
            Assert.Contains("ans = F.8", c.Run("bitand(1F.8,F.C)"));
            Assert.Contains("错误的16进制数据:G", c.Run("bitand(G,1)"));
        }

        [Fact]
        public void SquareAndPrime()
        {
            var c = new Calculator();
            // 12345678987654321 is 111111111 squared.
            Assert.Contains("此数是完全平方数", c.Run("issquare(12345678987654321)"));
            Assert.Contains("此数据非完全平方数", c.Run("issquare(15)"));
            Assert.Contains("此数据是素数", c.Run("isprime(2)"));
            Assert.Contains("此数据是素数", c.Run("isprime(10000000000000061)"));
            Assert.Contains("存在因子:7", c.Run("isprime(91)"));
            // These two 27-digit values differ by 2; one is reported as very likely prime and the
            // other as not prime.
            Assert.Contains("此数据很有可能是素数", c.Run("isprime(618970019642690137449562111)"));
            Assert.Contains("此数据非素数", c.Run("isprime(618970019642690137449562113)"));
            Assert.Contains("错误的整数数据", c.Run("isprime(12a)"));
        }

        [Fact]
        public void TTestAndFTest()
        {
            // t = -2 with 8 degrees of freedom: p = 0.0805; F = 0.25 with (4,4): p = 0.208
            var c = new Calculator();
            // a is a row and b a column, so shape does not matter to ttest, and here the result is
            // 1 when the level exceeds the p-value. Swapping a and d in ftest leaves p at 0.208,
            // so only the level decides.
            c.Run("a=[1,2,3,4,5]", "b=[3;4;5;6;7]", "d=[1,3,5,7,9]",
                "t1=ttest(a,b,0.081)", "t0=ttest(a,b,0.080)", "f1=ftest(a,d,0.209)", "f0=ftest(d,a,0.207)");
            Assert.Equal(1, c.M("t1")[0, 0]);
            Assert.Equal(0, c.M("t0")[0, 0]);
            Assert.Equal(1, c.M("f1")[0, 0]);
            Assert.Equal(0, c.M("f0")[0, 0]);
        }
    }
}
