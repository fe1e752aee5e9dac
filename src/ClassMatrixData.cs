/*
 * Node holding one double Value at row i and column j, with two references to further nodes of the
 * same type.
 */
namespace plugin
{
    //==============================单链表类==========================
    public class ClassMatrixData
    {
        //数据域;
        public double Value;

        //所在行、列;
        public int i;
        public int j;

        //左键指针;
        public ClassMatrixData Next_Left;

        //右键指针;
        public ClassMatrixData Next_Down;
    }
}
