/*
 * Solves small linear programs given as text, and computes one- and two-dimensional Haar wavelet
 * transforms, their inverses and a complex-valued convolution. LinProg rewrites variable names in
 * the objective and the comma-separated constraints into column tokens "#i". It parses each
 * constraint into a row of A and a right side in B kept nonnegative, and appends slack columns and
 * columns flagged in IsZeroVar. It then hands the tableau to LinProg_Call and formats the optimum
 * and variable values as a string, or returns "1". LinProgRun reduces a system by fixing variables
 * from rows with one free coefficient, dropping empty rows and columns, and solving a square
 * remainder with Math_Matrix_GolubSolve. The wavelet methods pad with a repeated last sample so
 * odd sizes pair up, and each inverse rebuilds one level from the matching forward output.
 */
#region `UsingDirectives`

using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

#endregion

namespace plugin
{
public partial class ClassMatrix
{

#region 線性規劃

	// ＭＡＴＬＩＮＰＲＯＧ_１.線性規劃
	// 步驟１：輸入一個標準型的MaxFunctionExpression及Condition
	// 步驟２：VarNumber為變數個數, CondNumber為條件個數
	// 步驟３：若為一標準型, 則返回之LinProg得到目標函數的最佳解
	public string LinProg(ref string MaxFunctionExpression, ref string Condition, ref string VarName)
	{
        // VarName and Condition get the same cleanup: runs of commas collapse to one, and a single
        // leading or trailing comma is cut (Strings.Mid is 1-based), so Split(',') yields no empty
        // entries from stray separators. Because the parameters are ref, the caller sees the
        // rewritten strings.
        VarName = My.MyProject.Forms.FormNumber.RegReplace(VarName, ",{2,}", ","); // Twice ,
        if (VarName.EndsWith(","))
            VarName = Strings.Mid(VarName, 1, VarName.Length - 1);
        if (VarName.StartsWith(","))
            VarName = Strings.Mid(VarName, 2, VarName.Length - 1);
        
        Condition = My.MyProject.Forms.FormNumber.RegReplace(Condition, ",{2,}", ","); // Twice ,
        if (Condition.EndsWith(","))
            Condition = Strings.Mid(Condition, 1, Condition.Length - 1);
        if (Condition.StartsWith(","))
            Condition = Strings.Mid(Condition, 2, Condition.Length - 1);

        // VarNumber is the last index, not the count: "x,y" gives VarNames ["x","y"] and VarNumber
        // 1.
        string[] VarNames = VarName.Split(',');
        int VarNumber = VarNames.Length - 1;
        for (int i = 0; i <= VarNumber; i++)
        {
            // Each whole-word occurrence of variable i becomes "#i", so "2x+y" with names "x,y"
            // becomes "2#0+#1". The word boundaries keep a name such as x from matching inside xy.
            // A multiplication sign before a token is then removed, so "3*x" and "3×x" both end as
            // "3#0".
            string tmp = "\\b" + VarNames[i] + "\\b";   // 防止接下來替換後產生錯誤.
            string tmp1 = "#" + i.ToString();
            Condition           = My.MyProject.Forms.FormNumber.RegReplace(Condition          , tmp , tmp1);
            MaxFunctionExpression = My.MyProject.Forms.FormNumber.RegReplace(MaxFunctionExpression, tmp , tmp1);

            Condition = My.MyProject.Forms.FormNumber.RegReplace(Condition, @"\*#|×#", "#");
            MaxFunctionExpression = My.MyProject.Forms.FormNumber.RegReplace(MaxFunctionExpression, @"\*#|×#", "#");
        }
        // Every minus becomes "+-", so a later split on '+' yields signed terms: "2#0-#1" becomes
        // "2#0+-#1", giving the terms "2#0" and "-#1".
        Condition = My.MyProject.Forms.FormNumber.RegReplace(Condition, "-", "+-");
        MaxFunctionExpression = My.MyProject.Forms.FormNumber.RegReplace(MaxFunctionExpression, "-", "+-");

        // CondNumber is likewise the last row index. A has one row per constraint and starts with
        // one column per variable. Columns are added per constraint below, and i1 tracks the last
        // column index throughout.
        string[] Condition_ = Condition.Split(',');
        int CondNumber = Condition_.Length - 1;
        int i1 = VarNumber;
        double[] f = new double[(VarNumber + 1)];
        double[,] A = new double[(CondNumber + 1), (VarNumber + 1)];
        double[] B = new double[(CondNumber + 1)];

        // IsZeroVar grows in step with A's columns and marks the added columns whose value must
        // end at zero. i3 counts the rows processed and equals CondCounter_ at the end of each
        // iteration.
        bool[] IsZeroVar = new bool[(i1 + 1)];
        bool IsSlackVar = true;
        int i3 = -1;
        int i5;
        string[] NewCondition;
        int CondConditionCounter;
        for (int CondCounter_ = 0; CondCounter_ <= CondNumber; CondCounter_++)
        {
            IsSlackVar = true;

            // Each constraint is split so that it reads LessSide ≤ GreaterSide (or = for
            // equalities). ">=" and "<=" are tested before the plain "=" because they contain "=".
            // An operator at position 0 is not matched. The +2 and +3 offsets skip a one- or
            // two-character operator in 1-based Mid.
            string LessSide = Condition_[CondCounter_];
            string GreaterSide;

            int f1 = LessSide.IndexOf("≥");
            if (f1 >= 1)
            {
                // For "#0≥3", f1 is 2, GreaterSide is "#0" and LessSide is "3", so x ≥ 3 is held
                // as 3 ≤ x.
                GreaterSide = Strings.Mid(LessSide, 1, f1);
                LessSide = Strings.Mid(LessSide, f1 + 2, LessSide.Length - f1 - 1);
            }
            else
            {
                f1 = LessSide.IndexOf(">=");
                if (f1 >= 1)
                {
                    GreaterSide = Strings.Mid(LessSide, 1, f1);
                    LessSide = Strings.Mid(LessSide, f1 + 3, LessSide.Length - f1 - 2);
                }
                else
                {
                    f1 = LessSide.IndexOf("≤");
                    if (f1 >= 1)
                    {
                        // For ≤ and <= the sides are taken the other way round: the left side
                        // becomes LessSide.
                        GreaterSide = Strings.Mid(LessSide, f1 + 2, LessSide.Length - f1 - 1);
                        LessSide = Strings.Mid(LessSide, 1, f1);
                    }
                    else
                    {
                        f1 = LessSide.IndexOf("<=");
                        if (f1 >= 1)
                        {
                            // For "2#0+#1<=4", f1 is 6, GreaterSide is "4" and LessSide is
                            // "2#0+#1".
                            GreaterSide = Strings.Mid(LessSide, f1 + 3, LessSide.Length - f1 - 2);
                            LessSide = Strings.Mid(LessSide, 1, f1);
                        }
                        else
                        {
                            // An equality keeps its right side as LessSide and its left side as
                            // GreaterSide. A constraint with no operator is read as expression =
                            // 0. Neither of these gets a slack column.
                            f1 = LessSide.IndexOf("=");
                            if (f1 > 0)
                            {
                                GreaterSide = Strings.Mid(LessSide, 1, f1);
                                LessSide = Strings.Mid(LessSide, f1 + 2, LessSide.Length - f1 - 1);
                                IsSlackVar = false;
                            }
                            else
                            {
                                GreaterSide = "0";
                                IsSlackVar = false;
                            }
                        }
                    }
                }
            }

            // A leading "+" (a leading minus turned into "+-") would give an empty first term, so
            // it is removed before splitting.
            if (LessSide.StartsWith("+"))
                LessSide = Strings.Mid(LessSide, 2, LessSide.Length - 1);

            NewCondition = LessSide.Split('+');
            CondConditionCounter = NewCondition.Length;
            // LessSide terms are added to row CondCounter_ with their own sign, and constants move
            // to B with the sign flipped, so the row reads coefficients times variables ≤ B.
            // Condition is reused here for the current term, which overwrites the caller's string.
            while (CondConditionCounter > 0)
            {
                CondConditionCounter -= 1;
                Condition = NewCondition[CondConditionCounter];

                int i6 = Condition.IndexOf("#");
                if (i6 == -1)
                {
                    B[CondCounter_] = B[CondCounter_] - Conversions.ToDouble(Condition);
                }
                else
                {
                    // For the term "-3#2", i6 is 2, Coef is "-3" and the index parsed after '#' is
                    // 2. A bare "#2" or "-#2" gives Coef "" or "-" and counts as 1 or -1. A
                    // repeated variable accumulates.
                    string Coef = Strings.Mid(Condition, 1, i6); // 係數
                    i6 = Conversions.ToInteger(Strings.Mid(Condition, i6 + 2, Condition.Length - i6 - 1));

                    if (Operators.CompareString(Coef, "", false) == 0)
                    {
                        A[CondCounter_, i6] = A[CondCounter_, i6] + 1.0;
                    }
                    else if (Operators.CompareString(Coef, "-", false) == 0)
                    {
                        A[CondCounter_, i6] = A[CondCounter_, i6] - 1.0;
                    }
                    else
                    {
                        A[CondCounter_, i6] = A[CondCounter_, i6] + Conversions.ToDouble(Coef);
                    }
                }
            }

            if (GreaterSide.StartsWith("+"))
                GreaterSide = Strings.Mid(GreaterSide, 2, GreaterSide.Length - 1);

            NewCondition = GreaterSide.Split('+');
            CondConditionCounter = NewCondition.Length;
            // GreaterSide terms enter with opposite signs: variables are subtracted from A and
            // constants are added to B. "2#0+#1<=4" becomes A = [2, 1], B = 4, and "#0≥3" becomes
            // A = [-1], B = -3.
            while (CondConditionCounter > 0)
            {
                CondConditionCounter -= 1;
                Condition = NewCondition[CondConditionCounter];

                i5 = Condition.IndexOf("#");
                if (i5 == -1)
                {
                    B[CondCounter_] = B[CondCounter_] + Conversions.ToDouble(Condition);
                }
                else
                {
                    string Coef = Strings.Mid(Condition, 1, i5); // 係數
                    i5 = Conversions.ToInteger(Strings.Mid(Condition, i5 + 2, Condition.Length - i5 - 1));

                    if (Operators.CompareString(Coef, "", false) == 0)
                    {
                        A[CondCounter_, i5] = A[CondCounter_, i5] - 1.0;
                    }
                    else if (Operators.CompareString(Coef, "-", false) == 0)
                    {
                        A[CondCounter_, i5] = A[CondCounter_, i5] + 1.0;
                    }
                    else
                    {
                        A[CondCounter_, i5] = A[CondCounter_, i5] - Conversions.ToDouble(Coef);
                    }
                }
            }

            // An inequality gets a slack column with coefficient 1. If B is negative, the row is
            // negated to keep B ≥ 0, the slack gets -1, and one more flagged column is added with
            // coefficient 1. So "#0≥3", held as -x ≤ -3, ends as x - s + a = 3 with B = 3.
            if (IsSlackVar)
            {
                i1 = i1 + 1;
                i3 = i3 + 1;            // i3 = i3 + 1

                // Utils.CopyArray keeps the existing entries while A widens by one column; only
                // the last dimension changes, so every row keeps its coefficients and the new
                // column starts at 0.
                A = (double[,])Utils.CopyArray(A, new double[(CondNumber + 1), (i1 + 1)]);
                IsZeroVar = (bool[])Utils.CopyArray(IsZeroVar, new bool[(i1 + 1)]);

                if (B[CondCounter_] < 0.0)
                {
                    B[CondCounter_] = -B[CondCounter_];
                    // Negating columns 0..i1 includes the new slack column, which is still 0 until
                    // its -1 is set.
                    for (int i1_ = 0; i1_ <= i1; i1_++)
                    {
                        A[i3, i1_] = -A[i3, i1_];
                    }
                    A[i3, i1] = -1.0;
                    i1 = i1 + 1;
                    A = (double[,])Utils.CopyArray(A, new double[(CondNumber + 1), (i1 + 1)]);
                    IsZeroVar = (bool[])Utils.CopyArray(IsZeroVar, new bool[(i1 + 1)]);
                    IsZeroVar[i1] = true; // 假變數
                    A[i3, i1] = 1.0;
                }
                else
                {
                    A[i3, i1] = 1.0;
                }
            }
            else
            {
                // An equality or operator-less constraint gets one flagged column with coefficient
                // 1, after its row is negated if B is negative.
                if (B[CondCounter_] < 0.0)
                {
                    B[CondCounter_] = -B[CondCounter_];
                    for (int i1_ = 0; i1_ <= i1; i1_++)
                    {
                        A[CondCounter_, i1_] = -A[CondCounter_, i1_];
                    }
                }
                i1 = i1 + 1;
                A = (double[,])Utils.CopyArray(A, new double[(CondNumber + 1), (i1 + 1)]);
                IsZeroVar = (bool[])Utils.CopyArray(IsZeroVar, new bool[(i1 + 1)]);
                IsZeroVar[i1] = true; // 假變數
                i3 = i3 + 1;            // 等式也佔一行, i3 與 CondCounter_ 相同
                A[i3, i1] = 1.0;
            }
        } // For CondCounter = 0 To CondNumber
        // f widens to the final column count, so the slack and flagged columns carry objective
        // coefficient 0.
        f = (double[])Utils.CopyArray(f, new double[(i1 + 1)]);
 
        if (MaxFunctionExpression.StartsWith("+"))
            MaxFunctionExpression = Strings.Mid(MaxFunctionExpression, 2, MaxFunctionExpression.Length - 1);

        // The objective is parsed like a LessSide: variable coefficients accumulate in f, and
        // constants accumulate in ConstTerm.
        NewCondition = MaxFunctionExpression.Split('+');
        CondConditionCounter = NewCondition.Length;
        double ConstTerm = 0;
        while (CondConditionCounter > 0)
        {
            CondConditionCounter -= 1;
            Condition = NewCondition[CondConditionCounter];

            i5 = Condition.IndexOf("#");
            if (i5 == -1)
            {
                // A constant term in the objective goes into ConstTerm instead of f. It is added to
                // the optimum after solving.
                ConstTerm += Conversions.ToDouble(Condition);
            }
            else
            {
                string Coef = Strings.Mid(Condition, 1, i5); // 係數
                i5 = Conversions.ToInteger(Strings.Mid(Condition, i5 + 2, Condition.Length - i5 - 1));

                if (Operators.CompareString(Coef, "", false) == 0)
                {
                    f[i5] = f[i5] + 1.0;
                }
                else if (Operators.CompareString(Coef, "-", false) == 0)
                {
                    f[i5] = f[i5] - 1.0;
                }
                else
                {
                    f[i5] = f[i5] + Conversions.ToDouble(Coef);
                }
            }
        }

        // x, C2, C1, B1_ and B0_ are sized from the final last-column index i1 and from
        // CondNumber. They go by reference to LinProg_Call with A, f and IsZeroVar. g starts at
        // negative infinity, and the outcome is read back from g and x.
        double[] x = new double[(i1 + 1)];
        bool[] IsUnknownVar = new bool[(i1 + 1)];
        for (int UnknownVarCounter_ = 0; UnknownVarCounter_ <= i1; UnknownVarCounter_++)
        {
            IsUnknownVar[UnknownVarCounter_] = false;
        }

        double[,] C2 = new double[(CondNumber + 1), (CondNumber + 1)];
        double[] C1 = new double[(i1 + 1)];
        double[,] B1_ = new double[(CondNumber + 1), 1];
        double[,] B0_ = new double[(CondNumber + 1), 1];

        // 創建 B0_ = [B(1) B(2) ... B(p)];
        double g = double.NegativeInfinity;
        for (int UnknownVarCounter_ = 0; UnknownVarCounter_ <= CondNumber; UnknownVarCounter_++)
        {
            B0_[UnknownVarCounter_, 0] = B[UnknownVarCounter_];
        }

        int StartColumn = 0;
        int ChosenCount = 0;
        LinProg_Call(ref IsUnknownVar, ref C2, ref StartColumn, ref B0_, ref B1_, ref A, ref i1, ref CondNumber, ref ChosenCount, ref f, ref g, ref x, ref C1, ref IsZeroVar);
        
        // If g is still negative infinity after the call, the string "1" is returned; otherwise
        // the objective's constant term is added to g.
        if (double.IsNegativeInfinity(g)) // max=-inf, 代表無解
            return "1";
        else
            g = g + ConstTerm;

        // From here i1 is the count of user variables, so the check below covers only the added
        // columns.
        i1 = VarNames.Length;
        int i7 = checked(x.Length - 1);
        // A nonzero value in a flagged column (the point breaks a constraint) also yields "1".
        for (int i__ = i1; i__ <= i7; i__ = checked(i__ + 1))
        {
            if (IsZeroVar[i__] & x[i__] != 0.0)
                return "1";
        }
        // The result lists the constant term, each nonzero objective term and g, then one line per
        // variable. For f = [3, -1], names "x,y", no constant and g = 12, the first line is
        // "Max(f)=0+3*x-y=12". Coefficients of exactly 1 or -1 print without a number, and zero
        // coefficients are skipped.
        string MaxFunctionExpression2 = "Max(f)=" + ConstTerm.ToString();
        string o1 = "";
        int ii_2 = checked(i1 - 1);
        for (int UnknownVarCounter_j = 0; UnknownVarCounter_j <= ii_2; UnknownVarCounter_j = checked(UnknownVarCounter_j + 1))
        {
            o1 += "\r\n" + VarNames[UnknownVarCounter_j] + "=" + x[UnknownVarCounter_j].ToString();
            if (f[UnknownVarCounter_j] == 1.0)
            {
                MaxFunctionExpression2 = MaxFunctionExpression2 + "+" + VarNames[UnknownVarCounter_j];
            }
            else if (f[UnknownVarCounter_j] == -1.0)
            {
                MaxFunctionExpression2 = MaxFunctionExpression2 + "-" + VarNames[UnknownVarCounter_j];
            }
            else if (f[UnknownVarCounter_j] > 0.0)
            {
                MaxFunctionExpression2 = MaxFunctionExpression2 + "+" + f[UnknownVarCounter_j].ToString() + "*" + VarNames[UnknownVarCounter_j];
            }
            else if (f[UnknownVarCounter_j] < 0.0)
            {
                MaxFunctionExpression2 = MaxFunctionExpression2 + "-" + Math.Abs(f[UnknownVarCounter_j]).ToString() + "*" + VarNames[UnknownVarCounter_j];
            }
        } // For UnknownVarCounter_j = 0 To ii_2

        MaxFunctionExpression2 = MaxFunctionExpression2 + "=" + g.ToString();
        MaxFunctionExpression2 += o1;
        return MaxFunctionExpression2;
	}

