using System;
using System.Collections.Generic;

namespace WeltaRio
{
	internal sealed class FileGroupProvider : bmd
	{
		/// <summary>
		/// Creates a new file group that stores no containers in a database.
		/// </summary>
		/// <param name="properties">The properties of the file group.</param>
		public void Create(bme host, agb properties)
		{
			// Index and content live under the database path, so the whole group stays in one
			// directory of plain files with no separate locations to configure.
			properties.IndexPath = properties.DatabasePath;
			properties.ContentPath = properties.DatabasePath;
			properties.DatabaseName = "RalviRioFileGroup";
			bel.InnerCreate(host, properties, true);
		}


 		/// <summary>
		/// Recovers a file group.
		/// </summary>
		/// <param name="filesWithError">Out. A list of files that could not be recovered & imported.</param>
		/// <param name="mailsWithError">Out. A list of mail IDs which could not be imported.</param>
		/// <param name="archivesWithoutIndex">Out. A list of containers without index.</param>
		/// <param name="recoveredMailsCount">Gets the number of given email messages still considered healthy.</param>
		public void Recover(bme host, agb properties, string encryptionKey, aih recoveryProperties,
			bool recoverDeletedMessages, out List<string> filesWithError, out List<long> mailsWithError,
			out long recoveredMailsCount, out List<string> archivesWithoutIndex)
		{
			// The literal true is passed in the same argument position where Create and Get pass
			// true to bel, marking the group as file-based.
			beq.Run(host, properties, encryptionKey, recoveryProperties, true, recoverDeletedMessages, out filesWithError, out mailsWithError, out recoveredMailsCount, out archivesWithoutIndex);
		}



		/// <summary>
		/// Overwrites the index and content paths on the caller's properties object before building
		/// the group, the same way Create does.
		/// </summary>
		public blo Get(bme host, int fileGroupID, string name, bool isCurrent, bool isReadOnly, agb properties)
		{
			properties.IndexPath = properties.DatabasePath;
			properties.ContentPath = properties.DatabasePath;
			return new bel(host, fileGroupID, name, isCurrent, isReadOnly, true, properties);
		}


		public void CheckConnectivity(agb properties)
		{
		}

		/// <summary>
		/// Always empty, since a file group keeps no database catalogue to enumerate.
		/// </summary>
		public string[] ListOfKnownDatabases(agb properties)
		{
			return new String[0];
		}
	}
}
