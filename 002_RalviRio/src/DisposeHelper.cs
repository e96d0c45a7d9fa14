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

    /// <summary>
    /// Disposes the object; an error while disposing is logged, not thrown.
    /// </summary>
    public static void SafeDispose(IDisposable value)
    {
        try
        {
            if (value != null)
                value.Dispose();
        }
        catch (Exception ex)
        {
            RalviRio.Core.ErrorLogger.Exception("DisposeHelper.SafeDispose", ex);
        }
    }
}
