// Stand-in for the DirectUI control library: a list of items that belong to one control. The
// module's collections derive from it to put their items into the owner's controls.
using System.Collections;
using System.Collections.Generic;

namespace DirectUI.Collection
{
    public class ItemCollection<TOwner, TItem> : IEnumerable<TItem>
    {
        protected TOwner owner;
        private readonly List<TItem> items = new List<TItem>();

        public ItemCollection(TOwner owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public TItem this[int index]
        {
            get { return items[index]; }
        }

        public virtual void Add(TItem item)
        {
            items.Add(item);
        }

        public virtual void Insert(int index, TItem item)
        {
            items.Insert(index, item);
        }

        public virtual void Remove(TItem item)
        {
            items.Remove(item);
        }

        public virtual void Clear()
        {
            items.Clear();
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
