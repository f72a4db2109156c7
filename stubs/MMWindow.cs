// Stand-in for the host program's MMWindow library: the base of its dockable panels.
using WeifenLuo.WinFormsUI.Docking;

namespace MMWindow
{
    public class DockContentModule : DockContent
    {
    }
}
