/*
 * Pairs a page type with the arguments to open it with; the one-argument constructor leaves Args
 * null.
 */
using System;

sealed class PageInfo
{
	private readonly Type	_type;
	private readonly object[]	_args;

	public PageInfo(Type type)
	{
		this._type = type;
		this._args = null;
	}

	public PageInfo(Type type, object[] args)
	{
		this._type = type;
		this._args = args;
	}

	public Type Type { get { return this._type; } }
	public object[] Args { get { return this._args; } }
}