	/// <summary>
	/// Works on the rows of A with right sides B. It returns 0 on success or -1 when a check fails,
	/// and writes fixed values into x by original column index. Index1 maps each current column
	/// position to its original column. A column is removed by moving the last active column into
	/// its place and shrinking VarNumber; a row is removed by moving in the last row and shrinking
	/// i4. A, B and x change in place.
	/// </summary>
	public short LinProgRun(ref double[,] A, ref double[] B, ref double[] f, ref bool[] IsZeroVar, ref double[] x)
	{
        int i = 0;
        int[] Index;
        double[,] A1, B1, C;
        double eps, r;
        int[] Index1, Index2;
        int i1, i2, i3, i5;
        int SignState, NonZeroCount;
        bool Restart, NonZero;

        int i4 = B.Length - 1;
        int VarNumber = x.Length - 1;
        Index1 = new int[(VarNumber + 1)];
        // eps is the zero tolerance for right sides and solved values.
        eps = 1.0E-16;
        for (i2 = 0; i2 <= VarNumber; i2++)
        {
            Index1[i2] = i2;
        }

        Restart = true;
        while (Restart)
        {
            Restart = false;
            i1 = 0;
            while (i1 <= i4)
            {
                // SignState summarises a row's non-flagged entries: 0 means none is nonzero, 1
                // exactly one positive, -4 exactly one negative. 2, -3 and -8 mean two positives,
                // mixed signs and two negatives; the scan stops at the second nonzero. i holds the
                // column of the last nonzero seen.
                SignState = 0;
                for (i2 = 0; i2 <= VarNumber; i2++)
                {
                    if (!IsZeroVar[Index1[i2]])
                    {
                        if (A[i1, i2] < 0.0)
                        {
                            i = i2;
                            if (SignState == 0)
                            {
                                SignState = -4;
                                continue;
                            }
                            if (SignState == 1)
                            {
                                SignState = -3;
                                break;
                            }
                            SignState = -8;
                            break;
                        }
                        if (A[i1, i2] > 0.0)
                        {
                            i = i2;
                            if (SignState == 0)
                            {
                                SignState = 1;
                            }
                            else
                            {
                                if (SignState == 1)
                                {
                                    SignState = 2;
                                    break;
                                }
                                SignState = -3;
                                break;
                            }
                        }
                    }
                }

                // A row with a single non-flagged nonzero fixes that variable at r = B /
                // coefficient, so row 2x = 6 gives x = 3; a negative r returns -1. r times the
                // column is subtracted from every B, and rows that go negative are negated to keep
                // B ≥ 0. The column is removed and the scan restarts at row 0, since other rows
                // may now qualify.
                if (SignState == 1 | SignState == -4)
                {
                    r = B[i1] / A[i1, i];
                    if (r < 0.0)
                        return -1;
                    x[Index1[i]] = r;
                    for (i1 = 0; i1 <= i4; i1++)
                    {
                        B[i1] = B[i1] - r * A[i1, i];
                        if (B[i1] < 0.0)
                        {
                            B[i1] = -B[i1];
                            for (i2 = 0; i2 <= VarNumber; i2++)
                            {
                                A[i1, i2] = -A[i1, i2];
                            }
                        }
                    }

                    // SignState is reused as a swap temporary: the fixed column's original index
                    // moves past the active range, and the last active column is copied into
                    // position i.
                    SignState = Index1[i];
                    Index1[i] = Index1[VarNumber];
                    Index1[VarNumber] = SignState;

                    for (i2 = 0; i2 <= i4; i2++)
                    {
                        A[i2, i] = A[i2, VarNumber];
                    }
                    VarNumber = VarNumber - 1;
                    Restart = true; // 一直重複while直到不滿足 IF 指令
                    break;
                }

                // A row with no non-flagged entries must have B within eps of zero, otherwise -1
                // is returned. The row is replaced by the last row and i1 is not advanced, so the
                // moved row is scanned next.
                if (SignState == 0)
                {
                    if (Math.Abs(B[i1]) > eps)
                        return -1;

                    if (i4 == 0)
                        return -1;

                    for (i2 = 0; i2 <= VarNumber; i2++)
                    {
                        A[i1, i2] = A[i4, i2];
                    }
                    B[i1] = B[i4];
                    i4 = i4 - 1;
                }
                else
                {
                    i1 = i1 + 1;
                }
            }
        }

        // Columns that are zero in every remaining row are removed the same way, with i2 held so
        // that the moved-in column is checked too. Such a column with a positive objective
        // coefficient returns -1, since no remaining row limits it.
        i2 = 0;
        while (i2 <= VarNumber)
        {
            NonZero = false;
            for (i1 = 0; i1 <= i4; i1++)
            {
                if (A[i1, i2] != 0.0)
                {
                    NonZero = true;
                    break;
                }
            }
            if (NonZero)
            {
                i2 = i2 + 1;
                continue;
            }
            if (f[Index1[i2]] > 0.0)
            {
                return -1;
            }
            for (i1 = 0; i1 <= i4; i1++)
            {
                A[i1, i2] = A[i1, VarNumber];
            }
            Index1[i2] = Index1[VarNumber];
            VarNumber = VarNumber - 1;
        }

        // When the rows and remaining columns are equal in number, Math_Matrix_GolubSolve solves
        // the square system into C. A failed solve, a negative value, or a flagged column with a
        // value beyond eps returns -1. Accepted values are written to x at their original indices.
        A1 = new double[(i4 + 1), (i4 + 1)];
        C = new double[(i4 + 1), (i4 + 1)];
        B1 = new double[(i4 + 1), 1];
        for (i1 = 0; i1 <= i4; i1++)
        {
            B1[i1, 0] = B[i1];
        }

        if (i4 == VarNumber)
        {
            for (i1 = 0; i1 <= i4; i1++)
            {
                for (i2 = 0; i2 <= i4; i2++)
                {
                    A1[i1, i2] = A[i1, i2];
                }
            }
            if (!Math_Matrix_GolubSolve(A1, i4 + 1, B1, eps, ref C))
            {
                return -1;
            }

            for (i1 = 0; i1 <= i4; i1++)
            {
                r = C[i1, 0];
                if (IsZeroVar[Index1[i1]] & Math.Abs(r) > eps)
                {
                    return -1;
                }
                if (r < 0.0)
                {
                    return -1;
                }
                x[Index1[i1]] = r;
            }
            return 0;
        }
        // Otherwise i5 + 1 is the number of columns beyond the row count: 3 rows (i4 = 2) and 5
        // columns (VarNumber = 4) give i5 = 1, so Index2 gets two entries.
        i5 = VarNumber - i4 - 1;
        Index = new int[(i4 + 1)];
        Index2 = new int[(i5 + 1)];
        i2 = 0;
        i = 0;
        // The columns are split into Index, which gets i4 + 1 entries, and Index2, which gets
        // i5 + 1 entries. Flagged columns and columns with fewer than two nonzeros are preferred
        // for Index.
        for (i1 = 0; i1 <= VarNumber; i1++)
        {
            // Once one list is full, every later column goes to the other, so both fill exactly.
            // i2 and i count the entries already placed in Index and Index2.
            if (i2 > i4)
            {
                Index2[i] = i1;
                i = i + 1;
            }
            else if (i > i5)
            {
                Index[i2] = i1;
                i2 = i2 + 1;
            }
            else if (IsZeroVar[Index1[i1]])
            {
                Index[i2] = i1;
                i2 = i2 + 1;
            }
            else
            {
                NonZeroCount = 0;
                for (i3 = 0; i3 <= i4; i3++)
                {
                    if (A[i3, i1] != 0.0)
                    {
                        NonZeroCount = NonZeroCount + 1;
                        if (NonZeroCount >= 2)
                        {
                            break;
                        }
                    }
                }
                if (NonZeroCount >= 2)
                {
                    Index2[i] = i1;
                    i = i + 1;
                }
                else
                {
                    Index[i2] = i1;
                    i2 = i2 + 1;
                }
            }
        }

        return 0;
    }

#endregion

#region 小波轉換

