/*
 * Fits the parameters of an expression to data by filling a swarm-optimizer script and running it.
 * Names are first resolved through SymsMath, and the expression is rewritten so parameters read
 * a(i) and variables read x(j,i). The y and x data come from Math1 matrices, and the tuning
 * arguments are parsed with fallback defaults. Data, start values and bounds are written to a temp
 * file through AppendRow and AppendItem, which share a buffer and item count that need a final
 * flush. The script's comma-separated result is stored as a one-row matrix under Name_. Tyep_
 * picks the script, and type 0 also writes and reads speed limits.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace plugin
{
	public partial class FormNumber : Form
	{
		private void nlinFitPSO3(string f, string a_Name, string x_Name, string y_Data, string x_Data, string a0, string NBird, string LoopSum, string ErrorAbs, string c1, string c2, string weight, string Accelerate_A, string MaxSpeed, string MinSpeed, string MaxA, string MinA, ref short Tyep_, ref string Name_)
		{
			double accelerate;
			int loopCount = default, birdCount = default;
			double boundValue = default;
			double cognitive, social, errorLimit, inertia;
			// An argument found in SymsMath is swapped for its stored text before use.
			int index = GetSymIndex(f);
			if (index != -1)
			{
				f = SymsMath[1, index];
			}
			index = GetSymIndex(a_Name);
			if (index != -1)
			{
				a_Name = SymsMath[1, index];
			}
			index = GetSymIndex(x_Name);
			if (index != -1)
			{
				x_Name = SymsMath[1, index];
			}
			string[] paramNames = a_Name.Split(new char[] {','});
			for (int i = 0; i < paramNames.Length; i++)
			{
				f = RegReplace(f, "\\b" + paramNames[i] + "\\b", "#(" + i.ToString() + ")");
			}
			string[] varNames = x_Name.Split(new char[] {','});
			for (int i = 0; i < varNames.Length; i++)
			{
				f = RegReplace(f, "\\b" + varNames[i] + "\\b", "&(j," + i.ToString() + ")");
			}
			f = f.Replace("&", "x").Replace("#", "a");

			int matrixIndex = GetMathIndex(y_Data);
			if (matrixIndex == -1)
			{
				DispContant("第4个参数有误");
				return;
			}
			double[] yValues;
			// m is the row count. A 1×5 matrix is read along its row, a 5×1 matrix down its
			// column, and any other shape is rejected.
			if (Math1[matrixIndex].m == 1)
			{
				yValues = new double[Math1[matrixIndex].K1.Length];
				for (int i = 0; i < yValues.Length; i++)
				{
					yValues[i] = Math1[matrixIndex].K1[0, i];
				}
			}
			else if (Math1[matrixIndex].m == Math1[matrixIndex].K1.Length)
			{
				yValues = new double[Math1[matrixIndex].K1.Length];
				for (int i = 0; i < yValues.Length; i++)
				{
					yValues[i] = Math1[matrixIndex].K1[i, 0];
				}
			}
			else
			{
				DispContant("第4个参数必须是行或列为1的矩阵变量");
				return;
			}

			matrixIndex = GetMathIndex(x_Data);
			if (matrixIndex == -1)
			{
				DispContant("第5个参数有误");
				return;
			}
			// x must hold one value per variable per sample. checked makes an overflowing product
			// throw rather than wrap.
			if (Math1[matrixIndex].K1.Length != checked(varNames.Length * yValues.Length))
			{
				DispContant("第5个参数与3、4个参数不对应");
				return;
			}
			double[,] xValues;
			// A samples×variables matrix is used as it is, and a variables×samples one is
			// transposed. When both counts are equal, the first branch wins.
			if (Math1[matrixIndex].m == yValues.Length)
			{
				xValues = Math1[matrixIndex].K1;
			}
			else if (Math1[matrixIndex].m == varNames.Length)
			{
				xValues = new double[yValues.Length, varNames.Length];
				for (int i = 0; i < yValues.Length; i++)
				{
					for (int k = 0; k < varNames.Length; k++)
					{
						xValues[i, k] = Math1[matrixIndex].K1[k, i];
					}
				}
			}
			else
			{
				DispContant("第5个参数与3、4个参数不对应");
				return;
			}

			Random random = new Random(Environment.TickCount);
			double[] parameters;
			// An empty a0 gives random starts in [0,100). A non-matrix a0 is parsed as one number
			// repeated for every parameter, and a matrix a0 must have one element per parameter.
			if (Operators.CompareString(a0, "", false) == 0)
			{
				parameters = new double[paramNames.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					parameters[i] = random.NextDouble() * 100;
				}
			}
			else
			{
				matrixIndex = GetMathIndex(a0);
				if (matrixIndex == -1)
				{
					double start;
					try
					{
						start = Conversions.ToDouble(a0);
					}
					catch (Exception)
					{
						DispContant("第6个参数有误");
						return;
					}
					parameters = new double[paramNames.Length];
					for (int i = 0; i < parameters.Length; i++)
					{
						parameters[i] = start;
					}
				}
				else
				{
					if (Math1[matrixIndex].K1.Length != paramNames.Length)
					{
						DispContant("第2、6个参数不对应");
						return;
					}
					parameters = new double[paramNames.Length];
					FillFromMatrix(matrixIndex, parameters);
				}
			}

			try
			{
				// The count is rounded, but the below-1 test uses the raw number. So 0.7 rounds to
				// 1 yet still falls back to 50.
				birdCount = checked((int) Math.Round(Conversions.ToDouble(NBird)));
				if (Conversions.ToDouble(NBird) < 1)
				{
					birdCount = 50;
				}
			}
			catch (Exception)
			{
				birdCount = 50;
			}
			try
			{
				// An unreadable loop count stops the fit with a message.
				loopCount = checked((int) Math.Round(Conversions.ToDouble(LoopSum)));
			}
			catch (Exception)
			{
				DispContant("第8个参数有误");
				return;
			}
			// An unreadable tolerance, c1, c2 or weight falls back to 1e-16, 2, 2 or 1 instead of
			// stopping the fit.
			try
			{
				errorLimit = Math.Abs(Conversions.ToDouble(ErrorAbs));
			}
			catch (Exception)
			{
				errorLimit = 1e-16;
			}
			try
			{
				cognitive = Conversions.ToDouble(c1);
			}
			catch (Exception)
			{
				cognitive = 2;
			}
			try
			{
				social = Conversions.ToDouble(c2);
			}
			catch (Exception)
			{
				social = 2;
			}
			// With no factor given, it is computed from φ = c1 + c2. For c1 = c2 = 2.05, φ = 4.1,
			// giving 2 - 4.1 - √0.41 ≈ -2.740 and a factor of 2/2.740 ≈ 0.730. When φ ≤ 4, the
			// factor is 1.
			if (Operators.CompareString(Accelerate_A, "", false) == 0)
			{
				accelerate = cognitive + social;
				if (accelerate <= 4)
				{
					accelerate = 1;
				}
				else
				{
					accelerate = 2 - accelerate - Math.Sqrt(accelerate * (accelerate - 4));
					accelerate = 2 / Math.Abs(accelerate);
				}
			}
			else
			{
				try
				{
					accelerate = Conversions.ToDouble(Accelerate_A);
				}
				catch (Exception)
				{
					accelerate = 1;
				}
			}

			int count = parameters.Length;
			double[] maxSpeed = new double[count];
			double[] minSpeed = new double[count];
			double[] upper = new double[count];
			double[] lower = new double[count];
			// An unreadable bound stops the fit with its message. Only the type 0 script reads the
			// speed limits, so type 1 leaves them at 0.
			if (Tyep_ == 0 && !ReadBounds(MaxSpeed, maxSpeed, ref boundValue, "第14个参数有误"))
			{
				return;
			}
			if (Tyep_ == 0 && !ReadBounds(MinSpeed, minSpeed, ref boundValue, "第15个参数有误"))
			{
				return;
			}
			if (!ReadBounds(MaxA, upper, ref boundValue, "参数上限有误"))
			{
				return;
			}
			if (!ReadBounds(MinA, lower, ref boundValue, "参数下限有误"))
			{
				return;
			}
			// Reversed pairs are swapped so each max is at least its min. A start outside [lower,
			// upper] is redrawn uniformly inside it.
			for (int k = 0; k < count; k++)
			{
				double swap;
				if (maxSpeed[k] < minSpeed[k])
				{
					swap = maxSpeed[k];
					maxSpeed[k] = minSpeed[k];
					minSpeed[k] = swap;
				}
				if (upper[k] < lower[k])
				{
					swap = upper[k];
					upper[k] = lower[k];
					lower[k] = swap;
				}
				if (parameters[k] > upper[k] | parameters[k] < lower[k])
				{
					parameters[k] = (upper[k] - lower[k]) * random.NextDouble() + lower[k];
				}
			}
			try
			{
				inertia = Conversions.ToDouble(weight);
			}
			catch (Exception)
			{
				inertia = 1;
			}

			// File layout: the y values; x rows with commas inside a row and semicolons between
			// rows; the start values; for type 0 the max and min speeds; then the upper and lower
			// bounds, the last row with no line ending.
			string buffer = "";
			int itemCount = 0;
			string dataPath = Run_Function.GetTempFilePath();
			AppendRow(dataPath, ref buffer, ref itemCount, yValues, "\r\n");
			int rows = yValues.Length;
			// This is the variable count, since xValues is samples×variables.
			int columns = xValues.Length / rows;
			for (int row = 0; row < rows; row++)
			{
				for (int column = 0; column < columns - 1; column++)
				{
					AppendItem(dataPath, ref buffer, ref itemCount, xValues[row, column].ToString() + ",");
				}
				// The last value of each row is added straight to the buffer, so it does not count
				// toward the 512-item flush.
				buffer = buffer + xValues[row, columns - 1].ToString() + (row < rows - 1 ? ";" : "\r\n");
			}
			AppendRow(dataPath, ref buffer, ref itemCount, parameters, "\r\n");
			if (Tyep_ == 0)
			{
				AppendRow(dataPath, ref buffer, ref itemCount, maxSpeed, "\r\n");
				AppendRow(dataPath, ref buffer, ref itemCount, minSpeed, "\r\n");
			}
			AppendRow(dataPath, ref buffer, ref itemCount, upper, "\r\n");
			AppendRow(dataPath, ref buffer, ref itemCount, lower, "");
			// Flushes whatever AppendItem has not yet written.
			File.AppendAllText(dataPath, buffer, Encoding.UTF8);

			string scriptPath = ApplicationDirectoryName;
			if (Tyep_ == 0)
			{
				scriptPath += "nlinFitPSO3.sym";
			}
			else
			{
				scriptPath += "nlinFit2.sym";
			}
			if (!My.MyProject.Computer.FileSystem.FileExists(scriptPath))
			{
				DispContant("文件丢失:" + scriptPath);
				return;
			}
			f = Run_Function.GetShortFunctionExpress(f);
			string script = My.MyProject.Computer.FileSystem.ReadAllText(scriptPath, Encoding.Default);
			if (Tyep_ == 0)
			{
				// "@FilePath" is replaced before "@F", so the shorter key cannot eat its prefix.
				// @F goes last, so the expression text is never scanned for other keys.
				script = script.Replace("@C1", cognitive.ToString()).Replace("@C2", social.ToString()).Replace("@A", accelerate.ToString());
				script = script.Replace("@W", inertia.ToString()).Replace("@LoopSum", loopCount.ToString()).Replace("@Error", errorLimit.ToString());
				script = script.Replace("@PN", birdCount.ToString()).Replace("@FilePath", dataPath).Replace("@F", f);
			}
			else
			{
				script = script.Replace("@LS", loopCount.ToString()).Replace("@EA", errorLimit.ToString());
				script = script.Replace("@BN", birdCount.ToString()).Replace("@PH", dataPath).Replace("@F", f);
			}
			string result = RunCode(script);
			// An empty result is taken to mean the script failed on the expression.
			if (Operators.CompareString(result, "", false) == 0)
			{
				DispContant("请检查表达式是否有误");
			}
			else
			{
				string[] items = result.Split(new char[] {','});
				double[,] fitted = new double[1, items.Length];
				for (int i = 0; i < items.Length; i++)
				{
					fitted[0, i] = Conversions.ToDouble(items[i]);
				}
				// The result replaces the target slot as a 1×n matrix.
				int target = MathIndex(Name_);
				Math1[target].m = 1;
				Math1[target].K1 = fitted;
				显示矩阵(fitted, 1, target);
			}
		}

		/// <summary>
		/// Returns false when a matrix argument has the wrong element count or a non-matrix
		/// argument is not a number; a number fills every entry.
		/// </summary>
		private bool ReadBounds(string argument, double[] target, ref double value, string errorMessage)
		{
			// On a number, value keeps the last number parsed for the caller.
			int index = GetMathIndex(argument);
			if (index == -1)
			{
				try
				{
					value = Conversions.ToDouble(argument);
				}
				catch (Exception)
				{
					DispContant(errorMessage);
					return false;
				}
				for (int i = 0; i < target.Length; i++)
				{
					target[i] = value;
				}
				return true;
			}
			// A matrix argument must have exactly one element per entry and is copied row by row.
			if (Math1[index].K1.Length != target.Length)
			{
				DispContant(errorMessage);
				return false;
			}
			FillFromMatrix(index, target);
			return true;
		}

		/// <summary>
		/// Copies in row-major order, with the column count taken from the total length divided by
		/// m. A 2×3 matrix fills positions 0 to 5 as K1[0,0], K1[0,1], K1[0,2], K1[1,0], and so on.
		/// The caller must size target to the element count.
		/// </summary>
		private void FillFromMatrix(int index, double[] target)
		{
			int rows = Math1[index].m;
			int columns = Math1[index].K1.Length / rows;
			int position = 0;
			for (int row = 0; row < rows; row++)
			{
				for (int column = 0; column < columns; column++)
				{
					target[position] = Math1[index].K1[row, column];
					position++;
				}
			}
		}

		/// <summary>
		/// Every value but the last goes through AppendItem with a trailing comma. The last value
		/// and the ending are added straight to the buffer.
		/// </summary>
		private static void AppendRow(string path, ref string buffer, ref int count, double[] values, string ending)
		{
			int last = values.Length - 1;
			for (int i = 0; i < last; i++)
			{
				AppendItem(path, ref buffer, ref count, values[i].ToString() + ",");
			}
			buffer = buffer + values[last].ToString() + ending;
		}

		/// <summary>
		/// count runs across rows, so a flush can fall mid-row. Writes happen in order, so the file
		/// text is the same either way.
		/// </summary>
		private static void AppendItem(string path, ref string buffer, ref int count, string item)
		{
			buffer += item;
			count++;
			if (count >= 512)
			{
				count = 0;
				File.AppendAllText(path, buffer, Encoding.UTF8);
				buffer = "";
			}
		}
	}
}
