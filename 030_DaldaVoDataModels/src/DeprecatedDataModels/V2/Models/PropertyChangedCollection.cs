using System.Collections;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models;

/// <summary>
/// A generic ICollection that notify when changes are made to the collection as well as to its contained items
/// </summary>
/// <typeparam name="T"></typeparam>
internal class PropertyChangedCollection<T> : ICollection<T> where T : IPropertyChanged
{
    /// <summary>
    /// Items are kept in insertion order, and Replace keeps the replaced item's position.
    /// </summary>
    private readonly List<T> collection = [];
    public bool IsReadOnly { get; } = false;
    public PropertyChangedCollection() { }

    public PropertyChangedCollection(IEnumerable<T> collection)
    {
        // A null or duplicate item throws here, before the object is usable. Nothing can be
        // subscribed yet, so the change event reaches no one.
        AddRange(collection);
    }

    /// <summary>
    /// Raised when the content or properties of objects in the list changes
    /// </summary>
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
            Replace(collection[index], value);
        }
    }

    /// <summary>
    /// Adds an item to the PropertyChangedCollection
    /// </summary>
    /// <param name="item"></param>
    /// <exception cref="ArgumentNullException">Can not add null value to PropertyChangedCollection</exception>
    /// <exception cref="Exception">Can not add item that is already included</exception>
    public virtual void Add(T item)
    {
        if (item == null)
            throw new ArgumentNullException(nameof(item));
        // Duplicates are found with the item's Equals, so two distinct objects that compare equal
        // count as the same item.
        if (collection.Contains(item))
            throw new Exception("Can not add item that is already included");

        // The item is subscribed before it is added, so it is never in the list without its
        // changes being forwarded.
        item.PropertiesChangedEvent += Item_PropertiesChangedEvent;
        collection.Add(item);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Adds all the items from the inserted collection to the PropertyChangedCollection
    /// </summary>
    /// <param name="collection"></param>
    /// <exception cref="ArgumentNullException">collection contains null</exception>
    /// <exception cref="Exception">Collection contains two or more of the same object</exception>
    /// <exception cref="Exception">Collection contains item that is already in the list</exception>
    public void AddRange(IEnumerable<T> collection)
    {
        // All checks run before anything changes, so a rejected range leaves the list and its
        // subscriptions untouched. The input is enumerated once into a list, so a lazy sequence is
        // evaluated only once.
        collection = collection.ToList();
        if (collection.Any(item => item == null))
            throw new ArgumentNullException("collection contains null");
        if (collection.Distinct().Count() < collection.Count())
            throw new Exception("Collection contains two or more of the same object");
        if (this.collection.Any(item => collection.Contains(item)))
            throw new Exception("Collection contains item that is already in the list");

        foreach (var collectionItem in collection)
            collectionItem.PropertiesChangedEvent += Item_PropertiesChangedEvent;

        // The parameter shadows the field, so the field is reached through this.
        this.collection.AddRange(collection);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Replaces the old item with the inserted new item in the PropertyChangedCollection if the collection contains the old item and not the new one
    /// </summary>
    /// <param name="oldItem"></param>
    /// <param name="newItem"></param>
    /// <exception cref="ArgumentNullException">oldItem is null</exception>
    /// <exception cref="ArgumentNullException">newItem is null</exception>
    /// <exception cref="Exception">The collection does not contain the old item</exception>
    /// <exception cref="Exception">Can not add item that is already included</exception>
    public void Replace(T oldItem, T newItem)
    {
        if (oldItem == null)
            throw new ArgumentNullException("oldItem");
        if (newItem == null)
            throw new ArgumentNullException("newItem");
        if (!collection.Contains(oldItem))
            throw new Exception("The collection does not contain the old item");
        // This comes before the already-included check, which would otherwise throw when an item
        // replaces itself. Replacing an item with itself returns without an event.
        if (newItem.Equals(oldItem))
            return;
        if (collection.Contains(newItem))
            throw new Exception("Can not add item that is already included");

        // The index is taken before removal so the new item lands where the old one was.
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

        var temp = collection.Remove(item);

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);

        return temp;
    }

    public IEnumerator<T> GetEnumerator()
    {
        return collection.GetEnumerator();
    }

    public void Clear()
    {
        // A copy is iterated because Remove changes the underlying list. Each removal raises its
        // own event, and an empty collection raises none.
        foreach (var item in new List<T>(this.collection))
        {
            this.Remove(item);
        }
    }

    public void CopyTo(T[] array, int arrayIndex)
    {
        collection.CopyTo(array, arrayIndex);
    }

    protected virtual void Item_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        // The item, not this collection, is passed on as the sender.
        PropertiesChangedEvent?.Invoke(sender, e);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return collection.GetEnumerator();
    }
}
