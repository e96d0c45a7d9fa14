using RalviRio.Common.Interfaces;

namespace RalviRio.Common
{
    /// <summary>
    /// The archive's global properties, read and written on the server.
    /// </summary>
    internal sealed class GlobalProperties
    {
        private readonly IServerInterface intf;

        public GlobalProperties(IServerInterface intf)
        {
            this.intf = intf;
        }

        public string ReadString(string name)
        {
            return intf.StoreGetGlobalProperty(name);
        }

        public void WriteString(string name, string value)
        {
            intf.StoreSetGlobalProperty(name, value, null);
        }
    }
}
