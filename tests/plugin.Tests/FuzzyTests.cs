/*
 * Exercises the calculator's fuzzy-matrix commands through script lines. Each test builds a fresh
 * Calculator preloaded with A and B, runs commands, and then checks either the printed output or
 * the result matrix read back with M. Helper R runs a scalar command and reads the single value it
 * leaves in r.
 */
using Xunit;

namespace plugin.Tests
{
    public class FuzzyTests
    {
        /// <summary>
        /// A is symmetric with a unit diagonal, so it serves as the relation that passes every
        /// property check.
        /// </summary>
        private static Calculator New()
        {
            var c = new Calculator();
            c.Run("A=[1,0.3;0.3,1]", "B=[0.5,0.8;0.2,0.6]");
            return c;
        }

        private static double R(Calculator c, params string[] lines)
        {
            c.Run(lines);
            return c.M("r")[0, 0];
        }

        [Fact]
        public void IsFuzzy()
        {
            var c = New();
            Assert.Contains("此矩阵是模糊矩阵", c.Run("fuzzyis(A)"));
            // 1.5 lies outside [0,1], so D is rejected and the offending entry is reported.
            Assert.Contains("出现元素:1.5", c.Run("D=[0.5,1.5]", "fuzzyis(D)"));
        }

        [Fact]
        public void Property()
        {
            var c = New();
            Assert.Contains("具有自反关系,具有对称关系,具有传递关系.", c.Run("fuzzyprop(A)"));
            // E has a zero diagonal, and E composed with itself gives 1 on that diagonal where E
            // holds 0, so it fails both reflexivity and transitivity.
            Assert.Contains("不具有自反关系,具有对称关系,不具有传递关系.", c.Run("E=[0,1;1,0]", "fuzzyprop(E)"));
        }

        [Fact]
        public void ElementWise()
        {
            var c = New();
            c.Run("r=fuzzyres(B)");
            // Each entry of B becomes one minus itself (1-0.8 = 0.2), so rounding needs the 1e-12
            // tolerance.
            Calculator.Near(new double[,] { { 0.5, 0.2 }, { 0.8, 0.4 } }, c.M("r"), 1e-12);
            c.Run("r=fuzzyand(A,B)");
            // min and max return an input entry unchanged, so zero tolerance holds, e.g.
            // min(0.3,0.8) = 0.3.
            Calculator.Near(new double[,] { { 0.5, 0.3 }, { 0.2, 0.6 } }, c.M("r"), 0);
            c.Run("r=fuzzyor(A,B)");
            Calculator.Near(new double[,] { { 1, 0.8 }, { 0.3, 1 } }, c.M("r"), 0);
            Assert.Contains("两个矩阵维数不一致", c.Run("F=[0.1,0.2,0.3;0.4,0.5,0.6]", "r=fuzzyand(A,F)"));
        }

        [Fact]
        public void Mul()
        {
            var c = New();
            c.Run("r=fuzzymul(A,B)");
            // Max-min composition: r[1,0] = max(min(0.3,0.5), min(1,0.2)) = 0.3.
            Calculator.Near(new double[,] { { 0.5, 0.8 }, { 0.3, 0.6 } }, c.M("r"), 0);
        }

        [Fact]
        public void Cut()
        {
            var c = New();
            c.Run("r=fuzzycut(B,0.5)");
            // The cut keeps entries at or above the level, so 0.5 itself maps to 1 while 0.2 maps
            // to 0.
            Calculator.Near(new double[,] { { 1, 1 }, { 0, 1 } }, c.M("r"), 0);
            Assert.Contains("必须介于[0,1]之间", c.Run("s=fuzzycut(B,1.5)"));
            // A rejected level leaves s undefined.
            Assert.Equal(-1, c.Form.GetMathIndex("s"));
        }

        [Fact]
        public void Solve()
        {
            var c = New();
            c.Run("C=fuzzymul(A,B)", "r=fuzzysolve(A,C)", "s=fuzzymul(A,r)");
            Calculator.Near(new double[,] { { 0.5, 0.8 }, { 0.3, 0.6 } }, c.M("r"), 0);
            Calculator.Near(c.M("C"), c.M("s"), 0);
            // min(0.5,x) can never reach 0.8, so there is no solution and t is not created.
            Assert.Contains("本方程无解", c.Run("G=[0.5]", "H=[0.8]", "t=fuzzysolve(G,H)"));
            Assert.Equal(-1, c.Form.GetMathIndex("t"));
        }

        [Fact]
        public void Distance()
        {
            var c = New();
            // Sum of absolute differences is 0.5+0.5+0.1+0.4 = 1.5; the empty third argument means
            // no weights.
            Assert.Equal(1.5, R(c, "r=fuzzydist(A,B,,1)"), 12);
            // Identity weights keep only the diagonal: sqrt(0.5^2+0.4^2) = sqrt(0.41).
            Assert.Equal(System.Math.Sqrt(0.41), R(c, "W=[1,0;0,1]", "r=fuzzydist(A,B,W,2)"), 12);
        }

        [Fact]
        public void Closeness()
        {
            var c = New();
            // One minus the mean absolute difference: 1 - 1.5/4.
            Assert.Equal(0.625, R(c, "r=fuzzyclose(A,B,1)"), 12);
            Assert.Equal(1 - System.Math.Sqrt(0.67) / 2, R(c, "r=fuzzyclose(A,B,2)"), 12);
            // Sum of minima 1.6 over sum of maxima 3.1.
            Assert.Equal(1.6 / 3.1, R(c, "r=fuzzyclose(A,B,3)"), 12);
            // Sum of minima over the mean of the two sums, (2.6+2.1)/2 = 2.35.
            Assert.Equal(1.6 / 2.35, R(c, "r=fuzzyclose(A,B,4)"), 12);
            Assert.Contains("错误的参数:5", c.Run("r=fuzzyclose(A,B,5)"));
        }

        [Fact]
        public void Ambiguity()
        {
            var c = New();
            // Each entry's distance to the nearer of 0 and 1 sums to 1.3; mode 0 gives 2*1.3/4,
            // and mode 1 gives 2*sqrt(0.49)/2.
            Assert.Equal(0.65, R(c, "r=fuzzyamb(B,0)"), 12);
            Assert.Equal(0.7, R(c, "r=fuzzyamb(B,1)"), 12);
        }
    }
}
