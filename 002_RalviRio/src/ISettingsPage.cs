/*
 * A page lifecycle that also raises SettingsChanged and updates its properties on request.
 */
using System;

internal interface ISettingsPage : IPageLifecycle
{
    event EventHandler<EventArgs> SettingsChanged;

    void UpdateProperties();
}
