/*
 * Keeps a list of items that raise a change event and passes on, through one collection-level
 * event, both changes to the list and each item's own changes. Add, AddRange and Replace refuse
 * null and duplicate items, hook the collection's handler to each item they add and then raise the
 * event. Remove and Replace unhook the items they take out. The indexer setter goes through
 * Replace, and Clear goes through Remove for each item, so hooking stays matched to list
 * membership.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Library.Models
{
    public class PropertyChangedCollection<T> : ICollection<T> where T : IPropertyChanged
    {
        /// <summary>
        /// Keeps items in insertion order, and Replace puts a new item at the old item's position.
        /// </summary>
        private readonly List<T> collection = [];

        public bool IsReadOnly { get; } = false;

        public PropertyChangedCollection()
        {
        }

        public PropertyChangedCollection(IEnumerable<T> collection)
        {
            AddRange(collection);
        }

        #region Events
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        #endregion

        #region Collection Properties
        public int Count => this.collection.Count;
        public T this[int index]
        {
            get => this.collection[index];
            // Works through Replace, so assigning an equal item does nothing and assigning an item
            // held at another index throws.
            set => Replace(this.collection[index], value);
        }
        #endregion

        #region Collection Methods

        public virtual void Add(T item)
        {
            if (item is null)
                throw new ArgumentNullException(nameof(item));
            // Contains uses T's Equals, so "already included" means equal by that rule, not only
            // the same instance.
            if (this.collection.Contains(item))
                throw new Exception("Can not add item that is already included");
            item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
            this.collection.Add(item);
            this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void AddRange(IEnumerable<T> collection)
        {
            // All checks run before any item is hooked or added, so a throw leaves the list and
            // its handlers unchanged; for example [a, a] gives a Distinct count of 1, which is
            // less than 2, so it fails.
            if (collection.Any(item => item is null))
                throw new ArgumentNullException("collection contains null");
            if (collection.Distinct().Count() < collection.Count())
                throw new Exception("Collection contains two or more of the same object");
            if (this.collection.Any(item => collection.Contains(item)))
                throw new Exception("Collection contains item that is already in the list");
            foreach (T item in collection)
                item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
            this.collection.AddRange(collection);
            this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Replace(T oldItem, T newItem)
        {
            if (oldItem is null)
                throw new ArgumentNullException(nameof(oldItem));
            if (newItem is null)
                throw new ArgumentNullException(nameof(newItem));
            if (!this.collection.Contains(oldItem))
                throw new Exception("The collection does not contain the old item");
            // An equal item replaces nothing and raises no event.
            if (newItem.Equals(oldItem))
                return;
            if (this.collection.Contains(newItem))
                throw new Exception("Can not add item that is already included");
            // The index is read before removal, so replacing b in [a, b, c] with d gives [a, d,
            // c].
            int index = this.collection.IndexOf(oldItem);
            this.collection.Remove(oldItem);
            oldItem.PropertiesChangedEvent -= Item_PropertiesChangedEvent;
            this.collection.Insert(index, newItem);
            newItem.PropertiesChangedEvent += Item_PropertiesChangedEvent;
            this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public bool Contains(T item)
        {
            return this.collection.Contains(item);
        }

        public bool Remove(T item)
        {
            item.PropertiesChangedEvent -= Item_PropertiesChangedEvent;
            // Returns whether the list held the item.
            bool removed = this.collection.Remove(item);
            this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            return removed;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.collection.GetEnumerator();
        }

        public void Clear()
        {
            // Loops over a copy because Remove changes the list, and changing a List during its
            // own enumeration throws; each removal raises its own event.
            foreach (T support in new List<T>(this.collection))
            {
                Remove(support);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.collection.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Passes the item on as sender, so a handler can tell an item's change (sender is the
        /// item) from a list change (sender is the collection).
        /// </summary>
        protected virtual void Item_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.collection.GetEnumerator();
        }

        #endregion


    }
}
