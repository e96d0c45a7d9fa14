/*
 * Saved searches are kept per user as named entries of the "SearchCriteria" kind through the
 * session's user-data calls: list, load, save and delete. Every method reads ClientSession.Current
 * at call time, so a session must be set before any of them runs. Load turns stored text back into
 * criteria. The interactive methods ask the user through dialogs and return true only when they
 * changed the stored entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using RalviRio.Common.Dialogs;
using RalviRio.Common.Types;

//--------------------------------------------------------------------------------------
internal static class SearchFolderActions
{
	//----------------------------------------------------------------------------------
	public static IEnumerable<SearchFolder> EnumSearchFolders()
	{
		// The server's array is copied into a List so it can be sorted in place.
		List<string> searchFolderNames = new List<string>(ClientSession.Current.Intf.UserDataList(ClientSession.Current.UserName, "SearchCriteria"));
		// The sort ignores case in the current culture, so "beta" lands between "Alpha" and
		// "Gamma".
		searchFolderNames.Sort((a, b) => string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase));
		// As an iterator, the server call runs only when enumeration starts, and each new
		// enumeration calls the server again.
		foreach (string searchFolderName in searchFolderNames)
		{
			yield return new SearchFolder(searchFolderName);
		}
	}

	//----------------------------------------------------------------------------------
	public static MessageSearchCriteria Load(SearchFolder searchFolder, bool fixDateRange)
	{
		// The text passes through PathNormalizer.Normalize before the null check below.
		string serialized = PathNormalizer.Normalize(ClientSession.Current.Intf.UserDataLoad(ClientSession.Current.UserName, "SearchCriteria", searchFolder.Name));
		// A null result returns null without deserializing, so callers must handle a missing
		// entry.
		if (serialized == null) { return null; }

		MessageSearchCriteria searchCriteria = MessageSearchCriteria.Deserialize(serialized);

		// With fixDateRange, both the message date range and the archive date range are evaluated
		// against the local time zone on the returned object.
		if (fixDateRange)
		{
			searchCriteria.EvaluateDateRange(TimeZoneInfo.Local);
			searchCriteria.EvaluateArchiveDateRange(TimeZoneInfo.Local);
		}

		return searchCriteria;
	}

	//----------------------------------------------------------------------------------
	public static bool InteractiveSaveAs(IWin32Window owner, MessageSearchCriteria searchCriteria)
	{
		/* ask for search folder name */
		string searchFolderName = InputBox.Show(owner, RalviRio.Client.SR.ExSearchSaveCriteriaPrompt, false);
		// A null name from the input box ends the action with nothing saved.
		if (searchFolderName == null) { return false; }

		// Array.IndexOf matches names exactly and case-sensitively, so "Report" and "report" count
		// as different names here, even though the list sorts them together.
		if (Array.IndexOf(ClientSession.Current.Intf.UserDataList(ClientSession.Current.UserName, "SearchCriteria"), searchFolderName) != -1)
		{
			/* ask for overwrite */
			if (!ConfirmationBox.Confirm(owner, RalviRio.Client.SR.ExSearchConfirmOverwrite(searchFolderName))) { return false; }
		}

		/* save search folders */
		string serialized = searchCriteria.SerializeAsString();
		// Saving under an existing name replaces that entry once the overwrite has been confirmed.
		ClientSession.Current.Intf.UserDataSave(ClientSession.Current.UserName, "SearchCriteria", searchFolderName, serialized);

		return true;
	}

	//----------------------------------------------------------------------------------
	public static bool InteractiveRename(IWin32Window owner, SearchFolder searchFolder)
	{
		string oldSearchFolderName = searchFolder.Name;
		// A null name stands for the current result, which has no stored entry to rename.
		if (oldSearchFolderName == null)
		{
			return false;
		}

		/* ask for new search folder name */
		string searchFolderName = InputBox.Show(owner, RalviRio.Client.SR.ExSearchRenameCriteriaPrompt, oldSearchFolderName, null, null, false);
		if (searchFolderName == null) { return false; }

		// The comparison is ordinal, so a change of case alone counts as a new name and goes on to
		// save and delete.
		if (oldSearchFolderName == searchFolderName)
		{
			return false; // new name equal to old name -> nothing to do
		}

		if (Array.IndexOf(ClientSession.Current.Intf.UserDataList(ClientSession.Current.UserName, "SearchCriteria"), searchFolderName) != -1)
		{
			/* ask for overwrite */
			if (!ConfirmationBox.Confirm(owner, RalviRio.Client.SR.ExSearchConfirmOverwrite(searchFolderName))) { return false; }
		}

		/* save search folders */
		string serialized = ClientSession.Current.Intf.UserDataLoad(ClientSession.Current.UserName, "SearchCriteria", oldSearchFolderName);
		ClientSession.Current.Intf.UserDataSave(ClientSession.Current.UserName, "SearchCriteria", searchFolderName, serialized);
		ClientSession.Current.Intf.UserDataDelete(ClientSession.Current.UserName, "SearchCriteria", oldSearchFolderName);

		return true;
	}

	//----------------------------------------------------------------------------------
	public static bool InteractiveDelete(IWin32Window owner, SearchFolder searchFolder)
	{
		string oldSearchFolderName = searchFolder.Name;
		// The current result (null name) has nothing stored to delete.
		if (oldSearchFolderName == null)
		{
			return false;
		}

		// Declining the confirmation returns false and leaves the entry stored.
		if (!ConfirmationBox.Confirm(owner, RalviRio.Client.SR.ExSearchConfirmDeleteCriteria(oldSearchFolderName))) { return false; }

		ClientSession.Current.Intf.UserDataDelete(ClientSession.Current.UserName, "SearchCriteria", oldSearchFolderName);

		return true;
	}
}
