// Stand-in for the archive engine's stored credentials: the CREDENTIALS table of the master
// database and their settings in CREDENTIALSETTINGS. Administrators only.
using System;
using FirebirdSql.Data.FirebirdClient;
using RalviRio.Common.Interfaces;
using RalviRio.Common.Types;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        public CredentialSet CredentialsGet()
        {
            RequireAdmin();
            CredentialSet credentials = new CredentialSet();
            using (FbConnection connection = Database.OpenMaster())
            {
                using (FbCommand command = Database.CreateCommand(connection, "SELECT ID, CREDENTIALTYPE, DESCRIPTION FROM CREDENTIALS ORDER BY ID"))
                using (FbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        credentials.Add(new CredentialInfo { CredentialId = reader.GetInt64(0), Type = (CredentialType)reader.GetInt32(1), Description = reader.GetString(2) });
                }
                using (FbCommand command = Database.CreateCommand(connection, "SELECT CREDENTIALID, NAME, SETTINGVALUE FROM CREDENTIALSETTINGS"))
                using (FbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        credentials.Find(c => c.CredentialId == reader.GetInt64(0)).Settings[reader.GetString(1)] = reader.IsDBNull(2) ? "" : reader.GetString(2);
                }
            }
            return credentials;
        }

        public long CredentialSave(CredentialInfo credential)
        {
            RequireAdmin();
            using (FbConnection connection = Database.OpenMaster())
            {
                long id = credential.CredentialId;
                if (id == 0)
                    id = Convert.ToInt64(Database.Scalar(connection, "INSERT INTO CREDENTIALS (CREDENTIALTYPE, DESCRIPTION) VALUES (@p0, @p1) RETURNING ID", (int)credential.Type, credential.Description));
                else if (Database.Execute(connection, "UPDATE CREDENTIALS SET CREDENTIALTYPE = @p0, DESCRIPTION = @p1 WHERE ID = @p2", (int)credential.Type, credential.Description, id) != 1)
                    throw new ServerException("The credential " + id + " does not exist.");
                Database.Execute(connection, "DELETE FROM CREDENTIALSETTINGS WHERE CREDENTIALID = @p0", id);
                foreach (var setting in credential.Settings)
                    Database.Execute(connection, "INSERT INTO CREDENTIALSETTINGS (CREDENTIALID, NAME, SETTINGVALUE) VALUES (@p0, @p1, @p2)", id, setting.Key, setting.Value);
                return id;
            }
        }

        public void CredentialDelete(long credentialId)
        {
            RequireAdmin();
            using (FbConnection connection = Database.OpenMaster())
            {
                Database.Execute(connection, "DELETE FROM CREDENTIALSETTINGS WHERE CREDENTIALID = @p0", credentialId);
                Database.Execute(connection, "DELETE FROM CREDENTIALS WHERE ID = @p0", credentialId);
            }
        }

        private void RequireAdmin()
        {
            if (!SessionGetUserIsAdmin())
                throw new ServerAccessDeniedException();
        }
    }
}
