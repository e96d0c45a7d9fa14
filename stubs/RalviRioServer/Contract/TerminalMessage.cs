// Stand-in for the archive server's terminal messages: the text that a long operation reports,
// read by the client through TerminalReadMessages.
using System;

namespace RalviRio.Common.WorkerFramework
{
    [Serializable]
    public class TerminalMessage
    {
        public TerminalMessage(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// The last message of a terminal: the operation has ended.
    /// </summary>
    [Serializable]
    public class TerminalCompletedMessage : TerminalMessage
    {
        public TerminalCompletedMessage() : base(null) { }
    }
}
