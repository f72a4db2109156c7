using System;
using System.Collections.Generic;
using System.Linq;
using GlobalPublic;

namespace MMSenceV2Moudle
{
    /// <summary>
    /// The scene tiles of a SenceContainer, laid out in rows across its width, and the selected ones.
    /// </summary>
    public class SESenceCollection : DirectUI.Collection.ItemCollection<SenceContainer, SESence>
    {
        private int space = 10;
        private List<SESence> selectedSESences = new List<SESence>();

        public List<SESence> SelectedSESences
        {
            get { return selectedSESences; }
        }

        public SESenceCollection(SenceContainer owner) : base(owner)
        {

        }

        public override void Add(SESence item)
        {
            owner.DUIControls.Add(item);
            base.Add(item);
            ResetPosition();
        }

        public override void Insert(int index, SESence item)
        {
            owner.DUIControls.Insert(index, item);
            base.Insert(index, item);
            ResetPosition();
        }

        public override void Remove(SESence value)
        {
            owner.DUIControls.Remove(value);
            base.Remove(value);
            selectedSESences.Remove(value);
            ResetPosition();
        }

        public override void Clear()
        {
            owner.DUIControls.OfType<SESence>().ToList().ForEach(s => owner.DUIControls.Remove(s));
            base.Clear();
            selectedSESences.Clear();
        }

        /// <summary>
        /// Moves a scene, and its ESence in the project alike.
        /// </summary>
        public void Move(int fromIndex, int toIndex)
        {
            SESence sESence = this[fromIndex];
            base.Remove(sESence);
            base.Insert(toIndex, sESence);
            Global.Project.Sences.Remove(sESence.eSence);
            Global.Project.Sences.Insert(toIndex, sESence.eSence);
            ResetPosition();
        }

        /// <summary>
        /// Lays the tiles out in rows and numbers each scene's ZIndex by its place.
        /// </summary>
        public void ResetPosition()
        {
            for (int i = 0; i < Count; i++)
            {
                int columns = Math.Max(1, (owner.Width - space) / (this[i].Width + space));
                this[i].ZIndex = i;
                this[i].X = space + i % columns * (this[i].Width + space);
                this[i].Y = space + i / columns * (this[i].Height + space);
            }
            owner.Invalidate();
        }

        public void SelectAllSence()
        {
            selectedSESences.Clear();
            selectedSESences.AddRange(this);
            owner.Invalidate();
        }
    }
}
