/*
 * Test helper that feeds lines to a FormNumber through RunMyCode, as pressing Enter would, and
 * returns only the text those lines appended. Tests run one at a time because every window writes
 * the same static current-window slot.
 */
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace plugin.Tests
{
    // A calculator window driven through its own command line, as the user types.
    public class Calculator
    {
        public readonly FormNumber Form = new FormNumber();

        public string Run(params string[] lines)
        {
            // Recording the output length first lets Run return only this call's text, so "" means
            // the lines printed nothing.
            int start = Form.TextBox_Output.Text.Length;
            foreach (string line in lines)
            {
                var e = new KeyEventArgs(Keys.Enter);
                Form.RunMyCode(line, ref e);
            }
            return Form.TextBox_Output.Text.Substring(start);
        }

        public double[,] M(string name)
        {
            int i = Form.GetMathIndex(name);
            Assert.True(i > -1, "no matrix " + name);
            // Checks that the m field agrees with the array's actual row count before handing the
            // array back.
            Assert.Equal(Form.Math1[i].K1.GetLength(0), Form.Math1[i].m);
            return Form.Math1[i].K1;
        }

        public static void Near(double[,] expected, double[,] actual, double tolerance)
        {
            Assert.Equal(expected.GetLength(0), actual.GetLength(0));
            Assert.Equal(expected.GetLength(1), actual.GetLength(1));
            for (int i = 0; i < expected.GetLength(0); i++)
                for (int j = 0; j < expected.GetLength(1); j++)
                    Assert.True(System.Math.Abs(expected[i, j] - actual[i, j]) <= tolerance,
                        $"[{i},{j}] expected {expected[i, j]}, got {actual[i, j]}");
        }
    }
}
