using System.Collections.Generic;

/// <summary>
/// Titled list of wizards shown together. Wizards is shared and mutable, and its order is the order
/// of Add calls.
/// </summary>
internal sealed class ProfileWizardGroup
{
	private List<ProfileWizard> _wizards = new List<ProfileWizard>();
	private string _title;

	public ProfileWizardGroup(string title)
	{
		_title = title;
	}

	public string Title
	{
		get { return _title; }
	}

	public List<ProfileWizard> Wizards
	{
		get { return _wizards; }
	}
}
