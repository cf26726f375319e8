/*
 * Keeps a list of distinct, non-null items and raises one PropertiesChangedEvent whenever
 * membership changes or any contained item reports its own change. Every item added by Add,
 * AddRange, the constructor or Replace gets the collection's handler subscribed, and Remove and
 * Replace unsubscribe it, so the list and the subscriptions stay in step. Listeners see the
 * collection as sender for membership changes and the item as sender for forwarded item changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models
{
	internal class PropertyChangedCollection<T> : ICollection<T>
		where T : IPropertyChanged
	{
		private readonly List<T> collection = [];

		public PropertyChangedCollection()
		{

		}

		public PropertyChangedCollection(IEnumerable<T> collection)
		{
			AddRange(collection);
		}

		public event EventHandler<EventArgs>? PropertiesChangedEvent;

		public int Count => collection.Count;

		public bool IsReadOnly { get; }

		public T this[int index]
		{
			get => collection[index];
			// Assigning goes through Replace, so setting a slot to the item already there does
			// nothing, and setting it to an item held at another index throws.
			set => Replace(collection[index], value);
		}

		public virtual void Add(T item)
		{
			ArgumentNullException.ThrowIfNull(item);
			if (collection.Contains(item)) { throw new Exception("Can not add item that is already included"); }

			item.PropertiesChangedEvent += Item_PropertiesChangedEvent;

			collection.Add(item);
			PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}

		public void AddRange(IEnumerable<T> collection)
		{
			// The input is turned into a list once, so the checks below and the final add do not
			// enumerate it again. All three checks run before any subscription, so a rejected
			// batch leaves the collection unchanged. An empty input still raises one event.
			collection = collection.ToList();
			if (collection.Any(item => item == null)) { throw new ArgumentNullException("collection contains null"); }
			if (collection.Distinct().Count() < collection.Count()) { throw new Exception("Collection contains two or more of the same object"); }
			if (this.collection.Any(item => collection.Contains(item))) { throw new Exception("Collection contains item that is already in the list"); }

			foreach (T item in collection)
			{
				item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
			}

			this.collection.AddRange(collection);
			PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}

		public void Replace(T oldItem, T newItem)
		{
			ArgumentNullException.ThrowIfNull(oldItem);
			ArgumentNullException.ThrowIfNull(newItem);
			if (!collection.Contains(oldItem)) { throw new Exception("The collection does not contain the old item"); }
			if (newItem.Equals(oldItem)) { return; }
			if (collection.Contains(newItem)) { throw new Exception("Can not add item that is already included"); }

			// Removing and reinserting at the same index keeps the new item in the old item's
			// position, since duplicates are excluded and Remove hits exactly that entry.
			int oldIndex = collection.IndexOf(oldItem);

			// Remove old item
			collection.Remove(oldItem);
			oldItem.PropertiesChangedEvent -= Item_PropertiesChangedEvent;

			// Insert new item
			collection.Insert(oldIndex, newItem);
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
			bool result = collection.Remove(item);

			PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);

			return result;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return collection.GetEnumerator();
		}

		public void Clear()
		{
			// Iterates a copy because Remove edits the list; each removed item raises its own
			// event.
			foreach (T item in new List<T>(collection))
			{
				Remove(item);
			}
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			collection.CopyTo(array, arrayIndex);
		}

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
