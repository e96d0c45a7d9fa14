/// <summary>
/// Identifies a saved search by its name.
/// </summary>
internal sealed class SearchFolderKey
{
	private string _name;

	public SearchFolderKey(string name)
	{
		_name = name;
	}

	public string Name
	{
		get { return _name; }
	}
}
