using System.ComponentModel;

namespace RalviRio.Controls
{
    /// <summary>
    /// Empty component that the forms' designer code adds to their container.
    /// </summary>
    internal sealed class DesignComponent : Component
    {
        public DesignComponent(IContainer container)
        {
            container.Add(this);
        }
    }
}
