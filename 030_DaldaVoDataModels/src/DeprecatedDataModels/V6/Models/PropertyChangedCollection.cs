/*
 * Keeps an ordered list of distinct, non-null items that raise PropertiesChangedEvent, and
 * re-raises their events as its own. Items are subscribed to when they enter through Add, AddRange
 * or Replace, and unsubscribed from when they leave through Replace or Remove. A change to the
 * list raises the collection's event with the collection as sender. A change inside an item is
 * forwarded with that item as sender. Equality, duplicates and membership all follow the items'
 * Equals.
 */
using System.Collections;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models;

internal class PropertyChangedCollection<T> : ICollection<T>, IEnumerable<T> where T : IPropertyChanged
{
    /// <summary>
    /// Backing list. Members keep insertion order, and the checks in Add, AddRange and Replace keep
    /// it free of equal items.
    /// </summary>
    private readonly List<T> collection = new List<T>();
    public bool IsReadOnly { get; } = false;
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public PropertyChangedCollection() { }

    public PropertyChangedCollection(IEnumerable<T> collection)
    {
        AddRange(collection);
    }

    public int Count => collection.Count;

    public T this[int index]
    {
        get => collection[index];
        // Assignment goes through Replace. Assigning an equal item does nothing, and assigning an
        // item already held at another index throws.
        set => Replace(collection[index], value);
    }

    public virtual void Add(T item)
    {
        if (item == null)
            throw new ArgumentNullException(nameof(item));

        if (collection.Contains(item))
            throw new Exception("Can not add item that is already included");

        item.PropertiesChangedEvent += Item_PropertiesChangedEvent;

        collection.Add(item);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    public void AddRange(IEnumerable<T> collection)
    {
        // The input is materialised once, so the checks and the final AddRange all see the same
        // items even when the source is a lazy query.
        collection = collection.ToList();
        if (collection.Any(item => item == null))
            throw new ArgumentNullException("collection contains null");

        if (collection.Distinct().Count() < collection.Count())
            throw new Exception("Collection contains two or more of the same object");

        if (this.collection.Any(item => collection.Contains(item)))
            throw new Exception("Collection contains item that is already in the list");

        // All three checks run before anything changes, so a rejected batch adds and subscribes
        // nothing. A valid batch raises one event, not one per item.
        foreach (var item in collection)
            item.PropertiesChangedEvent += Item_PropertiesChangedEvent;

        this.collection.AddRange(collection);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    public void Replace(T oldItem, T newItem)
    {
        if (oldItem == null)
            throw new ArgumentNullException(nameof(oldItem));

        if (newItem == null)
            throw new ArgumentNullException(nameof(newItem));

        if (!collection.Contains(oldItem))
            throw new Exception("The collection does not contain the old item");

        if (newItem.Equals(oldItem))
            return;

        if (collection.Contains(newItem))
            throw new Exception("Can not add item that is already included");

        // Removing and then inserting at the saved index keeps the new item in the old one's slot.
        // For example, replacing b in [a, b, c] with d gives [a, d, c].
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
        // The event below is raised whether or not the item was present. The returned flag tells
        // the two cases apart.
        item.PropertiesChangedEvent -= Item_PropertiesChangedEvent;

        var output = collection.Remove(item);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);

        return output;
    }

    public IEnumerator<T> GetEnumerator()
    {
        return collection.GetEnumerator();
    }

    public void Clear()
    {
        // A copy is iterated because Remove shrinks the backing list. Each removal raises its own
        // event, so clearing three items raises three events.
        foreach (var item in new List<T>(collection))
            Remove(item);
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
