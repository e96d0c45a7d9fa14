using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace RalviRio
{
    /// <summary>
    /// Sets the texts of a form's components from embedded string resources. Each component
    /// registered with a resource name gets the string ResourcePrefix + resource name from the
    /// resources named ResourceSource, for example "MainForm_Search" from "RalviRio.Client.UI",
    /// written to its property name, or to Text when the property name is empty. Components with
    /// an empty resource name keep the texts the designer gave them.
    /// </summary>
    internal sealed class ResourceLocalizer : Component, ISupportInitialize
    {
        private readonly Dictionary<object, string> _resourceNames = new Dictionary<object, string>();
        private readonly Dictionary<object, string> _propertyNames = new Dictionary<object, string>();

        public ResourceLocalizer(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Manifest name of the resources, without ".resources".
        /// </summary>
        public string ResourceSource { get; set; }

        public string ResourcePrefix { get; set; }

        public void SetResourceName(object component, string resourceName)
        {
            _resourceNames[component] = resourceName;
        }

        public void SetPropertyName(object component, string propertyName)
        {
            _propertyNames[component] = propertyName;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>
        /// Writes the strings from the assembly's resources to the registered components.
        /// </summary>
        public void Execute(Assembly assembly)
        {
            ResourceManager resources = new ResourceManager(ResourceSource, assembly);
            foreach (KeyValuePair<object, string> entry in _resourceNames)
            {
                if (string.IsNullOrEmpty(entry.Value))
                {
                    continue;
                }
                string propertyName;
                if (!_propertyNames.TryGetValue(entry.Key, out propertyName) || string.IsNullOrEmpty(propertyName))
                {
                    propertyName = "Text";
                }
                string text = resources.GetString(ResourcePrefix + entry.Value);
                entry.Key.GetType().GetProperty(propertyName).SetValue(entry.Key, text, null);
            }
        }
    }
}
