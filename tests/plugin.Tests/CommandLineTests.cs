/*
 * Exercises the calculator's command line end to end: literals, die, error messages, RunCode, the
 * current-window slot, and numeric commands whose expected values can be worked out by hand.
 */
using System;
using Xunit;

namespace plugin.Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void LineForms()
        {
            var c = new Calculator();
            // Spaces inside brackets and a trailing semicolon are accepted; a quoted right side
            // creates a symbol rather than a matrix.
            c.Run("a=[1,2;3,4]", "x = [ 1,2,3 ];", "s=\"x+y\"");
            Calculator.Near(new double[,] { { 1, 2 }, { 3, 4 } }, c.M("a"), 0);
            Calculator.Near(new double[,] { { 1, 2, 3 } }, c.M("x"), 0);
            Assert.Equal("x+y", c.Form.SymsMath[1, c.Form.GetSymIndex("s")]);

            c.Run("die(a)", "die(s)");
            Assert.Equal(-1, c.Form.GetMathIndex("a"));
            Assert.Equal(-1, c.Form.GetSymIndex("s"));

            // Failing lines print a message and create no matrix, a ragged literal included, and a
            // blank line prints nothing at all.
            int matrices = c.Form.Math1.Length;
            Assert.Contains("无法识别的命令", c.Run("r=nosuch(x)"));
            Assert.Contains("无法识别", c.Run("a=[1,2;3]", "1+"));
            Assert.Equal("", c.Run("   "));
            Assert.Equal(matrices, c.Form.Math1.Length);
        }

        [Fact]
        public void RunCodeReturnsRunOrEmpty()
        {
            var c = new Calculator();
            // Max(2, 3) * 2 = 6 works because System.Math is imported; an undeclared name fails to
            // compile and yields "".
            Assert.Equal("6", c.Form.RunCode("Public Function Run() As String\r\nReturn CStr(Max(2, 3) * 2)\r\nEnd Function"));
            Assert.Equal("", c.Form.RunCode("Public Function Run() As String\r\nReturn nothere\r\nEnd Function"));
        }

        [Fact]
        public void CurrentWindowIsTheOneThatRanTheLine()
        {
            var first = new Calculator();
            var second = new Calculator();
            // Building second made it current, yet running a line in first hands the slot back to
            // first.
            first.Run("a=[1]");
            Assert.Same(first.Form, My.MyProject.Forms.FormNumber);
            second.Run("a=[2]");
            Assert.Same(second.Form, My.MyProject.Forms.FormNumber);
        }

        [Fact]
        public void ModLeavesItsArgument()
        {
            var c = new Calculator();
            c.Run("a=[5,7;9,10]", "b=mod(a,3)");
            // 5 mod 3 = 2, 7 → 1, 9 → 0 and 10 → 1, and a keeps its values afterwards.
            Calculator.Near(new double[,] { { 2, 1 }, { 0, 1 } }, c.M("b"), 0);
            Calculator.Near(new double[,] { { 5, 7 }, { 9, 10 } }, c.M("a"), 0);
        }

        [Fact]
        public void UniqueCountsValues()
        {
            var c = new Calculator();
            c.Run("a=[1,2,2;3,1,1]", "r=unique(a)");
            // Row 0 lists the distinct values in ascending order and row 1 their counts: 1 three
            // times, 2 twice and 3 once.
            Calculator.Near(new double[,] { { 1, 2, 3 }, { 3, 2, 1 } }, c.M("r"), 0);
        }

        [Fact]
        public void WaveletRoundTrip()
        {
            var c = new Calculator();
            c.Run("s=[1,2,3,4]", "wavelet(s,1)", "r=iwavelet(wave_ca,wave_cd)");
            // One level on [1,2,3,4] pairs neighbours, (1+2)/√2 and (3+4)/√2, and the inverse
            // rebuilds the input to within 1e-12.
            Calculator.Near(new double[,] { { 3 / Math.Sqrt(2), 7 / Math.Sqrt(2) } }, c.M("wave_ca"), 1e-12);
            Calculator.Near(new double[,] { { 1, 2, 3, 4 } }, c.M("r"), 1e-12);
        }

        [Fact]
        public void Wavelet2RoundTrip()
        {
            var c = new Calculator();
            c.Run("s=[1,2;3,4]", "wavelet2(s,1)", "r=iwavelet2(wave_ll,wave_lh,wave_hl,wave_hh)");
            // For the 2×2 input, the single low-low coefficient is (1+2+3+4)/2 = 5.
            Calculator.Near(new double[,] { { 5 } }, c.M("wave_ll"), 1e-12);
            Calculator.Near(new double[,] { { 1, 2 }, { 3, 4 } }, c.M("r"), 1e-12);
        }

        [Fact]
        public void ConvolutionResultIsUsedAgain()
        {
            var c = new Calculator();
            c.Run("u=[1;2]", "v=[1;1]", "w=conv(u,v)", "z=conv(w,v)");
            // Column 0 holds the convolution: [1,2]*[1,1] = [1,3,2], then [1,3,2]*[1,1] =
            // [1,4,5,2]. Column 1 is zero, and w feeds the second call.
            Calculator.Near(new double[,] { { 1, 0 }, { 3, 0 }, { 2, 0 } }, c.M("w"), 1e-12);
            Calculator.Near(new double[,] { { 1, 0 }, { 4, 0 }, { 5, 0 }, { 2, 0 } }, c.M("z"), 1e-12);
        }

        [Fact]
        public void GaussFitWithinBounds()
        {
            var c = new Calculator();
            var x = new double[9];
            var y = new string[9];
            for (int i = 0; i < 9; i++)
            {
                x[i] = i * 0.5;
                y[i] = (3 * Math.Exp(-Math.Pow(x[i] - 2, 2)) + 0.5).ToString("R");
            }
            // Samples x = 0, 0.5, …, 4 of 3·exp(−(x−2)²) + 0.5 are written with "R" so they parse
            // back exactly. Each row of b brackets one true value, and the first four result
            // columns must fall within 0.05 of 3, 2, 1 and 0.5.
            c.Run("x=[" + string.Join(";", x) + "]", "y=[" + string.Join(";", y) + "]",
                "b=[10,0;5,0;3,0.1;2,-2]", "r=gaussfit(x,y,b)");
            var r = c.M("r");
            Assert.Equal(5, r.GetLength(1));
            Calculator.Near(new double[,] { { 3, 2, 1, 0.5 } }, new[,] { { r[0, 0], r[0, 1], r[0, 2], r[0, 3] } }, 0.05);
        }
    }
}
