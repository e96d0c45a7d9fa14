using System;

namespace RalviRio
{
    /// <summary>
    /// Names the help topic of a window, e.g. [JobTab("tech_passwordprotection")].
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class JobTabAttribute : Attribute
    {
        public JobTabAttribute(string topicId)
        {
            TopicId = topicId;
        }

        public string TopicId { get; private set; }
    }
}
