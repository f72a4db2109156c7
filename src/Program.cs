/*
 * Runs the scene module as a standalone application. It creates an empty project, registers the
 * module's plug-ins, drives them through the notice lifecycle in the order the host uses, and then
 * runs the scene form as the main window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MMSenceV2Moudle;
using GlobalPublic;
using ModuleCreator;
using ModuleInterface;
using ChangeSenceEffects;
using MMSenceV2Moudle.MenuShortcutKeys;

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
            // The project must exist before LoadModule, because FmSence.Initialize loads scenes
            // only when Global.Project is non-null.
            Global.Project = new GlobalPublic.EProject();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LoadModule();
            Application.Run(FmSence.Instance);
        }

        /// <summary>
        /// Plays the host's part: registers the module's plug-ins, calls them as the host does when
        /// it loads them, and gives the panel the host's Edit menu.
        /// </summary>
        internal static void LoadModule()
        {
            SenceCreator.Instance = FmSence.Instance;
            MenuCreator.Instances.AddRange(new IMenuPlugin[] { FmSence.Instance, CreateSence.Instance, ImportSence.Instance, DeleteSence.Instance, EditSenceSize.Instance });
            List<INoticePlugin> noticePlugins = MainCreator.Instance.NoticePlugins;
            noticePlugins.AddRange(new INoticePlugin[] { FmSence.Instance, EditSenceSize.Instance });
            ChangeSenceEffectsCreator.Instances.AddRange(new IChangeSenceEffectsPlugin[] { new ChangeSenceEffect(1, "淡入淡出"), new ChangeSenceEffect(2, "推移") });
            // Each step runs for every notice plug-in before the next step starts, so every
            // plug-in is loaded before any is initialized.
            noticePlugins.ForEach(p => p.Loaded());
            noticePlugins.ForEach(p => p.Initialize());
            noticePlugins.ForEach(p => p.RegisterEvents());
            noticePlugins.ForEach(p => p.TriggerModuleEvent());

            ToolStripMenuItem menuEdit = MenuCreator.CreateMenu("menuEdit", "编辑");
            menuEdit.DropDownItems.Add(new ToolStripMenuItem("撤销", null, (s, e) => HistoryRecordsCreator.Instance.Undo()) { ShortcutKeys = Keys.Control | Keys.Z });
            menuEdit.DropDownItems.Add(new ToolStripMenuItem("重做", null, (s, e) => HistoryRecordsCreator.Instance.Redo()) { ShortcutKeys = Keys.Control | Keys.Y });
            // Setting MainMenuStrip alone does not display the strip, so it is also added to the
            // form's controls.
            FmSence.Instance.MainMenuStrip = new MenuStrip();
            FmSence.Instance.MainMenuStrip.Items.Add(menuEdit);
            FmSence.Instance.Controls.Add(FmSence.Instance.MainMenuStrip);
        }
    }
}
