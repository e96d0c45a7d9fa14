/*
 * Holds a fixed title and a mutable wizard list that callers fill through Wizards.
 */
using System.Collections.Generic;

internal sealed class ProfileWizardGroup
{
	private List<ExportWizard> _wizards = new List<ExportWizard>();
	private string _title;

	public ProfileWizardGroup(string title)
	{
		_title = title;
	}

	public string Title
	{
		get { return _title; }
	}

	public List<ExportWizard> Wizards
	{
		get { return _wizards; }
	}
}
