// Stands in for the plug-in's host program, which is not available: it loads plugin.dll from its
// own folder by reflection, shows Name() on a menu item with Description() as its tip, and calls
// Open() when the item is clicked.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace host
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin.dll"));
            Type type = assembly.GetType("plugin.plugin");
            object plugin = Activator.CreateInstance(type);

            var item = new ToolStripMenuItem((string)type.GetMethod("Name").Invoke(plugin, null));
            item.ToolTipText = (string)type.GetMethod("Description").Invoke(plugin, null);
            item.Click += (sender, e) => type.GetMethod("Open").Invoke(plugin, null);
            var menu = new MenuStrip();
            var plugins = new ToolStripMenuItem("插件");
            plugins.DropDownItems.Add(item);
            menu.Items.Add(plugins);

            var form = new Form { Text = "宿主程序", Width = 480, Height = 240, MainMenuStrip = menu };
            form.Controls.Add(menu);
            Application.Run(form);
        }
    }
}
