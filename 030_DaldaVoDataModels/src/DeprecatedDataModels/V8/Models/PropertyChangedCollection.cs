/*
 * Wraps a list of items that raise PropertiesChangedEvent, subscribing to each item it holds and
 * unsubscribing when an item is removed or replaced. Changes to the list raise the collection's
 * own PropertiesChangedEvent with the collection as sender, and an item's change is passed on with
 * that item as sender. Add, AddRange and Replace reject null and any item already held, judged by
 * Equals, so each item is held and subscribed once. The indexer setter goes through Replace and
 * Clear goes through Remove, so subscriptions stay matched to the list contents.
 */
using System.Collections;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models;

/// <summary>
/// A collection with a PropertiesChanged event subscription
/// </summary>
/// <remarks>
/// Useful for UI databinding of list Collections
/// </remarks>
internal class PropertyChangedCollection<T> : ICollection<T> where T : IPropertyChanged
{
    /// <summary>
    /// Occurs when an item is added, removed, replaced, or when a property of an item changes.
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    private readonly List<T> collection = new();

    public PropertyChangedCollection()
    {
    }

    public PropertyChangedCollection(IEnumerable<T> collection)
    {
        AddRange(collection);
    }

    public int Count => collection.Count;

    public bool IsReadOnly { get; } = false;

    public T this[int index]
    {
        get => collection[index];
        // Going through Replace means assigning an equal item does nothing, and assigning an item
        // held at another index throws.
        set => Replace(collection[index], value);
    }

    public virtual void Add(T item)
    {
        ArgumentNullException.ThrowIfNull(item);

        if (collection.Contains(item)) throw new Exception("Can not add item that is already included");

        item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
        collection.Add(item);
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    public void AddRange(IEnumerable<T> collection)
    {
        // Turns the input into a list once so the checks below all see the same items.
        collection = collection.ToList();
        if (collection.Any(item => item == null)) throw new ArgumentNullException("collection contains null");

        if (collection.Distinct().Count() < collection.Count()) throw new Exception("Collection contains two or more of the same object");

        // All checks run before any subscription, so a rejected range leaves the collection and
        // its subscriptions unchanged.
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
        ArgumentNullException.ThrowIfNull(oldItem);
        ArgumentNullException.ThrowIfNull(newItem);

        if (!collection.Contains(oldItem)) throw new Exception("The collection does not contain the old item");

        // If the new item equals the old one, nothing is changed and no event is raised.
        if (newItem.Equals(oldItem)) return;

        if (collection.Contains(newItem)) throw new Exception("Can not add item that is already included");

        // Get index of old item
        int index = collection.IndexOf(oldItem);

        // Remove old item and remove event subscription
        collection.Remove(oldItem);
        oldItem.PropertiesChangedEvent -= Item_PropertiesChangedEvent;

        // Insert new item at index and add event subscription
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

    public void Clear()
    {
        // Loops over a copy because Remove changes the list. Each removal raises its own event, so
        // clearing three items raises three events.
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
        // Passes on the item's sender and arguments unchanged, so listeners can tell which item
        // changed.
        PropertiesChangedEvent?.Invoke(sender, e);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return collection.GetEnumerator();
    }
}
