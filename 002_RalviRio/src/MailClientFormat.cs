/// <summary>
/// Names a local mail client storage format, including a plain single mbox file.
/// </summary>
internal enum MailClientFormat
{
    Thunderbird,
    SeaMonkey,
    SingleMboxFile
}
