/*
 * Puts a drop-down of four fixed resolutions in the menu under menuEdit. Once initialized, it
 * writes the user's pick into Global.Project.Resolution and reloads through MainCreator.
 * Initialize must run before picks take effect: it sets the combo box to the project's current
 * resolution while isInitialized is false, so that this programmatic selection causes no reload.
 * MenuClick, Loaded, RegisterEvents, TriggerModuleEvent and MainClosing are empty, so the combo
 * box carries all the behaviour.
 */
using System.Collections.Generic;
using ModuleInterface;
using System.Windows.Forms;
using GlobalPublic;
using ModuleCreator;

namespace MMSenceV2Moudle
{
    public class EditSenceSize : INoticePlugin, IMenuPlugin
    {
        private static object syncRoot = new object();
        private static EditSenceSize instance;
        public static EditSenceSize Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new EditSenceSize();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// The list returned by ToolStripItems, holding only the combo box.
        /// </summary>
        private List<ToolStripItem> items = new List<ToolStripItem>();
        private ToolStripComboBox toolStripComboBox = new ToolStripComboBox();
        public EditSenceSize()
        {
            toolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // Each entry must read exactly as Resolution.ToString() produces, because the handler
            // compares strings and skips a pick equal to the current resolution.
            toolStripComboBox.Items.AddRange(new object[] { "480*800", "800*480", "960*1350", "960*1600" });
            items.Add(toolStripComboBox);
            toolStripComboBox.SelectedIndexChanged += (s, e) =>
            {
                if (toolStripComboBox.SelectedItem.ToString() != Global.Project.Resolution.ToString() && isInitialized)
                {
                    // Turning the selected text into a resolution needs CustomEntity.Resolution to
                    // define an explicit conversion from string.
                    Global.Project.Resolution = (CustomEntity.Resolution)toolStripComboBox.SelectedItem.ToString();
                    MainCreator.Instance.Reload();
                }
            };
        }
        private bool isInitialized = false;
        #region INoticePlugin 成员

        public void Loaded()
        { }

        public void Initialize()
        {
            // Clearing the flag first keeps the selection set below from being treated as a user
            // change. The flag is set again only after the combo box shows the project's
            // resolution.
            isInitialized = false;
            toolStripComboBox.SelectedItem = Global.Project.Resolution.ToString();
            isInitialized = true;
        }

        public void RegisterEvents()
        { }

        public void TriggerModuleEvent()
        { }

        public void MainClosing(FormClosingEventArgs e)
        { }

        #endregion

        #region IMenuPlugin 成员

        public int ZIndex
        {
            get { return 5; }
        }

        public string MenuName
        {
            get { return "menuEditSenceSize"; }
        }

        public string MenuText
        {
            get { return "编辑场景尺寸"; }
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
            get { return items; }
        }

        public bool IsShowSeparator
        {
            get { return true; }
        }

        public List<IMenuPlugin> MenuSubitem
        {
            get { return MenuCreator.GetMenusByParentName(this.MenuName); }
        }

        public void MenuClick(object sender)
        { }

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
