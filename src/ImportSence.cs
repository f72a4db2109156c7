/*
 * Provides the menu entry under menuEdit whose click only calls SenceCreator.Instance.ImportSence
 * with no arguments. The entry is always visible and is enabled only while Global.Project is
 * non-null. It fetches its subitems from MenuCreator by its own MenuName, and MenuTag is its only
 * state.
 */
using System.Collections.Generic;
using ModuleInterface;
using System.Windows.Forms;
using GlobalPublic;
using ModuleCreator;

namespace MMSenceV2Moudle
{
    public class ImportSence : IMenuPlugin
    {
        /// <summary>
        /// Lock object for creating the shared Instance. The second null check inside the lock lets
        /// a caller who waited reuse the instance the first caller built.
        /// </summary>
        private static object syncRoot = new object();
        private static ImportSence instance;
        public static ImportSence Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new ImportSence();
                    }
                }
                return instance;
            }
        }

        #region IMenuPlugin 成员

        public int ZIndex
        {
            get { return 3; }
        }

        public string MenuName
        {
            get { return "menuImportSence"; }
        }

        public string MenuText
        {
            get { return "导入到场景"; }
        }

        public Keys MenuShortcutKeys
        {
            get { return Keys.None; }
        }

        public string MenuParentName
        {
            get { return "menuEdit"; }
        }

        /// <summary>
        /// No extra tool strip items. This returns null rather than an empty list, so callers must
        /// handle null.
        /// </summary>
        public List<ToolStripItem> ToolStripItems
        {
            get { return null; }
        }

        public bool IsShowSeparator
        {
            get { return false; }
        }

        public List<IMenuPlugin> MenuSubitem
        {
            get { return MenuCreator.GetMenusByParentName(this.MenuName); }
        }

        public void MenuClick(object sender)
        {
            SenceCreator.Instance.ImportSence();
        }

        public bool MenuVisible
        {
            get { return true; }
        }

        public bool MenuEnable
        {
            get { return Global.Project != null; }
        }

        public object MenuTag
        {
            get;
            set;
        }

        #endregion
    }
}
