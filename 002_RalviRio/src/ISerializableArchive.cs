/// <summary>
/// Types that save themselves to, and restore themselves from, an IPropertyArchive.
/// </summary>
internal interface ISerializableArchive
{
    void Serialize(IPropertyArchive dest);
    void Deserialize(IPropertyArchive source);
}
