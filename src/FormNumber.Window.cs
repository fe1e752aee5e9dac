/*
 * Holds the calculator window's state and the helpers its commands use: an output box, a one-line
 * input that runs a line on Enter, and two variable stores, the Matrix array Math1 and the two-row
 * string table SymsMath. Lookups return -1 for unknown names, while MathIndex and SymIndex append
 * one slot to create a variable, so existing entries keep their indexes. RunCode compiles a Visual
 * Basic snippet in memory and returns what its Run method gives back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace plugin
{
    //计算窗口：输出框、命令行与变量
    public partial class FormNumber : Form
    {
        private System.ComponentModel.IContainer components;
        public TextBox TextBox_Output;
        public TextBox TextBox_Input;

        //计算函数
        public ClassMatrix Run_Function = new ClassMatrix();

        //矩阵变量
        public Matrix[] Math1 = new Matrix[0];

        //符号变量：第0行为名称，第1行为值
        public string[,] SymsMath = new string[2, 0];

        //定时显示的窗口
        public Form FormToShow;

        /// <summary>
        /// Registering in MyProject.Forms makes the newest window the current one; the test
        /// CurrentWindowIsTheOneThatRanTheLine expects the window that last ran a line to hold that
        /// slot.
        /// </summary>
        public FormNumber()
        {
            InitializeComponent();
            My.MyProject.Forms.FormNumber = this;
        }

        /// <summary>
        /// The Fill-docked output box is added to Controls before the bottom-docked input, so
        /// layout gives the input its strip first and the output takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            TextBox_Output = new TextBox();
            TextBox_Input = new TextBox();
            SuspendLayout();
            TextBox_Output.Dock = DockStyle.Fill;
            TextBox_Output.Multiline = true;
            TextBox_Output.ReadOnly = true;
            TextBox_Output.ScrollBars = ScrollBars.Both;
            TextBox_Output.WordWrap = false;
            TextBox_Output.BackColor = Color.White;
            TextBox_Output.Font = new Font(FontFamily.GenericMonospace, 10f);
            TextBox_Output.Name = "TextBox_Output";
            TextBox_Output.TabStop = false;
            TextBox_Input.Dock = DockStyle.Bottom;
            TextBox_Input.Font = new Font(FontFamily.GenericMonospace, 10f);
            TextBox_Input.Name = "TextBox_Input";
            TextBox_Input.TabIndex = 0;
            TextBox_Input.KeyDown += TextBox_Input_KeyDown;
            ClientSize = new Size(640, 480);
            Controls.Add(TextBox_Output);
            Controls.Add(TextBox_Input);
            Name = "FormNumber";
            Text = "科学计算";
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //回车执行一行命令
        private void TextBox_Input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
            {
                return;
            }
            // SuppressKeyPress keeps Enter out of the single-line box; the text is read and the
            // box cleared before RunMyCode, so the command runs from its own copy of the line.
            e.SuppressKeyPress = true;
            string line = TextBox_Input.Text;
            TextBox_Input.Clear();
            RunMyCode(line, ref e);
        }

        //插件所在的文件夹，以分隔符结尾
        public string ApplicationDirectoryName
        {
            get
            {
                return Path.GetDirectoryName(typeof(FormNumber).Assembly.Location) + Path.DirectorySeparatorChar;
            }
        }

        public string RegReplace(string input, string pattern, string replacement)
        {
            return Regex.Replace(input, pattern, replacement);
        }

        //显示一行文字
        public void DispContant(string s)
        {
            TextBox_Output.AppendText(s + "\r\n");
        }

        //显示符号变量
        public void DispSyms(ref int i)
        {
            DispContant(SymsMath[0, i] + " = " + SymsMath[1, i]);
        }

        //显示矩阵变量
        public void 显示矩阵(double[,] K, int m, int Index)
        {
            DispContant(Math1[Index].Name + " =");
            // Columns come from the element count: a 2×3 matrix has Length 6, so m = 2 gives n =
            // 3; m = 0 prints only the name line. Each printed row starts with a tab.
            int n = m == 0 ? 0 : K.Length / m;
            for (int i = 0; i < m; i++)
            {
                string row = "";
                for (int j = 0; j < n; j++)
                {
                    row += "\t" + K[i, j].ToString();
                }
                DispContant(row);
            }
        }

        //矩阵变量序号，没有时为-1
        public int GetMathIndex(string name)
        {
            for (int i = 0; i < Math1.Length; i++)
            {
                if (Math1[i] != null && Math1[i].Name == name)
                {
                    return i;
                }
            }
            return -1;
        }

        //符号变量序号，没有时为-1
        public int GetSymIndex(string name)
        {
            for (int i = 0; i < SymsMath.GetLength(1); i++)
            {
                if (SymsMath[0, i] == name)
                {
                    return i;
                }
            }
            return -1;
        }

        //矩阵变量序号，没有时新建
        public int MathIndex(string name)
        {
            int i = GetMathIndex(name);
            if (i == -1)
            {
                i = Math1.Length;
                // Utils.CopyArray carries the old elements into the longer array; with three
                // matrices, the new one gets index 3 and starts as a 1×1 zero matrix with m = 1.
                Math1 = (Matrix[])Utils.CopyArray(Math1, new Matrix[i + 1]);
                Math1[i] = new Matrix();
                Math1[i].Name = name;
                Math1[i].K1 = new double[1, 1];
                Math1[i].m = 1;
            }
            return i;
        }

        //符号变量序号，没有时新建
        public int SymIndex(string name)
        {
            int i = GetSymIndex(name);
            if (i == -1)
            {
                i = SymsMath.GetLength(1);
                SymsMath = (string[,])Utils.CopyArray(SymsMath, new string[2, i + 1]);
                SymsMath[0, i] = name;
                SymsMath[1, i] = "";
            }
            return i;
        }

        //参数的文字：符号变量的值、1×1矩阵的值，否则为参数本身
        public string GetSymMatrix(string s)
        {
            // Symbols win over matrices of the same name: a symbol s holding "x+y" yields "x+y", a
            // matrix k = [5] yields "5", and a 2×2 matrix or an unknown name yields the argument
            // unchanged.
            int i = GetSymIndex(s);
            if (i > -1)
            {
                return SymsMath[1, i];
            }
            i = GetMathIndex(s);
            if (i > -1 && Math1[i].K1.Length == 1)
            {
                return Math1[i].K1[0, 0].ToString();
            }
            return s;
        }

        //定时器到时显示窗口
        public void TimerTick(object sender, EventArgs e)
        {
            ((Timer)sender).Enabled = false;
            ((Timer)sender).Dispose();
            FormToShow.Show();
        }

        //编译并运行一段VB代码，返回其Run()的值；不能编译或运行出错时返回""
        public string RunCode(string code)
        {
            // The snippet is placed inside a module with System and System.Math imported, so it
            // must declare a public parameterless Run and may call Max, Sqrt and the like
            // unqualified.
            string source = "Imports System\r\nImports System.Math\r\nModule RunCodeModule\r\n" + code + "\r\nEnd Module\r\n";
            Type[] types = { typeof(object), typeof(Uri), typeof(Enumerable), typeof(Microsoft.VisualBasic.Strings) };
            var compilation = VisualBasicCompilation.Create("RunCode" + Guid.NewGuid().ToString("N"),
                new[] { VisualBasicSyntaxTree.ParseText(source) },
                types.Select(t => MetadataReference.CreateFromFile(t.Assembly.Location)),
                new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary, optionStrict: OptionStrict.Off, optionInfer: true));
            using (var stream = new MemoryStream())
            {
                if (!compilation.Emit(stream).Success)
                {
                    return "";
                }
                try
                {
                    // Compile errors return "" above; here a missing Run method or an exception
                    // thrown inside Run falls into the catch and also returns "".
                    MethodInfo run = Assembly.Load(stream.ToArray()).GetType("RunCodeModule").GetMethod("Run");
                    return Conversions.ToString(run.Invoke(null, null));
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }
    }
}
