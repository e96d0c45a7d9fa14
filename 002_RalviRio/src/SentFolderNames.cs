/// <summary>
/// Lists the sent-items folder name in several languages, some with two or three variants; the
/// field is readonly, but the array's entries can still be changed.
/// </summary>
internal static class SentFolderNames
{
    public static readonly string[] Translations = {
        "Sent Items", "Sent", "Gesendete Elemente", "Gesendete Objekte", "Elementos enviados", "Éléments envoyés", "Küldemények", "Elküldött elemek", "Posta inviata", "Elementi inviati", "送信済みアイテム", "Verzonden items", "Elementy wysłane", "Wysłane elementy", "Itens enviados", "Itens Enviados", "Gönderilmiş Öğeler", "Gönderilen Öğeler", "Gönderilmiş öğeler", "已发送邮件", "已发送的邮件", "寄件備份"
    };
}
