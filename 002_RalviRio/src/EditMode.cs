/// <summary>
/// Names whether an item is being created, attached, edited or only viewed.
/// </summary>
internal enum EditMode
{
    Create,
    Attach,
    Edit,
    View
}
