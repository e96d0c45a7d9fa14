/*
 * Keeps named search criteria per user on the server under the "SearchCriteria" data category, one
 * serialized entry per name. The interactive methods prompt with the owner window as parent,
 * confirm overwrites and deletes, and return false whenever the user cancels or nothing changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalviRio.Client;
using RalviRio.Common;
using RalviRio.Common.Dialogs;
using RalviRio.Common.Types;
using SR = RalviRio.Client.SR;

static class SearchCriteriaStore
{
	/// <summary>
	/// An iterator: the names are fetched and sorted, ignoring case in the current culture, only
	/// when enumeration begins.
	/// </summary>
	public static IEnumerable<SearchFolderKey> EnumSearchFolders()
	{
		List<string>	list = new List<string>(ServerContext.Current.Intf.UserDataList(ServerContext.Current.UserName, "SearchCriteria"));
		list.Sort(
			delegate(string a, string b) {
				return string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
			});

		foreach (string name in list) {
			yield return new SearchFolderKey(name);
		}
	}

	public static MessageSearchCriteria Load(SearchFolderKey searchFolderKey, bool fixDateRange)
	{
		string	serialized = StringHelper.Normalize(ServerContext.Current.Intf.UserDataLoad(ServerContext.Current.UserName, "SearchCriteria", searchFolderKey.Name));
		// Returns null when the normalized stored text is null; with fixDateRange, the date and
		// archive date ranges are evaluated in the local time zone.
		if (serialized == null) return null;

		MessageSearchCriteria	searchCriteria = MessageSearchCriteria.Deserialize(serialized);
		if (fixDateRange) {
			searchCriteria.EvaluateDateRange(TimeZoneInfo.Local);
			searchCriteria.EvaluateArchiveDateRange(TimeZoneInfo.Local);
		}

		return searchCriteria;
	}

	public static bool InteractiveSaveAs(IWin32Window owner, MessageSearchCriteria searchCriteria)
	{
		string	searchName = InputBox.Show(owner, SR.ExSearchSaveCriteriaPrompt, false);
		// A null result means the prompt was cancelled.
		if (searchName == null) return false;

		// Array.IndexOf matches names exactly, so only an identical name asks for overwrite
		// confirmation.
		bool	exists = (Array.IndexOf(ServerContext.Current.Intf.UserDataList(ServerContext.Current.UserName, "SearchCriteria"), searchName) != -1);
		if (exists) {
			if (!MessageDialogs.Confirm(owner, SR.ExSearchConfirmOverwrite(searchName))) return false;
		}

		string	serialized = searchCriteria.SerializeAsString();
		ServerContext.Current.Intf.UserDataSave(ServerContext.Current.UserName, "SearchCriteria", searchName, serialized);

		return true;
	}

	public static bool InteractiveRename(IWin32Window owner, SearchFolderKey searchFolderKey)
	{
		string	oldName = searchFolderKey.Name;
		if (oldName == null) return false;

		string	newName = InputBox.Show(owner, SR.ExSearchRenameCriteriaPrompt, oldName, null, null, false);
		if (newName == null) return false;
		// Without this check, renaming to the same name would save and then delete the single
		// entry, losing it.
		if (oldName == newName) return false;

		{
			bool	exists = (Array.IndexOf(ServerContext.Current.Intf.UserDataList(ServerContext.Current.UserName, "SearchCriteria"), newName) != -1);
			if (exists) {
				if (!MessageDialogs.Confirm(owner, SR.ExSearchConfirmOverwrite(newName))) return false;
			}
		}

		// Saving under the new name before deleting the old one keeps the criteria in the store
		// throughout the two calls.
		string	serialized = ServerContext.Current.Intf.UserDataLoad(ServerContext.Current.UserName, "SearchCriteria", oldName);
		ServerContext.Current.Intf.UserDataSave(ServerContext.Current.UserName, "SearchCriteria", newName, serialized);
		ServerContext.Current.Intf.UserDataDelete(ServerContext.Current.UserName, "SearchCriteria", oldName);

		return true;
	}

	public static bool InteractiveDelete(IWin32Window owner, SearchFolderKey searchFolderKey)
	{
		string	oldName = searchFolderKey.Name;
		if (oldName == null) return false;

		if (!MessageDialogs.Confirm(owner, SR.ExSearchConfirmDeleteCriteria(oldName))) return false;

		ServerContext.Current.Intf.UserDataDelete(ServerContext.Current.UserName, "SearchCriteria", oldName);

		return true;
	}
}
