using System;
using System.Collections.Generic;

/// <summary>
/// Parses "-name value", "--name value", "/name value", "--name=value" and bare words; names
/// are case-insensitive and a name without a value reads as an empty string.
/// </summary>
internal sealed class ArgumentParser2
{
    public const string WindowsCredentialStoreIdentifier = "wcs";

    private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public ArgumentParser2(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            string name = args[i].TrimStart('-', '/');
            string value = "";
            int eq = name.IndexOf('=');
            if (eq >= 0)
            {
                value = name.Substring(eq + 1);
                name = name.Substring(0, eq);
            }
            else if (name.Length < args[i].Length && i + 1 < args.Length && !IsSwitch(args[i + 1]))
            {
                value = args[++i];
            }
            if (!values.ContainsKey(name))
                values.Add(name, value);
        }
    }

    /// <summary>
    /// "-x" or "/x"; an absolute path such as "/tmp/out.txt" is a value.
    /// </summary>
    private static bool IsSwitch(string arg)
    {
        return arg.StartsWith("-") || (arg.StartsWith("/") && arg.IndexOf('/', 1) < 0);
    }

    public string this[string name]
    {
        get
        {
            string value;
            return values.TryGetValue(name, out value) ? value : null;
        }
    }

    public bool ArgumentSpecified(string name)
    {
        return values.ContainsKey(name);
    }

    public string RequireArgument(string name)
    {
        string value = this[name];
        if (string.IsNullOrEmpty(value))
            throw new UserErrorException("The argument '" + name + "' is required.");
        return value;
    }
}
