namespace RalviRio.Core
{
    /// <summary>
    /// Confirms that a person, not a script, asks for an action.
    /// </summary>
    internal interface ICaptchaProvider
    {
        bool Confirm(string action);
    }

    internal static class Captcha
    {
        public static ICaptchaProvider Provider { get; private set; }

        public static void Initialize(ICaptchaProvider provider)
        {
            Provider = provider;
        }
    }

    /// <summary>
    /// The administrator at the screen confirms by answering yes.
    /// </summary>
    internal sealed class AdministratorCaptcha : ICaptchaProvider
    {
        public static readonly AdministratorCaptcha Instance = new AdministratorCaptcha();

        public bool Confirm(string action)
        {
            return System.Windows.Forms.MessageBox.Show(action, ProductInfo.GetFullAppName(false), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes;
        }
    }
}
