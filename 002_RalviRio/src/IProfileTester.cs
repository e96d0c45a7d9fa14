/// <summary>
/// Tests a mail profile interactively and lists its source folders.
/// </summary>
internal interface IProfileTester
{
    bool InvokePageAccepting();


    MailProfile Profile { get; }

    FolderTree GetSourceFolders();


    void InteractiveTest();

    bool InteractiveTestWithResult();
}
