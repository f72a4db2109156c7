// Stand-in for the host program's ModuleCreator library: the registries of the loaded plug-ins,
// the undo history and the host's reload. The start registers the module's plug-ins here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GlobalPublic;
using ModuleInterface;

namespace ModuleCreator
{
    public static class SenceCreator
    {
        public static ISencePlugin Instance { get; set; }
    }

    public static class MenuCreator
    {
        private static readonly List<IMenuPlugin> instances = new List<IMenuPlugin>();
        public static List<IMenuPlugin> Instances
        {
            get { return instances; }
        }

        public static List<IMenuPlugin> GetMenusByParentName(string parentName)
        {
            return instances.Where(m => m.MenuParentName == parentName).OrderBy(m => m.ZIndex).ToList();
        }

        /// <summary>
        /// Builds a menu of the plug-ins whose parent is menuName, as the host builds its menu bar.
        /// </summary>
        public static ToolStripMenuItem CreateMenu(string menuName, string menuText)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(menuText) { Name = menuName };
            GetMenusByParentName(menuName).ForEach(plugin =>
            {
                if (plugin.IsShowSeparator)
                {
                    menu.DropDownItems.Add(new ToolStripSeparator());
                }
                if (plugin.ToolStripItems != null)
                {
                    menu.DropDownItems.AddRange(plugin.ToolStripItems.ToArray());
                    return;
                }
                ToolStripMenuItem item = new ToolStripMenuItem(plugin.MenuText) { Name = plugin.MenuName };
                item.ShortcutKeys = plugin.MenuShortcutKeys;
                item.Enabled = plugin.MenuEnable;
                item.Click += (s, e) => plugin.MenuClick(s);
                menu.DropDownItems.Add(item);
            });
            return menu;
        }
    }

    public class MainCreator
    {
        private static readonly MainCreator instance = new MainCreator();
        public static MainCreator Instance
        {
            get { return instance; }
        }

        private readonly List<INoticePlugin> noticePlugins = new List<INoticePlugin>();
        public List<INoticePlugin> NoticePlugins
        {
            get { return noticePlugins; }
        }

        public void Reload()
        {
            noticePlugins.ForEach(p => p.Initialize());
            noticePlugins.ForEach(p => p.TriggerModuleEvent());
        }
    }

    public class HistoryRecordsCreator
    {
        private static readonly HistoryRecordsCreator instance = new HistoryRecordsCreator();
        public static HistoryRecordsCreator Instance
        {
            get { return instance; }
        }

        private class HistoryRecord
        {
            public Action Undo;
            public Action Redo;
        }

        private readonly Stack<HistoryRecord> undoRecords = new Stack<HistoryRecord>();
        private readonly Stack<HistoryRecord> redoRecords = new Stack<HistoryRecord>();

        public void CreateUndoOperate(string text, Action undo)
        {
            undoRecords.Push(new HistoryRecord() { Undo = undo });
            redoRecords.Clear();
        }

        public void CreateRedoAction(Action redo)
        {
            undoRecords.Peek().Redo = redo;
        }

        public void Undo()
        {
            if (undoRecords.Count > 0)
            {
                HistoryRecord record = undoRecords.Pop();
                record.Undo();
                redoRecords.Push(record);
            }
        }

        public void Redo()
        {
            if (redoRecords.Count > 0)
            {
                HistoryRecord record = redoRecords.Pop();
                record.Redo();
                undoRecords.Push(record);
            }
        }
    }

    public static class ChangeSenceEffectsCreator
    {
        private static readonly List<IChangeSenceEffectsPlugin> instances = new List<IChangeSenceEffectsPlugin>();
        public static List<IChangeSenceEffectsPlugin> Instances
        {
            get { return instances; }
        }

        public static IChangeSenceEffectsPlugin GetIChangeSenceEffectsPlugin(EChangeSenceEffect eChangeSenceEffect)
        {
            return instances.FirstOrDefault(p => p.Text == eChangeSenceEffect.Text);
        }
    }

    public static class OpenSenceTypeCreator
    {
        private static readonly List<IOpenSenceTypePlugin> instances = new List<IOpenSenceTypePlugin>();
        public static List<IOpenSenceTypePlugin> Instances
        {
            get { return instances; }
        }

        public static string FilterExtension
        {
            get { return string.Concat(instances.Select(p => ";*" + p.Extension)); }
        }

        public static bool OpenSence(string path)
        {
            IOpenSenceTypePlugin plugin = instances.FirstOrDefault(p => string.Equals(p.Extension, Path.GetExtension(path), StringComparison.OrdinalIgnoreCase));
            if (plugin == null)
            {
                return false;
            }
            plugin.OpenSence(path);
            return true;
        }
    }
}
