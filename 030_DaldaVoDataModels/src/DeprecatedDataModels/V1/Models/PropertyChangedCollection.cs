/*
 * Wraps a list of change-notifying items and turns both membership changes and item changes into
 * one collection-level event. An item is subscribed when it enters through Add, AddRange, Replace
 * or the indexer, and unsubscribed when it leaves through Replace, Remove or Clear. Null and
 * duplicate entries are rejected, with duplicates judged by the items' equality. Forwarded item
 * notifications carry the item as sender, while membership changes report the collection itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models
{
    internal class PropertyChangedCollection<T> : ICollection<T> where T : IPropertyChanged
    {
        #region Fields

        private readonly List<T> collection = [];

        #endregion

        #region Constructors

        public PropertyChangedCollection()
        {
        }


        /// <summary>
        /// Goes through AddRange, so a sequence that contains null or duplicates makes the
        /// constructor throw.
        /// </summary>
        public PropertyChangedCollection(IEnumerable<T> collection)
        {
            AddRange(collection);
        }

        #endregion

        #region Events
        public bool IsReadOnly { get; } = false;

        /// <summary>
        /// Raised after Add, AddRange, Replace and Remove, and forwarded for every change a member
        /// item reports.
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #endregion

        #region Properties

        public int Count
        {
            get { return collection.Count; }
        }

        public T this[int index]
        {
            get
            {
                return collection[index];
            }

            set
            {
                // Assigning by index goes through Replace, so the new item is validated and
                // subscribed in place of the old one. An index out of range throws from the inner
                // list before Replace runs.
                Replace(collection[index], value);
            }
        }
        #endregion

        #region Methods
        public virtual void Add(T item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            // Containment uses the items' equality, so an item equal to a member is refused even
            // when it is a different instance.
            if (collection.Contains(item)) throw new Exception("Can not add item that is already included");

            item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
            collection.Add(item);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void AddRange(IEnumerable<T> collection)
        {
            // All checks run before anything is subscribed or added, so a rejected batch leaves
            // the collection unchanged. The argument is enumerated once into a list, so a lazy
            // sequence yields the same items to every check, subscription and the stored list.
            collection = collection.ToList();
            if (collection.Any(item => item == null)) throw new ArgumentNullException("collection contains null");
            if (collection.Distinct().Count() < collection.Count()) throw new Exception("Collection contains two or more of the same object");
            if (this.collection.Any(item => collection.Contains(item))) throw new Exception("Collection contains item that is already in the list");

            foreach (T item in collection)
            {
                item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
            }

            this.collection.AddRange(collection);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Replace(T oldItem, T newItem)
        {
            // Validate items
            if (oldItem == null) throw new ArgumentNullException(nameof(oldItem));
            if (newItem == null) throw new ArgumentNullException(nameof(newItem));
            if (!collection.Contains(oldItem)) throw new Exception("The collection does not contain the old item");
            // Replacing an item with one equal to it returns early, with no change and no event.
            if (newItem.Equals(oldItem)) return;
            if (collection.Contains(newItem)) throw new Exception("Can not add item that is already included");

            // Save location
            int index = collection.IndexOf(oldItem);

            // Remove old
            collection.Remove(oldItem);
            oldItem.PropertiesChangedEvent -= Item_PropertiesChangedEvent;

            // Add at location
            collection.Insert(index, newItem);
            // The new item is subscribed after it is inserted at the saved index. For example,
            // replacing the second of three items leaves the new item second and forwards its
            // changes from then on.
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
            bool returnValue = collection.Remove(item);

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);

            return returnValue;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        public void Clear()
        {
            // Iterates over a copy because Remove changes the inner list. Each item goes through
            // Remove, so clearing n items raises n events.
            foreach (T item in new List<T>(collection)) Remove(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            collection.CopyTo(array, arrayIndex);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Passes on the item's own sender and arguments, so subscribers can tell which member
        /// changed.
        /// </summary>
        protected virtual void Item_PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        #endregion

        IEnumerator IEnumerable.GetEnumerator()
        {
            return collection.GetEnumerator();
        }
    }
}
