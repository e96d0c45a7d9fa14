/*
 * Loads one of two embedded implementation-guide lists and turns it into a sorted list of key and
 * value pairs for the current UI language. LoadImplementationGuideListResource picks the resource
 * by kind and deserialises it into RecoveryProperties. ParseImplementationGuidePropertySet then
 * reads "<lang>.list" and looks up one "<lang>.<key>" entry per listed key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using RalviRio.Client.ProfileWizards;

// Loads the lists of implementation guides for known servers
internal sealed class ImplementationGuideLoader
{
	private const string FilenameImap = "ImplementationGuideList.txt";
	private const string FilenameExchange = "ImplementationGuideListExchange.txt";

	/// <summary>
	/// None, or any other kind, returns null without opening a resource.
	/// </summary>
	public static RecoveryProperties LoadImplementationGuideListResource(ImplementationGuideKind type)
	{
		RecoveryProperties ret = null;

		Stream stream = null;
		switch (type)
		{
			case ImplementationGuideKind.Imap:
				stream = typeof(GenericServerProfileWizardDialog).Assembly.GetManifestResourceStream("RalviRio.Client.ProfileWizards." + FilenameImap);
				break;

			case ImplementationGuideKind.Exchange:
				stream = typeof(GenericServerProfileWizardDialog).Assembly.GetManifestResourceStream("RalviRio.Client.ProfileWizards." + FilenameExchange);
				break;

			default:
				return ret;
		}

		using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
		{
			ret = RecoveryProperties.Deserialize(reader.ReadToEnd());
		}

		return ret;
	}

	public static List<KeyValuePair<string, string>> ParseImplementationGuidePropertySet(RecoveryProperties propset)
	{
		List<KeyValuePair<string, string>> ret = new List<KeyValuePair<string, string>>();

		// A German UI uses the "de" keys; every other culture uses "en".
		string prefix = Localization.CurrentThreadUICultureIsGerman ? "de" : "en";

		string list = propset[prefix + ".list"];
		if (list != null)
		{
			// Empty entries are dropped. "en.list" = "a,b" looks up "en." plus each normalised
			// key, and keys that cannot be normalised or have no value are left out. Duplicate
			// keys are kept.
			string[] keys = list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string key in keys)
			{
				// Only keep keys which can be normalized
				string normalized = StringHelper.Normalize(key);
				if (normalized != null)
				{
					string value = propset[prefix + "." + normalized];
					if (value != null)
					{
						ret.Add(new KeyValuePair<string, string>(normalized, value));
					}
				}
			}
		}

		// Sorted by value, case-insensitively in the current culture, not by key; List.Sort is not
		// stable, so equal values may change order.
		ret.Sort(delegate(KeyValuePair<string, string> a, KeyValuePair<string, string> b)
		{
			return string.Compare(a.Value, b.Value, StringComparison.CurrentCultureIgnoreCase);
		});

		return ret;
	}

	public enum ImplementationGuideKind
	{
		None = 0,
		Imap = 1,
		Exchange = 2
	}
}
