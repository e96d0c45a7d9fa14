using System;
using System.Windows.Forms;
using RalviRio.Core;

/// <summary>
/// The client's message boxes, captioned with the application's name.
/// </summary>
internal static class ConfirmationBox
{
    private static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return MessageBox.Show(owner, text, ProductInfo.GetFullAppName(false), buttons, icon);
    }

    /// <summary>
    /// Shows the message that tells of the exception (its own messages where none is given) and logs it.
    /// </summary>
    public static void Exception(IWin32Window owner, Exception ex, string message)
    {
        ErrorLogger.Exception(ex);
        Show(owner, message ?? ExceptionHelper.Format(ex), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public static void Exception(IWin32Window owner, Exception ex)
    {
        Exception(owner, ex, null);
    }

    public static void Error(IWin32Window owner, string text)
    {
        Show(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public static void Warning(IWin32Window owner, string text)
    {
        Show(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    public static void Information(IWin32Window owner, string text)
    {
        Show(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// True where the user chose OK.
    /// </summary>
    public static bool Confirm(IWin32Window owner, string text)
    {
        return Show(owner, text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
    }

    /// <summary>
    /// True where the user chose Yes.
    /// </summary>
    public static bool ConfirmYesNo(IWin32Window owner, string text)
    {
        return Show(owner, text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
    }

    /// <summary>
    /// True where the user chose Yes.
    /// </summary>
    public static bool WarningYesNo(IWin32Window owner, string text)
    {
        return Show(owner, text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
    }
}
