namespace RalviRio.Client.Profiles
{
    /// <summary>
    /// What an export takes from the archive in place of its profile's own selection.
    /// </summary>
    public abstract class ExportScope
    {
        internal ExportScope(ProfileContext context, string name)
        {
            Context = context;
            Name = name;
        }

        internal ProfileContext Context { get; private set; }

        /// <summary>
        /// The folder's full name or the search folder's name.
        /// </summary>
        public string Name { get; private set; }
    }
}
