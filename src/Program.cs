using System;
using System.Windows.Forms;
using MMSenceV2Moudle;
using GlobalPublic;

namespace MMSenceV2Moudle
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // A project must exist before the panel is created, because scene operations read
            // Global.Project without a null check.
            Global.Project = new GlobalPublic.EProject();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the panel on its own, as a standalone host for the module.
            Application.Run(FmSence.Instance);
        }
    }
}
