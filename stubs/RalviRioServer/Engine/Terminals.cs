// Stand-in for the archive engine's terminals: the message queues through which a long
// operation tells the client what it does, ending with a TerminalCompletedMessage.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using RalviRio.Common.Interfaces;
using RalviRio.Common.WorkerFramework;

namespace RalviRio
{
    internal sealed class Terminals
    {
        private readonly ConcurrentDictionary<Guid, BlockingCollection<TerminalMessage>> queues = new ConcurrentDictionary<Guid, BlockingCollection<TerminalMessage>>();

        public Guid Create()
        {
            Guid id = Guid.NewGuid();
            queues[id] = new BlockingCollection<TerminalMessage>();
            return id;
        }

        public void Post(Guid id, TerminalMessage message)
        {
            BlockingCollection<TerminalMessage> queue;
            if (queues.TryGetValue(id, out queue))
                queue.Add(message);
        }

        public TerminalMessage[] Read(Guid id, int timeoutMilliseconds, bool waitForFirst)
        {
            BlockingCollection<TerminalMessage> queue;
            if (!queues.TryGetValue(id, out queue))
                throw new ServerException("Unknown terminal " + id + ".");
            List<TerminalMessage> messages = new List<TerminalMessage>();
            TerminalMessage message;
            if (queue.TryTake(out message, waitForFirst ? timeoutMilliseconds : 0))
            {
                messages.Add(message);
                while (queue.TryTake(out message))
                    messages.Add(message);
            }
            return messages.ToArray();
        }

        public void Close(Guid id)
        {
            BlockingCollection<TerminalMessage> queue;
            queues.TryRemove(id, out queue);
        }
    }
}
