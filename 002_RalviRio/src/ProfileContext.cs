/// <summary>
/// The session a profile is made and run in.
/// </summary>
internal sealed class ProfileContext
{
    public ProfileContext(ClientSession session)
    {
        Session = session;
    }

    public ClientSession Session { get; private set; }
}
