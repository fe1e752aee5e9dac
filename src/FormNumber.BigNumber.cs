/*
 * Two number helpers. GetNumber turns a decimal integer text, or the text stored under a symbol
 * name, into base-10^9 chunks, with the lowest chunk first. IsPrimeNumber finds the smallest
 * factor of a number by trial division.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace plugin
{
    public partial class FormNumber : Form
    {
        //把f（或f所指的符号变量）中的十进制整数按10^9进制分段放入A，A[0]为最低位；不是整数时提示并返回false
        private bool GetNumber(string f, ref long[] A)
        {
            // If f is a symbol name, its stored text in row 1 of SymsMath is parsed instead.
            int i = GetSymIndex(f);
            if (i > -1)
            {
                f = SymsMath[1, i];
            }
            f = f.Trim();
            if (f == "")
            {
                DispContant("错误的整数数据:" + f);
                return false;
            }
            foreach (char c in f)
            {
                // Any non-digit character, including a sign, a space inside the number or a
                // decimal point, rejects the input; A is replaced only on success.
                if (c < '0' | c > '9')
                {
                    DispContant("错误的整数数据:" + f);
                    return false;
                }
            }
            //去掉前面的0
            f = f.TrimStart('0');
            if (f == "")
            {
                f = "0";
            }
            // n is the digit count divided by 9, rounded up; e.g. "1234567890123" (13 digits)
            // gives n 2, A[0] = 567890123 and A[1] = 1234. An all-zero input becomes the single
            // chunk 0.
            int n = (f.Length + 8) / 9;
            A = new long[n];
            for (i = 0; i < n; i++)
            {
                int e = f.Length - 9 * i;
                int s = Math.Max(e - 9, 0);
                // Strings.Mid counts from 1, hence s + 1; each chunk takes up to nine digits
                // counted from the right end.
                A[i] = long.Parse(Strings.Mid(f, s + 1, e - s));
            }
            return true;
        }

        //n为合数时返回它大于1的最小因子，否则返回1
        private int IsPrimeNumber(long n)
        {
            // Below 4 the result is 1, which covers 2, 3, 0, 1 and negatives alike.
            if (n < 4)
            {
                return 1;
            }
            if (n % 2 == 0)
            {
                return 2;
            }
            // Tests odd divisors while i <= n / i, i.e. up to the square root, without forming i *
            // i; e.g. 91 returns 7.
            for (long i = 3; i <= n / i; i += 2)
            {
                if (n % i == 0)
                {
                    return (int)i;
                }
            }
            return 1;
        }
    }
}
