using GlobalPublic;

namespace MMSenceV2Moudle
{
    /// <summary>
    /// The editor's side of the project: a tile for each of its scenes.
    /// </summary>
    public class SEProject
    {
        private SESenceCollection sESences;

        public SESenceCollection SESences
        {
            get { return sESences; }
        }

        public SEProject(SenceContainer senceContainer)
        {
            sESences = new SESenceCollection(senceContainer);
        }

        /// <summary>
        /// Rebuilds the tiles from the project's scenes, dropping the ones shown before.
        /// </summary>
        public void LoadFromEProject(EProject project)
        {
            sESences.Clear();
            project.Sences.ForEach(s => sESences.Add(SESence.LoadFromESence(s)));
        }
    }
}
