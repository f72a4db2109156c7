// Stand-in for the host program's ModuleInterface library: the plug-in types through which the
// host loads its modules.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ModuleInterface
{
    public interface IMenuPlugin
    {
        int ZIndex { get; }
        string MenuName { get; }
        string MenuText { get; }
        Keys MenuShortcutKeys { get; }
        string MenuParentName { get; }
        List<ToolStripItem> ToolStripItems { get; }
        bool IsShowSeparator { get; }
        List<IMenuPlugin> MenuSubitem { get; }
        void MenuClick(object sender);
        bool MenuVisible { get; }
        bool MenuEnable { get; }
        object MenuTag { get; set; }
    }

    public interface INoticePlugin
    {
        void Loaded();
        void Initialize();
        void RegisterEvents();
        void TriggerModuleEvent();
        void MainClosing(FormClosingEventArgs e);
    }

    public interface ISencePlugin
    {
        void ImportSence();
        void CreateSence(string senceImagePath);
        void DeleteSelectedSence();
    }

    public interface IDockContentPlugin
    {
        void ShowDockContentUI(DockPanel dockPanel);
        void ShowDockContentUI(DockPanel dockPanel, DockState dockState);
        bool Enabled { get; set; }
    }

    /// <summary>
    /// A transition effect between two scenes.
    /// </summary>
    public interface IChangeSenceEffectsPlugin
    {
        int ZIndex { get; }
        string Text { get; }
        Image Icon { get; }
    }

    /// <summary>
    /// Opens files of one more type as scenes.
    /// </summary>
    public interface IOpenSenceTypePlugin
    {
        /// <summary>
        /// The file dialog's filter entry, as "|name(*.ext)|*.ext".
        /// </summary>
        string Filter { get; }

        /// <summary>
        /// The file type, as ".ext".
        /// </summary>
        string Extension { get; }

        void OpenSence(string path);
    }
}
