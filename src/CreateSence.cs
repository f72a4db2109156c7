/*
 * Provides the menu entry under the parent named menuEdit that starts a blank scene. On click it
 * loads MMtoolsConfig from XML and paints a white bitmap the size of
 * Global.Project.Resolution.Size. It saves that bitmap to SencePaletteImagePath and passes the
 * same path to SenceCreator.Instance.CreateSence. The entry is enabled only while Global.Project
 * is non-null, and its subitems are fetched from MenuCreator by its own MenuName.
 */
using System.Collections.Generic;
using ModuleInterface;
using System.Windows.Forms;
using GlobalPublic;
using ModuleCreator;

namespace MMSenceV2Moudle
{
    public class CreateSence : IMenuPlugin
    {
        /// <summary>
        /// Lock object for creating the shared Instance. The null check is repeated inside the lock
        /// so that a caller who waited on it reuses the instance made by the first caller instead
        /// of building another.
        /// </summary>
        private static object syncRoot = new object();
        private static CreateSence instance;
        public static CreateSence Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new CreateSence();
                    }
                }
                return instance;
            }
        }

        #region IMenuPlugin 成员

        public int ZIndex
        {
            get { return 2; }
        }

        public string MenuName
        {
            get { return "menuCreateSence"; }
        }

        public string MenuText
        {
            get { return "新建空白场景"; }
        }

        public Keys MenuShortcutKeys
        {
            get { return Keys.None; }
        }

        public string MenuParentName
        {
            get { return "menuEdit"; }
        }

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
            // MenuClick needs Global.Project to be set, which MenuEnable reports. The white image
            // is written to the configured path before the call below because SenceCreator is
            // handed only that path.
            var mmtoolsConfig = ObjectPersistenceLib.ObjectPersistence<MMtoolsConfig>.LoadFromXML();
            using (var bitmap = new System.Drawing.Bitmap(Global.Project.Resolution.Size.Width, Global.Project.Resolution.Size.Height))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.Clear(System.Drawing.Color.White);
                    bitmap.Save(mmtoolsConfig.SencePaletteImagePath);
                }
            }
            SenceCreator.Instance.CreateSence(mmtoolsConfig.SencePaletteImagePath);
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
