/*
 * Keeps a list of distinct, non-null items and raises one PropertiesChangedEvent whenever the list
 * changes or any contained item raises its own PropertiesChangedEvent. Add, AddRange and Replace
 * check their input before touching anything, then attach or detach the collection's handler on
 * the items they move, then change the list and raise the event, so items in the list stay
 * subscribed and removed ones are detached. Remove and Clear detach the handler and raise the
 * event without checks. The constructor and the indexer setter go through AddRange and Replace, so
 * they get the same checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models;

/// <summary>
///     Wraps a <see cref="List{T}" /> with the <see cref="IPropertyChanged" /> interface. Ensures that an event is raised
///     from the collection when either the collection is changed or when any of its contents have their properties changed.
/// </summary>
internal class PropertyChangedCollection<T> : ICollection<T>, IEnumerable<T>, IEnumerable where T : IPropertyChanged
{
    /// <summary>
    /// Always false; every ICollection mutator is supported.
    /// </summary>
    public bool IsReadOnly { get; } = false;

    /// <summary>
    /// Backing list; it is never handed out directly, so subscriptions stay in step with its
    /// contents.
    /// </summary>
    private readonly List<T> collection = [];
    public PropertyChangedCollection()
    {
    }

    public PropertyChangedCollection(IEnumerable<T> collection)
    {
        // Goes through AddRange, so a source with nulls or duplicates throws and each item is
        // subscribed before it is stored.
        AddRange(collection);
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public int Count => collection.Count;

    public T this[int index]
    {
        get => collection[index];
        // Goes through Replace: assigning the item already at that index does nothing, and
        // assigning an item held at another index throws.
        set => Replace(collection[index], value);
    }

    public virtual void Add(T item)
    {
        if (item is null)
            throw new ArgumentNullException(nameof(item));
        // Uniqueness is by Equals through List.Contains, so an item equal to one already held is
        // rejected.
        if (collection.Contains(item))
            throw new Exception("Can not add item that is already included");

        item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
        collection.Add(item);
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    public void AddRange(IEnumerable<T> collection)
    {
        // The parameter shadows the field, so this.collection is the list; materialising the input
        // once lets the three checks and the loop see the same items.
        collection = collection.ToList();
        if (collection.Any(item => item is null))
            throw new ArgumentNullException("collection contains null");

        if (collection.Distinct().Count() < collection.Count())
            throw new Exception("Collection contains two or more of the same object");

        // All checks run before any subscription or insertion, so a failing range leaves the
        // collection unchanged; adding [a, b] when b is already held throws and a stays
        // unsubscribed.
        if (this.collection.Any(item => collection.Contains(item)))
            throw new Exception("Collection contains item that is already in the list");

        foreach (T item in collection)
        {
            item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
        }

        this.collection.AddRange(collection);
        // One event for the whole range; an empty range still raises it.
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

        // The index is read before removal so the new item takes the old one's position: replacing
        // b in [a, b, c] with x gives [a, x, c].
        int index = collection.IndexOf(oldItem);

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
        // The handler is detached and the event raised whether or not the item was in the list;
        // the return value tells which.
        item.PropertiesChangedEvent -= Item_PropertiesChangedEvent;

        bool value = collection.Remove(item);
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        return value;
    }

    public IEnumerator<T> GetEnumerator()
    {
        return collection.GetEnumerator();
    }

    public void Clear()
    {
        // Iterates over a copy because Remove changes the list; each removal raises its own event,
        // so clearing three items raises three events and an empty collection raises none.
        foreach (var item in new List<T>(collection))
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
        // The item is passed on as sender, so handlers can tell an item change (sender is the
        // item) from a list change (sender is the collection).
        PropertiesChangedEvent?.Invoke(sender, e);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return collection.GetEnumerator();
    }
}
