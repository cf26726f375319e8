/*
 * Holds a list of distinct, non-null items that each raise PropertiesChangedEvent. Every item is
 * subscribed to while it is in the list, and both item changes and the collection's own structural
 * changes come out through one PropertiesChangedEvent. Add, AddRange and Replace check their input
 * before touching the list. Each path that puts an item in or takes one out also subscribes or
 * unsubscribes the handler. Item changes arrive with the item as sender, while additions,
 * replacements and removals use the collection as sender.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models
{
    internal class PropertyChangedCollection<T> : ICollection<T>
        where T : IPropertyChanged
    {
        /// <summary>
        /// Backing list; membership and duplicate checks use List.Contains, so they follow the item
        /// type's Equals.
        /// </summary>
        private readonly List<T> collection = new();

        public bool IsReadOnly { get; } = false;

        public PropertyChangedCollection() { }

        public PropertyChangedCollection(IEnumerable<T> collection)
        {
            // Goes through AddRange, so the same null and duplicate checks apply; no handler can
            // be attached yet, so the event raised there reaches no one.
            AddRange(collection);
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public int Count
        {
            get
            {
                return collection.Count;
            }
        }

        public T this[int index]
        {
            get
            {
                return collection[index];
            }
            set
            {
                // Assignment goes through Replace: the slot keeps its position, assigning the item
                // already there does nothing, and assigning an item held at another index throws.
                Replace(collection[index], value);
            }
        }

        public virtual void Add(T item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            // Rejecting duplicates keeps each item subscribed once; a second subscription would
            // forward each of its changes twice.
            if (collection.Contains(item))
                throw new Exception("Can not add item that is already included");

            item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
            collection.Add(item);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every check runs before any item is subscribed or added, so a failed call leaves both
        /// the list and the subscriptions unchanged. The input is enumerated once into a list, so a
        /// lazy sequence is evaluated only once.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            collection = collection.ToList();
            if (collection.Any(item => item is null))
                throw new ArgumentNullException("collection contains null");

            if (collection.Distinct().Count() < collection.Count())
                throw new Exception("Collection contains two or more of the same object");

            if (this.collection.Any(item => collection.Contains(item)))
                throw new Exception("Collection contains item that is already in the list");

            foreach (var item in collection)
            {
                item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
            }

            this.collection.AddRange(collection);

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Replace(T oldItem, T newItem)
        {
            if (oldItem is null)
                throw new ArgumentNullException(nameof(oldItem));
            if (newItem is null)
                throw new ArgumentNullException(nameof(newItem));

            if (!collection.Contains(oldItem))
                throw new Exception("The collection does not contain the old item");

            if (newItem.Equals(oldItem))
                return;

            if (collection.Contains(newItem))
                throw new Exception("Can not add item that is already included");

            // The index is taken before removal so the new item lands in the same slot; replacing
            // the item at index 2 of five leaves the new one at index 2.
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
            var returner = collection.Remove(item);

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);

            return returner;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        public void Clear()
        {
            // Iterates a copy because Remove changes the list; each removal unsubscribes its item
            // and raises the event, so clearing n items raises it n times.
            foreach (var item in new List<T>(collection))
            {
                Remove(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            collection.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Forwards an item's notice with the item as sender, so subscribers can tell which member
        /// changed; derived classes can override it.
        /// </summary>
        protected virtual void Item_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return collection.GetEnumerator();
        }
    }
}
