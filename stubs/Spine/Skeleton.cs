// Stand-in for the Spine runtime: Skeleton, Slot and ExposedList, the posed parts of a skeleton, on blank data.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    /// <summary>The slots of a skeleton. Blank data has none until one is looked up by name.</summary>
    public class Skeleton
    {
        private readonly ExposedList<Slot> slots = new ExposedList<Slot>();

        public ExposedList<Slot> Slots
        {
            get { return slots; }
        }

        /// <summary>The slot of that name; blank data makes it on first look-up.</summary>
        public Slot FindSlot(string slotName)
        {
            for (int i = 0; i < slots.Count; i++)
            {
                if (slots.Items[i].name == slotName)
                {
                    return slots.Items[i];
                }
            }
            Slot slot = new Slot(slotName);
            slots.Add(slot);
            return slot;
        }
    }

    /// <summary>A drawing slot of a skeleton, with its tint colour.</summary>
    public class Slot
    {
        internal readonly string name;
        internal Color color = Color.white;

        internal Slot(string name)
        {
            this.name = name;
        }

        public void SetColor(Color c)
        {
            color = c;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>A list that exposes its backing array (Items) and its length (Count).</summary>
    public class ExposedList<T>
    {
        public T[] Items = new T[4];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length)
            {
                System.Array.Resize(ref Items, Count * 2);
            }
            Items[Count++] = item;
        }
    }
}
