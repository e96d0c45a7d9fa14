using System;

internal static class DisposeHelper
{
    public static void DisposeAndNull<T>(ref T value) where T : class, IDisposable
    {
        if (value != null)
        {
            value.Dispose();
            value = null;
        }
    }
}
