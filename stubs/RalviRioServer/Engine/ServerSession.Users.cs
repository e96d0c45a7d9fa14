// Stand-in for the archive engine: the users and their e-mail addresses (the USERADDRESSES table
// of the master database), which only an administrator sets.
using System;
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        public Dictionary<string, string> UserGetPrimarySmtpMappings()
        {
            Dictionary<string, string> mappings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (FbConnection connection = Database.OpenMaster())
            using (FbCommand command = Database.CreateCommand(connection, "SELECT ADDRESS, NAME FROM USERADDRESSES"))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    mappings[reader.GetString(0)] = reader.GetString(1);
            }
            return mappings;
        }

        public string[] UserList()
        {
            List<string> names = new List<string>();
            using (FbConnection connection = Database.OpenMaster())
            using (FbCommand command = Database.CreateCommand(connection, "SELECT NAME FROM USERS ORDER BY NAME"))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    names.Add(reader.GetString(0));
            }
            return names.ToArray();
        }

        public void UserSetPrimarySmtpAddress(string userName, string address)
        {
            RequireAdmin();
            using (FbConnection connection = Database.OpenMaster())
            {
                if (string.IsNullOrEmpty(address))
                    Database.Execute(connection, "DELETE FROM USERADDRESSES WHERE NAME = @p0", userName);
                else
                    Database.Execute(connection, "UPDATE OR INSERT INTO USERADDRESSES (NAME, ADDRESS) VALUES (@p0, @p1) MATCHING (NAME)", userName, address);
            }
        }
    }
}
