using System;

/// <summary>
/// The item an event is about.
/// </summary>
internal sealed class ItemEventArgs : EventArgs
{
    public ItemEventArgs(object item)
    {
        Item = item;
    }

    public object Item { get; private set; }
}
