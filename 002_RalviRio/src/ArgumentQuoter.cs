using System.Linq;

internal static class ArgumentQuoter
{
    /// <summary>
    /// One command line of the arguments: each one with a space, a quote or nothing in it is
    /// quoted, its quotes (and the backslashes before them) escaped.
    /// </summary>
    public static string EscapeAndQuoteArgumentsIfRequired(string[] args)
    {
        return string.Join(" ", args.Select(arg =>
        {
            arg = arg ?? "";
            if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
                return arg;
            return "\"" + System.Text.RegularExpressions.Regex.Replace(arg, @"(\\*)(""|$)", m => m.Groups[1].Value + m.Groups[1].Value + (m.Groups[2].Value.Length > 0 ? "\\\"" : "")) + "\"";
        }));
    }
}