	/// <summary>
	/// Applies GroupN levels of a one-dimensional transform to x. It returns false if GroupN
	/// exceeds the rounded log2 of the length: 8 samples allow 3 levels, 5 samples allow 2. Only
	/// Type_ -1 (Haar) fills coefficients. CA and CD are replaced at each level, so they return the
	/// last level as 1 × n arrays. GroupN is counted down in the caller's variable, and GroupN ≤ 0
	/// leaves CA and CD untouched.
	/// </summary>
	public bool WaveletTransformOneDimensional(
		ref double[] x,
		ref int GroupN,
		ref short Type_,
		ref double[,] CA,
		ref double[,] CD)
	{
		double y1, y2;
        int W, i;

        int Number = x.Length;
        W = checked((int)Math.Round(Math.Log(Number) / Math.Log(2.0)));
        if (GroupN > W)
            return false;

        // YY_Matrix has one slot past the samples, holding a copy of the last sample, so an odd
        // count still pairs its final sample: [1,3,5,7,9] is read as [1,3,5,7,9,9].
        double[] YY_Matrix = new double[(Number + 1)];
        for (W = 0; W <= Number - 1; W++)
            YY_Matrix[W] = x[W];

        YY_Matrix[Number] = YY_Matrix[Number - 1];
        int Half;
        int LastIndex;

        while (GroupN >= 1)
        {
            // Half is the length halved and rounded up: 5 samples give Half = 3.
            Half = Number / 2;
            if (Half + Half < Number)
                Half = Half + 1;

            LastIndex = Half - 1;
            CA = new double[1, LastIndex + 1];
            CD = new double[1, LastIndex + 1];

            if (Type_ == -1) // Haar
            {
                i = 0;
                for (W = 0; W <= LastIndex; W++)
                {
                    y1 = YY_Matrix[i];
                    y2 = YY_Matrix[i + 1];
                    // 1.4142135623730951 is √2. The pair y1 = 1, y2 = 3 gives CA = 4/√2 and CD =
                    // -2/√2.
                    CA[0, W] = (y1 + y2) / 1.4142135623730951;
                    CD[0, W] = (y1 - y2) / 1.4142135623730951;
                    i = i + 2;
                }
            }

            // For another level the approximation becomes the input, again padded with its last
            // value; the earlier CD is discarded.
            Number = Half;
            GroupN = GroupN - 1;
            if (GroupN >= 1)
            {
                for (W = 0; W <= LastIndex; W++)
                    YY_Matrix[W] = CA[0, W];

                YY_Matrix[Number] = YY_Matrix[LastIndex];
            }
        } // While GroupN >= 1

        return true;
    }

