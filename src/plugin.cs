/*
 * Host-facing plugin type: Name and Description return fixed menu text, and each Open call creates
 * and shows a new FormNumber window.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic.CompilerServices;

namespace plugin
{
    public class plugin
    {
        public string Name() // 插件名称，显示在“遍历插件”的菜单上
        {
            return "科学计算V6.0";
        }

        public string Description() //插件说明，显示在菜单上面
        {
            return "进行一些简单的计算.比如矩阵的+-*/特征值、数据作图等.By2014/02/22";
        }


        public void Open() //遍历插件用到的子过程
        {
            FormNumber form = new FormNumber();
            form.Show();
        }

    }
}
