using System;
using System.Reflection;

internal static class ExceptionHelper
{
    /// <summary>
    /// The messages of the exception and its inner exceptions, one a line.
    /// </summary>
    public static string Format(Exception ex)
    {
        string text = ex.Message;
        for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
        {
            if (!text.Contains(inner.Message))
                text += Environment.NewLine + inner.Message;
        }
        return text;
    }

    /// <summary>
    /// Keeps the original stack trace of an exception that is thrown again on another thread.
    /// </summary>
    public static void PreserveStackTraceBeforeRethrow(Exception ex)
    {
        MethodInfo preserve = typeof(Exception).GetMethod("InternalPreserveStackTrace", BindingFlags.Instance | BindingFlags.NonPublic);
        if (preserve != null)
            preserve.Invoke(ex, null);
    }
}
