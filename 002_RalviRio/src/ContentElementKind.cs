/// <summary>
/// Classifies an element of content as style, image or hyperlink, with Unspecified as the zero
/// default.
/// </summary>
internal enum ContentElementKind
{
    Unspecified,
    Style,
    Image,
    Hyperlink
}
