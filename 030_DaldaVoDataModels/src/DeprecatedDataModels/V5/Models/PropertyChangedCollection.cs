/*
 * Keeps an ordered list of change-notifying items that rejects nulls and duplicates, and funnels
 * their notifications into one event. Adding, range adding, replacing and removing raise
 * PropertiesChangedEvent with the collection as sender. Each item is subscribed when it enters, so
 * its own change events are re-raised with the item as sender. Items are unsubscribed when they
 * leave. The indexer setter goes through Replace, so it gets the same checks and keeps the
 * position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models
{
    internal class PropertyChangedCollection<T> : ICollection<T> where T : IPropertyChanged
    {
        /// <summary>
        /// List Contains, IndexOf and Remove use the items' default equality, so duplicates are
        /// judged by Equals and not only by reference.
        /// </summary>
        private readonly List<T> collection = new();
        public bool IsReadOnly { get; } = false;

        public PropertyChangedCollection()
        {
        }

        public PropertyChangedCollection(IEnumerable<T> collection)
        {
            AddRange(collection);
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public int Count { get { return collection.Count; } }

        public T this[int index]
        {
            get { return collection[index]; }
            set { Replace(collection[index], value); }
        }

        public virtual void Add(T item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            // An item that is equal to one already held is rejected, even when it is a different
            // instance.
            if (collection.Contains(item)) throw new Exception("Can not add item that is already included");

            item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
            collection.Add(item);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void AddRange(IEnumerable<T> collection)
        {
            // All checks run before any item is subscribed or added, so a rejected range leaves
            // the collection unchanged. The input is enumerated once into a list.
            collection = collection.ToList();
            if (collection.Any(item => item == null)) throw new ArgumentNullException("collection contains null");
            // Example: a range of [x, x] has one distinct item but a count of two, so it is
            // rejected.
            if (collection.Distinct().Count() < collection.Count()) throw new Exception("Collection contains two or more of the same object");
            if (this.collection.Any(item => collection.Contains(item))) throw new Exception("Collection contains item that is already in the list");

            foreach (var item in collection)
                item.PropertiesChangedEvent += Item_PropertiesChangedEvent;

            this.collection.AddRange(collection);
            // One event covers the whole range, and it is raised even when the range is empty.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Replace(T oldItem, T newItem)
        {
            if (oldItem == null) throw new ArgumentNullException(nameof(oldItem));
            if (newItem == null) throw new ArgumentNullException(nameof(newItem));
            if (!collection.Contains(oldItem)) throw new Exception("The collection does not contain the old item");
            // Replacing an item with itself, or with an equal item, does nothing and raises no
            // event.
            if (newItem.Equals(oldItem)) return;
            if (collection.Contains(newItem)) throw new Exception("Can not add item that is already included");

            // The index is read before removal so the new item lands in the old slot: replacing b
            // in [a, b, c] with d gives [a, d, c].
            var index = collection.IndexOf(oldItem);
            collection.Remove(oldItem);

            oldItem.PropertiesChangedEvent -= Item_PropertiesChangedEvent;
            collection.Insert(index, newItem);
            newItem.PropertiesChangedEvent += Item_PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public bool Contains(T item)
        {
            return collection.Contains(item);
        }

        public bool Remove(T item)
        {
            item.PropertiesChangedEvent -= Item_PropertiesChangedEvent;
            var result = collection.Remove(item);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            return result;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        /// <summary>
        /// Clear goes through Remove, so it raises one event per item cleared and none for an empty
        /// collection.
        /// </summary>
        public void Clear()
        {
            //Making a copy of the collection to avoid "Collection was modified; enumeration operation may not execute" crash
            foreach (var item in new List<T>(collection))
                Remove(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            collection.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Forwards an item's event unchanged, with the item still as sender. Derived classes can
        /// override this to react to item changes.
        /// </summary>
        protected virtual void Item_PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return collection.GetEnumerator();
        }
    }
}
