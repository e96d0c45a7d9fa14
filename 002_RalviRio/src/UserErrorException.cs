using System;

/// <summary>
/// An error the user made or can mend, shown as its message alone.
/// </summary>
internal sealed class UserErrorException : Exception
{
    public UserErrorException(string message) : base(message)
    {
    }
}
