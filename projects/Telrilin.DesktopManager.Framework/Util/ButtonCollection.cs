/*
 * List of BGButton that keeps its owning ButtonGroup in step. Add, Clear and Remove also update
 * the owner, while Insert, RemoveAt, the indexer and the read members act on the list alone.
 */
using System.Collections.Generic;

namespace Telrilin.DesktopManager.Framework.Util
{
    public class ButtonCollection : List<BGButton>
    {
        private ButtonGroup owner;

        public ButtonCollection(ButtonGroup buttonGroup)
        {
            owner = buttonGroup;
        }

        /// <summary>
        /// These members hide rather than override the List methods, so the owner is updated only
        /// when they are called through a ButtonCollection reference.
        /// </summary>
        public void Add(BGButton item)
        {
            base.Add(item);
            owner.AddButton(item);
        }

        public void Clear()
        {
            base.Clear();
            owner.Clear();
        }

        public bool Contains(BGButton item)
        {
            return base.Contains(item);
        }

        public void CopyTo(BGButton[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }

        public bool Remove(BGButton item)
        {
            // The owner is told only when the item was actually in the list.
            if (base.Remove(item))
            {
                owner.RemoveButton(item);
                return true;
            }

            return false;
        }

        public int Count
        {
            get { return base.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(BGButton item)
        {
            return base.IndexOf(item);
        }

        public void Insert(int index, BGButton item)
        {
            base.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        public BGButton this[int index]
        {
            get { return base[index]; }
            set { base[index] = value; }
        }
    }
}
