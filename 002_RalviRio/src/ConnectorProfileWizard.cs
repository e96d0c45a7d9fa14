/*
 * Adapts a connector to the wizard list, keeping a connector, a type character and an optional
 * name, and forwarding profile creation, image key and name to it.
 */
using System;
using System.Windows.Forms;

internal class ConnectorProfileWizard : ExportWizard
{
	private ConnectorInstance _connector;
	private char _type;
	private string _displayName;

	public ConnectorProfileWizard(ConnectorInstance connector, char type, string displayName)
	{
		if (connector == null)
		{
			throw new ArgumentNullException("connector");
		}

		_connector = connector;
		_type = type;
		_displayName = displayName;
	}

	public ConnectorProfileWizard(ConnectorInstance connector, char type)
		: this(connector, type, null)
	{
	}

	public override ArchiveProfile Run(IWin32Window owner, out Boolean showEditor)
	{
		showEditor = true;
		return _connector.CreateProfile(new ProfileContext(ClientSession.Current), _type);
	}

	public override String GetImageKey()
	{
		return _connector.GetImageKey();
	}

	public override String GetDisplayName()
	{
		// A null name, which the two-argument constructor passes, falls back to the connector's
		// own name.
		return _displayName ?? _connector.GetDisplayName();
	}
}
