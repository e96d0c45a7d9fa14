// Stand-in for the archive engine's user data: the USERDATA table of the master database.
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;

namespace RalviRio
{
    internal sealed partial class ServerSession
    {
        public string[] UserDataList(string owner, string category)
        {
            List<string> names = new List<string>();
            using (FbConnection connection = Database.OpenMaster())
            using (FbCommand command = Database.CreateCommand(connection, "SELECT NAME FROM USERDATA WHERE OWNER = @p0 AND CATEGORY = @p1", owner, category))
            using (FbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    names.Add(reader.GetString(0));
            }
            return names.ToArray();
        }

        public string UserDataLoad(string owner, string category, string name)
        {
            using (FbConnection connection = Database.OpenMaster())
                return Database.Scalar(connection, "SELECT DATA FROM USERDATA WHERE OWNER = @p0 AND CATEGORY = @p1 AND NAME = @p2", owner, category, name) as string;
        }

        public void UserDataSave(string owner, string category, string name, string data)
        {
            using (FbConnection connection = Database.OpenMaster())
                Database.Execute(connection, "UPDATE OR INSERT INTO USERDATA (OWNER, CATEGORY, NAME, DATA) VALUES (@p0, @p1, @p2, @p3) MATCHING (OWNER, CATEGORY, NAME)", owner, category, name, data);
        }

        public void UserDataDelete(string owner, string category, string name)
        {
            using (FbConnection connection = Database.OpenMaster())
                Database.Execute(connection, "DELETE FROM USERDATA WHERE OWNER = @p0 AND CATEGORY = @p1 AND NAME = @p2", owner, category, name);
        }
    }
}
