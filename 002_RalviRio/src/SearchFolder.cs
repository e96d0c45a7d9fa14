/// <summary>
/// Identifies a saved search by its name.
/// A null Name stands for the current search result rather than a saved search.
/// </summary>
sealed class SearchFolder
{
	private readonly string	_name;

	public SearchFolder(string name)
	{
		this._name = name;
	}

	public string Name { get { return this._name; } }
}
