/*
 * Keeps an ordered list of items that raise PropertiesChangedEvent and turns their changes into
 * one event on the collection. Each item is subscribed to when it enters through Add, AddRange or
 * Replace, and unsubscribed from when Replace or Remove takes it out. A structural change raises
 * the collection's event with the collection as sender. A change inside an item is forwarded with
 * that item as sender. Null items and items already present by Equals are rejected.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models;

internal class PropertyChangedCollection<T> : ICollection<T> where T : IPropertyChanged
{
    /// <summary>
    /// Holds the items in insertion order; Replace puts the new item at the old item's index, so
    /// positions survive a swap.
    /// </summary>
    private readonly List<T> collection = new();

    public PropertyChangedCollection()
    {
    }

    public PropertyChangedCollection(IEnumerable<T> collection)
    {
        AddRange(collection);
    }

    /// <summary>
    /// Listeners can tell the two kinds of change apart by sender: the collection itself after a
    /// structural change, the changed item when one is forwarded.
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public int Count => collection.Count;
    public bool IsReadOnly { get; } = false;

    public T this[int index]
    {
        get => collection[index];
        // Goes through Replace, so the indexer also rejects nulls and duplicates and moves the
        // subscription. A bad index throws from the list read before Replace runs.
        set => Replace(collection[index], value);
    }

    public virtual void Add(T item)
    {
        if (item is null) throw new ArgumentNullException(nameof(item));
        // Uniqueness uses List.Contains, so two distinct objects that are Equal count as the same
        // item.
        if (collection.Contains(item)) throw new Exception($"Can not add item " +
                    $"that is already included");

        item.PropertiesChangedEvent += Item_PropertiesChangedEvent;

        collection.Add(item);
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    public void AddRange(IEnumerable<T> collection)
    {
        // Materialises the argument into a list so a lazy sequence is enumerated once and every
        // check below sees the same items.
        collection = collection.ToList();
        if (collection.Any(item => item is null))
            throw new ArgumentNullException(nameof(collection) + " " +
                $"contains null");
        // All checks run before any subscription or insert, so a rejected batch leaves the
        // collection unchanged. For example, [a, b, a] fails here because Distinct gives 2, fewer
        // than 3.
        if (collection.Distinct().Count() < collection.Count()) 
            throw new Exception($"Collection contains two or more of the same object");
        if (this.collection.Any(item => collection.Contains(item)))
            throw new Exception($"Collection contains item that is already in the list");

        foreach (var item in collection)
        {
            item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
        }

        // A whole batch raises the collection event once, not once per item.
        this.collection.AddRange(collection);
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    public void Replace(T oldItem, T newItem)
    {
        if (oldItem is null) throw new ArgumentNullException(nameof(oldItem));
        if (newItem is null) throw new ArgumentNullException(nameof(newItem));
        if (!collection.Contains(oldItem)) throw new Exception(
            $"The collection does not contain the old item");
        // Replacing an item with an Equal item returns without changes and raises no event.
        if (newItem.Equals(oldItem)) return;
        if (collection.Contains(newItem)) throw new Exception(
            $"Can not add item that is already included");

        // The index is read before the removal so that Insert puts the new item back in the same
        // slot.
        int index = collection.IndexOf(oldItem);

        collection.Remove(oldItem);
        oldItem.PropertiesChangedEvent -= Item_PropertiesChangedEvent;
        collection.Insert(index, newItem);
        newItem.PropertiesChangedEvent += Item_PropertiesChangedEvent;
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    public bool Contains(T item) => collection.Contains(item);

    public bool Remove(T item)
    {
        // The event below is raised whether or not the item was found; the return value reports
        // whether anything was removed.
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
        // Iterates a copy because Remove changes the list, and changing a List while enumerating
        // it throws. One event is raised per item, and none when the collection is empty.
        foreach (T item in new List<T>(collection))
            _ = Remove(item);
    }

    public void CopyTo(T[] array, int arrayIndex)
    {
        collection.CopyTo(array, arrayIndex);
    }

    protected virtual void Item_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        // Passes on the item's own sender and args, so listeners see which item changed.
        PropertiesChangedEvent?.Invoke(sender, e);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return collection.GetEnumerator();
    }
}
