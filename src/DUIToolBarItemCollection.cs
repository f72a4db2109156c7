/*
 * Keeps a toolbar's items in step with the owner's control list and lays them out as a row of
 * equal squares sized from the owner's height. Add, Insert and Remove each change both lists, then
 * recompute every item's X, so positions always follow list order.
 */
using DirectUI.Core;
using System.Collections.Generic;
using System.Linq;

namespace MMSenceV2Moudle
{
    /// <summary>
    /// DUIToolBar的工具项集合
    /// </summary>
    public class DUIToolBarItemCollection : DirectUI.Collection.ItemCollection<DUIToolBar, DUIToolBarItem>
    {
        /// <summary>
        /// Gap in pixels between the owner's edges and each item, and between neighbouring items.
        /// </summary>
        private int space = 2;
        public DUIToolBarItemCollection(DUIToolBar owner) : base(owner)
        {

        }

        public override void Add(DUIToolBarItem item)
        {
            item.Y = space;
            // Items are square and fill the owner's height less a gap on each side; for Height 30
            // each item is 26 by 26 at Y 2.
            item.Width = owner.Height - space * 2;
            item.Height = owner.Height - space * 2;
            owner.DUIControls.Add(item);
            base.Add(item);

            for (int i = 0; i < Count; i++)
            {
                // Slot width is Height minus one gap, and items start after two slots; for Height
                // 30, item 0 gets X = 28*2+2 = 58 and item 1 gets X = 86.
                this[i].X = (owner.Height - space) * (2 + i) + space;
            }
        }

        public override void Remove(DUIToolBarItem value)
        {
            owner.DUIControls.Remove(value);
            base.Remove(value);

            for (int i = 0; i < Count; i++)
            {
                this[i].X = (owner.Height - space) * (2 + i) + space;
            }
        }

        public override void Insert(int index, DUIToolBarItem item)
        {
            item.Y = space;
            item.Width = owner.Height - space * 2;
            item.Height = owner.Height - space * 2;
            // The offset of 2 keeps two controls ahead of this collection's items in the owner's
            // list, matching the two slots skipped in X.
            owner.DUIControls.Insert(index + 2, item);
            base.Insert(index, item);

            for (int i = 0; i < Count; i++)
            {
                this[i].X = (owner.Height - space) * (2 + i) + space;
            }
        }

        public override void Clear()
        {
            // Only this collection's items are removed from the owner, so the fixed buttons and any
            // other controls stay.
            this.ToList().ForEach(d => owner.DUIControls.Remove(d));
            base.Clear();
        }
    }
}
