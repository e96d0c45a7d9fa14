/*
 * Extracts content from a stream into an ExtractedContent result.
 */
using System.IO;

internal interface IContentExtractor
{
    ExtractedContent Extract(Stream stream);
}
