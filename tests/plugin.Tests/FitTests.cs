/*
 * Checks the nonlinear fitting and equation-solving commands on one shared data set, including
 * their fallbacks for empty or unreadable arguments and the messages they print on bad input.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace plugin.Tests
{
    // y = 2·exp(0.5·x) at x = 0…4; the searches are random, so results are checked within 1%.
    public class FitTests
    {
        static readonly double[,] Fitted = { { 2, 0.5 } };

        static Calculator Data()
        {
            var c = new Calculator();
            // y holds 2·exp(0.5·x) at x = 0…4; for example, x = 4 gives 2e² ≈ 14.77811. e is the
            // system x + y = 3, x − y = 1, whose root is x = 2, y = 1.
            c.Run("y=[2;3.29744;5.43656;8.96338;14.77811]", "xd=[0;1;2;3;4]", "f=\"a*exp(b*x)\"", "p=\"a,b\"", "xn=\"x\"",
                "e=\"x+y-3,x-y-1\"", "n=\"x,y\"");
            return c;
        }

        [Theory]
        [InlineData("nlinfitpso3")]
        [InlineData("nlinfit2")]
        public void NlinFitPso(string cmd)
        {
            var c = Data();
            // nlinfitpso3 and nlinfit2 take the same seventeen-argument list, one of them empty,
            // and both must land within 0.005 of a = 2, b = 0.5.
            c.Run("r=" + cmd + "(f,p,xn,y,xd,1,50,2000,1e-12,2.05,2.05,0.7,,1,-1,10,-10)");
            Calculator.Near(Fitted, c.M("r"), 0.005);
        }

        [Fact]
        public void NoConstrictionFactorBelowFour()
        {
            // c1 + c2 = 3 and no factor given: the factor is 1.
            var c = Data();
            // Contrast this with the 2.05 + 2.05 = 4.1 used in the other tests, which is above
            // four.
            c.Run("r=nlinfitpso3(f,p,xn,y,xd,1,50,2000,1e-12,1.5,1.5,0.7,,1,-1,10,-10)",
                "s=nlinsolvepso3(e,n,0,50,2000,1e-14,1.5,1.5,0.7,,1,-1,10,-10)");
            Calculator.Near(Fitted, c.M("r"), 0.005);
            Calculator.Near(new double[,] { { 2, 1 } }, c.M("s"), 0.01);
        }

        [Fact]
        public void NlinFitDE()
        {
            var c = Data();
            // Differential evolution takes twelve arguments, the sixth one empty; 30 and 1000
            // stand where the PSO commands put 50 and 2000.
            c.Run("r=nlinfitde(f,p,xn,y,xd,,30,1000,1e-12,0.6,10,-10)");
            Calculator.Near(Fitted, c.M("r"), 0.005);
            // An unreadable population count runs with 100.
            c.Run("r2=nlinfitde(f,p,xn,y,xd,,x,1000,1e-12,0.6,10,-10)");
            Calculator.Near(Fitted, c.M("r2"), 0.005);
        }

        [Theory]
        [InlineData("nlinsolvepso3")]
        [InlineData("nlinsolve")]
        public void NlinSolve(string cmd)
        {
            var c = Data();
            // The constriction factor comes from c1 + c2; an empty bird count runs with 50.
            c.Run("r=" + cmd + "(e,n,0,50,2000,1e-14,2.05,2.05,0.7,,1,-1,10,-10)",
                "r2=" + cmd + "(e,n,0,,2000,1e-14,2.05,2.05,0.7,,1,-1,10,-10)");
            // Both the explicit count of 50 and the empty count must reach the root (2, 1) within
            // 0.01.
            Calculator.Near(new double[,] { { 2, 1 } }, c.M("r"), 0.01);
            Calculator.Near(new double[,] { { 2, 1 } }, c.M("r2"), 0.01);
        }

        [Fact]
        public void NlinFitAuto()
        {
            var c = Data();
            // Without an assignment, the command only prints: four candidate expressions, each
            // followed by an sk_b block. The regex reads the two numbers after the exponential
            // one's sk_b.
            string o = c.Run("nlinfitauto(y,xd,1)");
            foreach (string f in new[] { "a+b*x", "a+b*x+c*x^2", "a*exp(b*x)", "a*x^b" })
                Assert.Contains("Expression = " + f, o);
            Assert.Equal(4, Regex.Matches(o, "sk_b =").Count);
            Match m = Regex.Match(o, @"Expression = a\*exp\(b\*x\).*?sk_b =\s+(\S+)\s+(\S+)", RegexOptions.Singleline);
            Calculator.Near(Fitted, new[,] { { double.Parse(m.Groups[1].Value), double.Parse(m.Groups[2].Value) } }, 0.005);
            // sk_b appears in the printed text but is not left behind as a matrix variable.
            Assert.Equal(-1, c.Form.GetMathIndex("sk_b"));
        }

        [Fact]
        public void ErrorPaths()
        {
            var c = Data();
            // bad and bade each end unfinished, and a3 has three entries where the two-name lists
            // p and n have two.
            c.Run("bad=\"a*exp(b*x\"", "bade=\"x+y-3,x-y-\"", "a3=[1,2,3]");
            Assert.Contains("请检查表达式是否有误", c.Run("r=nlinfitpso3(bad,p,xn,y,xd,1,5,5,1e-12,2.05,2.05,0.7,,1,-1,10,-10)"));
            Assert.Contains("请检查表达式是否有误", c.Run("r=nlinsolve(bade,n,0,5,5,1e-14,2.05,2.05,0.7,,1,-1,10,-10)"));
            Assert.Contains("请检查你的表达式是否有误", c.Run("r=nlinfitde(bad,p,xn,y,xd,,5,5,1e-12,0.6,10,-10)"));
            Assert.Contains("第2、6个参数不对应", c.Run("r=nlinfit2(f,p,xn,y,xd,a3,5,5,1e-12,2.05,2.05,0.7,,1,-1,10,-10)"));
            Assert.Contains("第2、3个参数不对应", c.Run("r=nlinsolvepso3(e,n,a3,5,5,1e-14,2.05,2.05,0.7,,1,-1,10,-10)"));
            Assert.Contains("第2、6个参数不对应", c.Run("r=nlinfitde(f,p,xn,y,xd,a3,5,5,1e-12,0.6,10,-10)"));
            // An empty speed or bound stops the search; type 1 does not read the speeds.
            Assert.Contains("第12个参数有误", c.Run("r=nlinsolvepso3(e,n,0,5,5,1e-14,2.05,2.05,0.7,,1,,10,-10)"));
            Assert.Contains("参数上限值有误", c.Run("r=nlinsolvepso3(e,n,0,5,5,1e-14,2.05,2.05,0.7,,1,-1,,-10)"));
            Assert.Contains("参数上限有误", c.Run("r=nlinfitpso3(f,p,xn,y,xd,1,5,5,1e-12,2.05,2.05,0.7,,1,-1,,-10)"));
            // None of the failing lines created r.
            Assert.Equal(-1, c.Form.GetMathIndex("r"));
            // With every argument between the tolerance and the bounds left empty, both commands
            // still store a two-element result.
            c.Run("s=nlinsolve(e,n,0,5,5,1e-14,,,,,,,10,-10)", "t=nlinfit2(f,p,xn,y,xd,1,5,5,1e-12,,,,,,,10,-10)");
            Assert.Equal(2, c.M("s").Length);
            Assert.Equal(2, c.M("t").Length);
        }
    }
}
