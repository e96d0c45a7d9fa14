// Stand-in for the archive engine's database helper: a connection to one Firebird database file
// of an archive, opened embedded, and its transactions. HomeApplication reads the FileGroup table
// of an archive in the older nested layout through it.
using System;
using System.IO;
using FirebirdSql.Data.FirebirdClient;

namespace RalviRio
{
    internal sealed class DatabaseConnection : IDisposable
    {
        private readonly FbConnection connection;

        public DatabaseConnection(string databaseFile)
        {
            connection = new FbConnection(RalviRioDatabase.ConnectionString(databaseFile));
            connection.Open();
        }

        /// <summary>
        /// Whether the path is on a drive of this machine rather than on a network share.
        /// </summary>
        public static bool IsLocalPath(string path)
        {
            if (path.StartsWith(@"\\") || path.StartsWith("//"))
                return false;
            try
            {
                return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).DriveType != DriveType.Network;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public DatabaseTransaction CreateTransaction(bool readOnly)
        {
            return new DatabaseTransaction(connection.BeginTransaction(new FbTransactionOptions
            {
                TransactionBehavior = readOnly ? FbTransactionBehavior.Read | FbTransactionBehavior.Concurrency : FbTransactionBehavior.Write | FbTransactionBehavior.Concurrency
            }));
        }

        public FbCommand CreateCommand(DatabaseTransaction transaction)
        {
            return new FbCommand { Connection = connection, Transaction = transaction.Transaction };
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }

    internal sealed class DatabaseTransaction : IDisposable
    {
        public DatabaseTransaction(FbTransaction transaction)
        {
            Transaction = transaction;
        }

        public FbTransaction Transaction { get; private set; }

        public void Commit()
        {
            Transaction.Commit();
        }

        public void Dispose()
        {
            Transaction.Dispose();
        }
    }
}
