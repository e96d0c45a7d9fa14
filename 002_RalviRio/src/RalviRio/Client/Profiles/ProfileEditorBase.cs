using System;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// The page of the profile editor dialog that edits one kind of profile
    /// (ProfileEditorRegistry).
    /// </summary>
    internal class ProfileEditorBase : MSUserControl
    {
        /// <summary>
        /// Takes a name that the page suggests for the profile.
        /// </summary>
        public event Action<string> ProfileNameSuggested;

        public virtual void ReadFromProfile(ArchiveProfile profile)
        {
        }

        public virtual void WriteToProfile(ArchiveProfile profile)
        {
        }

        protected void SuggestProfileName(string name)
        {
            ProfileNameSuggested?.Invoke(name);
        }

        /// <summary>
        /// Where the entry is not valid, its first control takes the focus and the user is told.
        /// </summary>
        protected void Validate(bool valid, Control[] controls)
        {
            if (!valid)
            {
                controls[0].Focus();
                throw new UserErrorException(SR.ValidationFailed);
            }
        }

        protected static string NormStr(string value)
        {
            return PathNormalizer.Normalize(value);
        }
    }
}
