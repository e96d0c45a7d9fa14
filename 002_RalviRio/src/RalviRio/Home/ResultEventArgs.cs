/*
 * Carries one value of any type to event handlers, for example a run's ErrorLevel.
 */
using System;

namespace RalviRio.Home
{
    internal sealed class ResultEventArgs<T> : EventArgs
    {
        public ResultEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