	/// <summary>
	/// Applies GroupN levels of a two-dimensional Haar transform (Type_ 1) on 2 × 2 blocks and
	/// returns the last level's LL, LH, HL and HH. Other Type_ values leave them as zero arrays of
	/// the right size. GroupN is not checked against the size and is counted down in the caller's
	/// variable.
	/// </summary>
	public bool WaveletTransformTwoDimensional(ref double[,] x, ref int GroupN, ref short Type_, ref double[,] LL, ref double[,] LH, ref double[,] HL, ref double[,] HH)
	{
		double y1, y2, y3, y4;
        int i, j, k, W, k1, j1;

        int w1 = x.GetLength(0); // 向量矩陣的列
        // w2 is the column count because Length is rows times columns.
        int w2 = x.Length / w1; // 向量矩陣的行
        int Number1, Number2;

        double[,] YY_Matrix = new double[(w1 + 1), (w2 + 1)];
        for (i = 0; i <= w1 - 1; i++) // 列
        {
            for (W = 0; W <= w2 - 1; W++) // 行
            {
                YY_Matrix[i, W] = x[i, W];
            }
        }

        // An extra column and an extra row copy the last column and row so that odd dimensions
        // pair up. The corner ends as a copy of the padded last row's final entry.
        for (i = 0; i <= w1; i++) // 列
        {
            YY_Matrix[i, w2] = YY_Matrix[i, w2 - 1];
        }

        for (W = 0; W <= w2; W++) // 行
        {
            YY_Matrix[w1, W] = YY_Matrix[w1 - 1, W];
        }

        int i10, i6;
        while (GroupN >= 1)
        {
            // Each level halves both sizes, rounding up: 5 × 4 gives 3 × 2.
            Number1 = w1 / 2;
            Number2 = w2 / 2;

            if (Number1 + Number1 < w1)
                Number1 = Number1 + 1;
            if (Number2 + Number2 < w2)
                Number2 = Number2 + 1;

            i10 = Number1 - 1;
            i6 = Number2 - 1;
            LL = new double[(i10 + 1), (i6 + 1)];
            LH = new double[(i10 + 1), (i6 + 1)];
            HH = new double[(i10 + 1), (i6 + 1)];
            HL = new double[(i10 + 1), (i6 + 1)];

            // ================
            // 2-D Haar 小波轉換
            // ================
            k = 0;
            if (Type_ == 1)
            {
                for (i = 0; i <= i10; i++) // 列
                {
                    k1 = k + 1;
                    j = 0;

                    for (W = 0; W <= i6; W++) // 行
                    {
                        j1 = j + 1;

                        y1 = YY_Matrix[k, j];
                        y2 = YY_Matrix[k, j1];
                        y3 = YY_Matrix[k1, j];
                        y4 = YY_Matrix[k1, j1];

                        // For the block [[1,2],[3,4]] (y1 = 1, y2 = 2 on row k; y3 = 3, y4 = 4 on
                        // row k1), LL = 5, LH = -2, HL = -1 and HH = 0. LH compares the two rows
                        // and HL the two columns.
                        LL[i, W] = (y1 + y2 + y3 + y4) / 2.0;
                        LH[i, W] = (y1 + y2 - y3 - y4) / 2.0;
                        HL[i, W] = (y1 - y2 + y3 - y4) / 2.0;
                        HH[i, W] = (y1 - y2 - y3 + y4) / 2.0;

                        j = j + 2;
                    }
                    k = k + 2;
                } // For i = 0 To i10 __ 列
            } // If Type_ = 1 Then

            GroupN = GroupN - 1;
            if (GroupN >= 1)
            {
                // The next level reads LL, padded the same way: row w1 and column w2 now sit just
                // past LL's size and take copies of its last row and column.
                w1 = Number1;
                w2 = Number2;

                for (i = 0; i <= i10; i++)
                {
                    for (W = 0; W <= i6; W++)
                    {
                        YY_Matrix[i, W] = LL[i, W];
                    }
                }

                for (i = 0; i <= w1; i++) // 列
                {
                    YY_Matrix[i, w2] = YY_Matrix[i, i6];
                }

                for (W = 0; W <= w2; W++) // 行
                {
                    YY_Matrix[w1, W] = YY_Matrix[i10, W];
                }
            }
        } // End While

        return true;
	}

