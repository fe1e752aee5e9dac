/*
 * Runs one typed command line. Three regular expressions are tried in turn: a matrix assignment, a
 * symbol (text) assignment, and a function call with an optional result name. Calls go through
 * SplitArguments and the switch in RunCommand to the computing methods, and SetResult stores their
 * results as matrix variables. Variables live in two shared stores: SymsMath, a two-row string
 * table with the symbol texts in row 1, and the Math1 array of Matrix objects. Die removes entries
 * from both by rebuilding them. Errors are printed through DispContant, and any exception thrown
 * by a command is caught in RunMyCode and printed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace plugin
{
    //命令行
    public partial class FormNumber : Form
    {
        //执行一行命令：矩阵 name=[1,2;3,4]，符号 name="text"，命令 name=command(arg,…) 或 command(arg,…)
        public void RunMyCode(string line, ref KeyEventArgs e)
        {
            // Points the project-wide FormNumber reference at this form before anything runs.
            My.MyProject.Forms.FormNumber = this;
            line = line.Trim();
            if (line == "")
            {
                return;
            }
            DispContant(">> " + line);

            // Matrix form, e.g. "A=[1,2;3,4]" gives name A and body "1,2;3,4"; it is tried first,
            // so such lines never reach the call pattern.
            Match mt = Regex.Match(line, @"^(\w+)\s*=\s*\[(.*)\]\s*;?$");
            if (mt.Success)
            {
                SetMatrix(mt.Groups[1].Value, mt.Groups[2].Value);
                return;
            }
            // Symbol form; the greedy (.*) keeps any inner quotes in the text.
            mt = Regex.Match(line, "^(\\w+)\\s*=\\s*\"(.*)\"\\s*;?$");
            if (mt.Success)
            {
                int i = SymIndex(mt.Groups[1].Value);
                SymsMath[1, i] = mt.Groups[2].Value;
                DispSyms(ref i);
                return;
            }
            // Call form with an optional "name =" prefix, e.g. "B=mod(A,3)" gives B, mod and
            // "A,3"; without a prefix the result is stored as "ans".
            mt = Regex.Match(line, @"^(?:(\w+)\s*=\s*)?(\w+)\s*\((.*)\)\s*;?$");
            if (!mt.Success)
            {
                DispContant("无法识别的命令:" + line);
                return;
            }
            string name_ = mt.Groups[1].Success ? mt.Groups[1].Value : "ans";
            try
            {
                // The command name is lower-cased, so commands are case-insensitive, while the
                // result name keeps its case.
                RunCommand(mt.Groups[2].Value.ToLower(), SplitArguments(mt.Groups[3].Value), name_, ref e);
            }
            catch (Exception ex)
            {
                DispContant("命令执行出错:" + ex.Message);
            }
        }

        //按括号以外的逗号分开参数
        private static string[] SplitArguments(string s)
        {
            var args = new List<string>();
            // A blank argument list gives zero arguments, so "f()" fails any ArgumentCount above
            // 0.
            if (s.Trim() == "")
            {
                return args.ToArray();
            }
            // depth counts all bracket kinds together, without matching them by type; commas count
            // only at depth 0, so "A,[1,2],f(x,y)" splits into three arguments.
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '(' | c == '[' | c == '{')
                {
                    depth += 1;
                }
                else if (c == ')' | c == ']' | c == '}')
                {
                    depth -= 1;
                }
                else if (c == ',' & depth == 0)
                {
                    args.Add(s.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            // The text after the last comma is always added, so "a," gives "a" and an empty
            // string.
            args.Add(s.Substring(start).Trim());
            return args.ToArray();
        }

        /// <summary>
        /// Prints the expected count and returns false on any mismatch; commands run only when it
        /// returns true.
        /// </summary>
        private bool ArgumentCount(string[] a, int n)
        {
            if (a.Length != n)
            {
                DispContant("参数个数有误,应为" + n.ToString() + "个");
                return false;
            }
            return true;
        }

        private void RunCommand(string cmd, string[] a, string name_, ref KeyEventArgs e)
        {
            // t is a mode flag passed by ref to several commands; each case sets it before use.
            short t = 0;
            switch (cmd)
            {
                case "bitand":
                case "bitor":
                case "bitxor":
                    if (ArgumentCount(a, 2))
                        BitCompute(a[0], a[1], cmd == "bitand" ? 1u : cmd == "bitor" ? 2u : 3u, name_);
                    break;
                case "bitnot":
                    if (ArgumentCount(a, 1))
                        BitCompute(a[0], "", 4u, name_);
                    break;
                case "fourier":
                    if (ArgumentCount(a, 5))
                        Fourier(a[0], a[1], a[2], a[3], a[4], name_);
                    break;
                case "toeplitz":
                    if (ArgumentCount(a, 2))
                        Toeplitz(a[0], a[1], name_);
                    break;
                case "linreg":
                    if (ArgumentCount(a, 2))
                        linreg(a[0], a[1], name_);
                    break;
                case "fuzzyis":
                case "fuzzyprop":
                case "fuzzyres":
                    if (ArgumentCount(a, 1))
                        FuzzyCommand(a[0], "", cmd == "fuzzyis" ? 1 : cmd == "fuzzyprop" ? -1 : 0, name_);
                    break;
                case "fuzzyand":
                case "fuzzyor":
                case "fuzzymul":
                case "fuzzycut":
                case "fuzzysolve":
                    if (ArgumentCount(a, 2))
                        FuzzyCommand(a[0], a[1], Array.IndexOf(new[] { "fuzzyand", "fuzzyor", "fuzzymul", "fuzzycut", "fuzzysolve" }, cmd) + 2, name_);
                    break;
                case "fuzzydist":
                    if (ArgumentCount(a, 4))
                        FuzzyRun(a[0], a[1], a[2], a[3], 1u, name_);
                    break;
                case "fuzzyclose":
                    if (ArgumentCount(a, 3))
                        FuzzyRun(a[0], a[1], "", a[2], 2u, name_);
                    break;
                case "fuzzyamb":
                    if (ArgumentCount(a, 2))
                        FuzzyRun(a[0], "", "", a[1], 3u, name_);
                    break;
                case "issquare":
                case "isprime":
                    if (ArgumentCount(a, 1))
                        BigIsSqureNumber(a[0], cmd == "issquare" ? 1 : 2, name_);
                    break;
                case "mod":
                    if (ArgumentCount(a, 2))
                        ModMatrix(a[0], a[1], name_);
                    break;
                case "unique":
                    if (ArgumentCount(a, 1))
                        Unique(a[0], name_);
                    break;
                case "nlinfitpso3":
                case "nlinfit2":
                    t = (short)(cmd == "nlinfit2" ? 1 : 0);
                    if (ArgumentCount(a, 17))
                        nlinFitPSO3(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7], a[8], a[9], a[10], a[11], a[12], a[13], a[14], a[15], a[16], ref t, ref name_);
                    break;
                case "nlinsolvepso3":
                case "nlinsolve":
                    t = (short)(cmd == "nlinsolve" ? 1 : 0);
                    if (ArgumentCount(a, 14))
                        nlinSolvePSO3(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7], a[8], a[9], a[10], a[11], a[12], a[13], ref t, ref name_);
                    break;
                case "nlinfitde":
                    if (ArgumentCount(a, 12))
                        nlinFitDE(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6], ref a[7], ref a[8], ref a[9], ref a[10], ref a[11], ref name_);
                    break;
                case "gaussfit":
                    // The third argument is optional and is passed as an empty string when absent.
                    if (a.Length == 2 | a.Length == 3)
                        GaussFit(a[0], a[1], a.Length == 3 ? a[2] : "", name_);
                    else
                        ArgumentCount(a, 2);
                    break;
                case "nlinfitauto":
                    if (ArgumentCount(a, 3))
                        nlinFitAutoMatch(ref a[0], ref a[1], ref a[2], ref e);
                    break;
                case "wavelet":
                case "wavelet2":
                    t = (short)(cmd == "wavelet" ? -1 : 1);
                    if (ArgumentCount(a, 2))
                        WaveletTransform(a[0], a[1], ref t);
                    break;
                case "iwavelet":
                    t = -1;
                    if (ArgumentCount(a, 2))
                        WaveletTransformInv1(ref a[0], ref a[1], ref t, ref name_);
                    break;
                case "iwavelet2":
                    t = 1;
                    if (ArgumentCount(a, 4))
                        WaveletTransformInv2(ref a[0], ref a[1], ref a[2], ref a[3], ref t, ref name_);
                    break;
                case "conv":
                    if (ArgumentCount(a, 2))
                        Convolution(ref a[0], ref a[1], ref name_);
                    break;
                case "ttest":
                case "ftest":
                    t = (short)(cmd == "ttest" ? 0 : 1);
                    if (ArgumentCount(a, 3))
                        Test(a[0], a[1], a[2], ref t, ref name_);
                    break;
                case "linprog":
                    if (ArgumentCount(a, 3))
                        LinProgCommand(a[0], a[1], a[2]);
                    break;
                case "plot":
                case "plotyy":
                    t = (short)(cmd == "plot" ? 0 : 1);
                    // plot has no count check here; the whole argument array goes to PlotDoubleY.
                    PlotDoubleY(ref a, ref t);
                    break;
                case "plotdata":
                    if (ArgumentCount(a, 1))
                        FormPlotData.OpenPicture(a[0]);
                    break;
                case "die":
                    if (ArgumentCount(a, 1))
                        Die(a[0]);
                    break;
                default:
                    DispContant("无法识别的命令:" + cmd);
                    break;
            }
        }

        //矩阵变量，行以;分开，元素以,分开
        private void SetMatrix(string name_, string body)
        {
            var rows = new List<string[]>();
            // Blank rows are skipped, so a trailing ";" is allowed.
            foreach (string row in body.Split(';'))
            {
                if (row.Trim() != "")
                {
                    rows.Add(row.Split(','));
                }
            }
            if (rows.Count == 0)
            {
                DispContant("矩阵不能为空");
                return;
            }
            int n = rows[0].Length;
            var K = new double[rows.Count, n];
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].Length != n)
                {
                    DispContant("矩阵各行元素个数不一致");
                    return;
                }
                for (int j = 0; j < n; j++)
                {
                    try
                    {
                        K[i, j] = Conversions.ToDouble(rows[i][j].Trim());
                    }
                    catch (Exception)
                    {
                        DispContant("无法识别的数字:" + rows[i][j]);
                        return;
                    }
                }
            }
            // Storage happens only after every element has parsed; m is set to the row count
            // before the values go in.
            int Index = MathIndex(name_);
            Math1[Index].m = rows.Count;
            Math1[Index].SetK(K);
            显示矩阵(K, rows.Count, Index);
        }

        //删除符号变量或矩阵变量
        private void Die(string name_)
        {
            // Symbols are checked first, so a name used by both a symbol and a matrix removes only
            // the symbol.
            int i = GetSymIndex(name_);
            if (i > -1)
            {
                // n is the new symbol count; every column except i is copied, in order, into the
                // smaller table.
                int n = SymsMath.GetLength(1) - 1;
                var s = new string[2, n];
                for (int j = 0, k = 0; j <= n; j++)
                {
                    if (j != i)
                    {
                        s[0, k] = SymsMath[0, j];
                        s[1, k] = SymsMath[1, j];
                        k += 1;
                    }
                }
                SymsMath = s;
                return;
            }
            i = GetMathIndex(name_);
            if (i > -1)
            {
                var list = new List<Matrix>(Math1);
                list.RemoveAt(i);
                Math1 = list.ToArray();
                return;
            }
            DispContant("无法识别的变量:" + name_);
        }

        //保存计算结果为矩阵变量并显示
        private void SetResult(string name_, double[,] ret)
        {
            // The row count comes from the result array itself.
            int Index = MathIndex(name_);
            Math1[Index].m = ret.GetLength(0);
            Math1[Index].SetK(ret);
            显示矩阵(ret, Math1[Index].m, Index);
        }

        private void Toeplitz(string T, string B, string name_)
        {
            int i = GetMathIndex(T);
            int j = GetMathIndex(B);
            // Both matrices must exist; the message names the first one missing.
            if (i == -1 | j == -1)
            {
                DispContant("无法识别的矩阵变量:" + (i == -1 ? T : B));
                return;
            }
            var ret = new double[1, 1];
            // The result is stored only when LevinsonToeplitz returns true.
            if (LevinsonToeplitz(Math1[i].K1, Math1[j].K1, Math1[i].m, ref ret))
            {
                SetResult(name_, ret);
            }
        }

        //模糊矩阵运算：RunType 1,-1,0 只用第一个矩阵；5 的第二个参数为数字 λ
        private void FuzzyCommand(string a, string b, int RunType, string name_)
        {
            int i = GetMathIndex(a);
            if (i == -1)
            {
                DispContant("无法识别的矩阵变量:" + a);
                return;
            }
            // For codes 1, -1 and 0, B stays this 1x1 array with B_m 1.
            var B = new double[1, 1];
            int B_m = 1;
            if (RunType == 5)
            {
                try
                {
                    // For code 5 the second argument, after GetSymMatrix, must convert to a
                    // number, which goes into B[0,0].
                    B[0, 0] = Conversions.ToDouble(GetSymMatrix(b));
                }
                catch (Exception)
                {
                    DispContant("无法识别的数字变量:" + b);
                    return;
                }
            }
            else if (RunType > 1)
            {
                int j = GetMathIndex(b);
                if (j == -1)
                {
                    DispContant("无法识别的矩阵变量:" + b);
                    return;
                }
                B = Math1[j].K1;
                B_m = Math1[j].m;
            }
            var ret = new double[1, 1];
            if (FuzzyMatrix(Math1[i].K1, Math1[i].m, B, B_m, ref ret, RunType))
            {
                SetResult(name_, ret);
            }
        }

        private void Unique(string a, string name_)
        {
            int i = GetMathIndex(a);
            if (i == -1)
            {
                DispContant("无法识别的矩阵变量:" + a);
                return;
            }
            var ret = new double[1, 1];
            RemoveDuplication(Math1[i].K1, Math1[i].m, ref ret);
            SetResult(name_, ret);
        }

        private void LinProgCommand(string f, string c, string v)
        {
            // Each argument goes through GetSymMatrix before LinProg runs.
            f = GetSymMatrix(f);
            c = GetSymMatrix(c);
            v = GetSymMatrix(v);
            string ret = Run_Function.LinProg(ref f, ref c, ref v);
            // The reply "1" means no optimal solution; any other reply is printed as it is.
            if (ret == "1")
            {
                DispContant("此线性规划问题无最优解");
            }
            else
            {
                DispContant(ret);
            }
        }
    }
}
