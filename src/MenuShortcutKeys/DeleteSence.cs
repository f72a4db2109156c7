/*
 * Provides the menu entry under menuEdit whose click only calls
 * SenceCreator.Instance.DeleteSelectedSence, leaving the choice of scene to SenceCreator.
 * MenuShortcutKeys returns Keys.None, so no key is bound here. The entry is always visible and is
 * enabled only while Global.Project is non-null.
 */
using System.Collections.Generic;
using ModuleInterface;
using System.Windows.Forms;
using GlobalPublic;
using ModuleCreator;

namespace MMSenceV2Moudle.MenuShortcutKeys
{
    public class DeleteSence : IMenuPlugin
    {
        /// <summary>
        /// Lock object for creating the shared Instance. The second null check inside the lock lets
        /// a caller who waited reuse the instance the first caller built.
        /// </summary>
        private static object syncRoot = new object();
        private static DeleteSence instance;
        public static DeleteSence Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new DeleteSence();
                    }
                }
                return instance;
            }
        }

        #region IMenuPlugin 成员

        public int ZIndex
        {
            get { return 4; }
        }

        public string MenuName
        {
            get { return "menuDeleteSence"; }
        }

        public string MenuText
        {
            get { return "删除场景"; }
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
            SenceCreator.Instance.DeleteSelectedSence();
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