	/// <summary>
	/// Treats x and y as complex sequences, one per row, with the real part in column 0 and the
	/// imaginary part in column 1. It returns their linear convolution with n1 + n2 + 1 rows. The
	/// row counts come from Length / 2, which holds only for two-column inputs.
	/// </summary>
	public double[,] Convolution(ref double[,] x, ref double[,] y)
	{
		double a, ai, b, bi;
        int i, i1, j, w1;

        int n1 = x.Length / 2 - 1;
        int n2 = y.Length / 2 - 1;
        w1 = n1 + n2;

        double sum, sumi;

        // Both inputs are copied into zero-padded arrays of the output length, so that x_[i - j]
        // and y_[j] stay in range for every term.
        double[,] x_ = new double[(w1 + 1), 2];
        double[,] y_ = new double[(w1 + 1), 2];
        double[,] z_ = new double[(w1 + 1), 2];
        for (i = 0; i <= n1; i++)
        {
            x_[i, 0] = x[i, 0];
            x_[i, 1] = x[i, 1];
        }

        for (i = 0; i <= n2; i++)
        {
            y_[i, 0] = y[i, 0];
            y_[i, 1] = y[i, 1];
        }

        for (i = 0; i <= w1; i++)
        {
            sum = 0.0;
            sumi = 0.0;
            i1 = i;

            // z[i] sums the complex products x[i - j] · y[j] for j = 0..i. For the real inputs
            // [1,2] and [3,4] the result is [3,10,8].
            for (j = 0; j <= i; j++)
            {
                a = x_[i1, 0];
                ai = x_[i1, 1];
                b = y_[j, 0];
                bi = y_[j, 1];
                sum += a * b - ai * bi;
                sumi += a * bi + ai * b;
                i1 = i1 - 1;
            }

            z_[i, 0] = sum;
            z_[i, 1] = sumi;
        }

        return z_;
	}

#endregion

#region 小波逆轉換

