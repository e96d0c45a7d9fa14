/// <summary>
/// Event handler signature for a changed value, carrying the sender and item event data.
/// </summary>
internal delegate void ValueChangedHandler(object sender, ItemEventArgs e);
