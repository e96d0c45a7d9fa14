using System;

/// <summary>
/// Names a page type plus optional constructor arguments; Args stays null when none are given.
/// </summary>
sealed class PageDescriptor
{
	private readonly Type	_type;
	private readonly object[]	_args;

	public PageDescriptor(Type type)
	{
		this._type = type;
		this._args = null;
	}

	public PageDescriptor(Type type, object[] args)
	{
		this._type = type;
		this._args = args;
	}

	public Type Type { get { return this._type; } }
	public object[] Args { get { return this._args; } }
}