	/// <summary>
	/// Inverts one Haar level (Type_ -1): each CA, CD pair gives two samples, so n coefficients
	/// give a 1 × 2n row; other Type_ values return zeros. CA = 4/√2 and CD = -2/√2 give back 1 and
	/// 3. After an odd-length forward step, the last output sample is the padded copy.
	/// </summary>
	public double[,] WaveletTransformOneDimensional_Inv(
		ref double[] CA, 
		ref double[] CD, 
		ref short Type_)
	{
		int i;
        int Number = CA.Length;
        int W = Number + Number - 1;
        double[,] x = new double[1, (W + 1)];

        // Haar
        if (Type_ == -1)
        {
            // Samples are written from the end, with W counting down from 2n - 1: sample 2i + 1 is
            // (CA - CD)/√2 and sample 2i is (CA + CD)/√2.
            for (i = Number - 1; i >= 0; i--)
            {
                x[0, W] = (CA[i] - CD[i]) / 1.4142135623730951;
                W = W - 1;
                x[0, W] = (CA[i] + CD[i]) / 1.4142135623730951;
                W = W - 1;
            } // For i = N - 1 To 0 Step - 1
        }

        return x;
	}

	/// <summary>
	/// Inverts one level of the 2-D Haar transform (Type_ 1) into an array twice as tall and wide
	/// as LL; other Type_ values return zeros. The size comes from LL alone, so LH, HL and HH must
	/// be at least as large.
	/// </summary>
	public double[,] WaveletTransformTwoDimensional_Inv(
		ref double[,] LL, 
		ref double[,] LH, 
		ref double[,] HL, 
		ref double[,] HH, 
		ref short Type_)
	{
		double y1, y2, y3, y4;
        int i, j, k, W, k1, j1;
        int d1 = LL.GetLength(0); // 列
        int d2 = LL.Length / d1; // 行
        i = d1 + d1 - 1;
        W = d2 + d2 - 1;

        d1 = d1 - 1;
        d2 = d2 - 1;

        double[,] x = new double[(i + 1), (W + 1)];

        // ================
        // 2-D Haar 小波逆轉換
        // ================
        k = 0;
        if (Type_ == 1)
        {
            for (i = 0; i <= d1; i++) // 列
            {
                j = 0;
                k1 = k + 1;

                for (W = 0; W <= d2; W++) // 行
                {
                    j1 = j + 1;

                    y1 = LL[i, W];
                    y2 = LH[i, W];
                    y3 = HL[i, W];
                    y4 = HH[i, W];

                    // The top-left sample is half the sum of the four coefficients. The other
                    // three come from differences with samples already rebuilt, so HL enters only
                    // this first line. LL = 5, LH = -2, HL = -1 and HH = 0 give back the block 1,
                    // 2, 3, 4.
                    x[k, j] = (y1 + y2 + y3 + y4) / 2.0;
                    x[k, j1] = y1 + y2 - x[k, j];
                    x[k1, j] = x[k, j] - y2 - y4;
                    x[k1, j1] = y1 + y1 - x[k, j] - x[k, j1] - x[k1, j];

                    j = j + 2;
                }
                k = k + 2;
            } // For i = 0 To d1 __ 列
        } // If Type_ = 1 Then

        return x;
	}

#endregion
}
}
