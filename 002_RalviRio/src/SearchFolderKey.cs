/// <summary>
/// A null Name stands for the current search result rather than a saved search.
/// </summary>
sealed class SearchFolderKey
{
	private readonly string	_name;

	public SearchFolderKey(string name)
	{
		this._name = name;
	}

	public string Name { get { return this._name; } }
}
