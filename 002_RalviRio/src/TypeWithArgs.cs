/*
 * Holds a Type together with an optional argument array, both fixed at construction and exposed
 * read-only.
 */
using System;

//----------------------------------------------------------------------------------------------
internal sealed class TypeWithArgs
{
	private Type _type;
	private object[] _args;

	//----------------------------------------------------------------------------------
	public TypeWithArgs(Type type)
	{
		_type = type;
		// Args stays null here, which differs from passing an empty array to the other
		// constructor.
		_args = null;
	}

	//----------------------------------------------------------------------------------
	public TypeWithArgs(Type type, object[] args)
	{
		_type = type;
		_args = args;
	}

	//----------------------------------------------------------------------------------
	public Type Type
	{
		get { return _type; }
	}

	//----------------------------------------------------------------------------------
	public object[] Args
	{
		get { return _args; }
	}
}
