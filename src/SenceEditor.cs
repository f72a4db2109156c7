using DirectUI.Core;

namespace MMSenceV2Moudle
{
    /// <summary>
    /// The panel's surface: the toolbar on top, the scene list in the middle and the status strip at
    /// the bottom.
    /// </summary>
    public class SenceEditor : DUIHostControl
    {
        public FmSence FmSence { get; set; }

        /// <summary>
        /// Made by Load, together with the scene list that shows it.
        /// </summary>
        public SEProject SEProject { get; set; }

        public void Load()
        {
            DUIToolBar dUIToolBar = new DUIToolBar();
            SenceContainer senceContainer = new SenceContainer();
            senceContainer.SenceEditor = this;
            senceContainer.DUIToolBar = dUIToolBar;
            SEProject = new SEProject(senceContainer);
            this.DUIControls.Add(dUIToolBar);
            this.DUIControls.Add(senceContainer);
            this.DUIControls.Add(new DUIToolBarStateInfo());
        }
    }
}
