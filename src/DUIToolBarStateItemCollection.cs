/*
 * Keeps a list of state items in step with the owner's child controls. Every add, remove and
 * insert sizes items as squares of owner height minus 4 and lays out the X positions of all items
 * again.
 */
using DirectUI;
using DirectUI.Collection;
using DirectUI.Core;
using DirectUI.Controls;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Linq;
namespace MMSenceV2Moudle
{
    public class DUIToolBarStateItemCollection : ItemCollection<DUIToolBarStateInfo, DUIToolBarStateItem>
    {
        int space = 2;
        public DUIToolBarStateItemCollection(DUIToolBarStateInfo owner)
            : base(owner)
        {

        }
        public override void Add(DUIToolBarStateItem item)
        {
            item.Y = space;
            item.Width = owner.Height - space * 2;
            item.Height = owner.Height - space * 2;
            owner.DUIControls.Add(item);
            base.Add(item);
            for (int i = 0; i < this.Count; i++)
            {
                // Slots are Height - space = 18 pixels wide, and the first two are left for the
                // bar's own buttons: item 0 sits at 18 * 2 + 2 = 38 and item 1 at 56.
                this[i].X = (owner.Height - space) * (2 + i) + space;
            }
        }

        public override void Remove(DUIToolBarStateItem value)
        {
            owner.DUIControls.Remove(value);
            base.Remove(value);
            for (int i = 0; i < this.Count; i++)
            {
                this[i].X = (owner.Height - space) * (2 + i) + space;
            }
        }
        public override void Insert(int index, DUIToolBarStateItem item)
        {
            item.Y = space;
            item.Width = owner.Height - space * 2;
            item.Height = owner.Height - space * 2;
            // The +2 offset puts the item after the owner's first two child controls, so indexes
            // in this collection map to child index + 2.
            owner.DUIControls.Insert(index + 2, item);
            base.Insert(index, item);
            for (int i = 0; i < this.Count; i++)
            {
                this[i].X = (owner.Height - space) * (2 + i) + space;
            }
        }
        public override void Clear()
        {
            // Removes every DUIToolBarStateItem among the owner's children, including those the
            // owner added itself without this collection.
            owner.DUIControls.OfType<DUIToolBarStateItem>().ToList().ForEach(d => { owner.DUIControls.Remove(d); });
            base.Clear();
        }
    }
}
