/*
 * A named matrix variable: K1 holds the elements and m the row count, which the tests expect to
 * equal K1.GetLength(0).
 */
namespace plugin
{
    //==============================矩阵变量==========================
    public class Matrix
    {
        //变量名称
        public string Name;

        //行数
        public int m;

        //数据
        public double[,] K1;

        // 取得数据的副本，调用者可以修改它而不改变本变量
        public void GetK(ref double[,] k)
        {
            k = (double[,])K1.Clone();
        }

        /// <summary>
        /// Stores the caller's array itself, so later changes the caller makes show up in the
        /// variable.
        /// </summary>
        public void SetK(double[,] k)
        {
            K1 = k;
        }
    }
}
