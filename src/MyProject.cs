/*
 * Static holders shared across the plugin: a Visual Basic Computer object and the current
 * calculator window, which FormNumber's constructor fills in.
 */
namespace plugin.My
{
    internal static class MyProject
    {
        //文件系统等
        public static readonly Microsoft.VisualBasic.Devices.Computer Computer = new Microsoft.VisualBasic.Devices.Computer();

        internal static class Forms
        {
            // 用户正在使用的计算窗口，窗口在执行每一行命令之前把自己设置在这里
            public static FormNumber FormNumber { get; set; }
        }
    }
}
