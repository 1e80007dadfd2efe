// Stands in for the execution path of Enterprise Library's Database: the one place where a command
// meets a connection (open, run, hand back) for ExecuteReader, ExecuteNonQuery, ExecuteDataSet and ExecuteScalar.
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    internal static class CommandRunner
    {
        internal enum Result { Reader, NonQuery, DataSet, Scalar }

        // Returns an IDataReader (its connection closes when it is disposed), the rows affected (int),
        // a filled DataSet, or the first cell, as `result` asks. Output parameters are filled on the command.
        internal static object Run(string connectionString, DbCommand command, Result result)
        {
            // PostgreSQL route: see PgRoute.cs
            if (PgRoute.IsPostgres(connectionString)) return PgRoute.Run(connectionString, command, result);
            SqlConnection connection = new SqlConnection(connectionString);
            command.Connection = connection;
            connection.Open();
            bool handedOn = false;
            try
            {
                switch (result)
                {
                    case Result.Reader:
                        IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                        handedOn = true;
                        return reader;
                    case Result.NonQuery:
                        return command.ExecuteNonQuery();
                    case Result.Scalar:
                        return command.ExecuteScalar();
                    default:
                        DataSet dataSet = new DataSet();
                        new SqlDataAdapter((SqlCommand)command).Fill(dataSet);
                        return dataSet;
                }
            }
            finally
            {
                if (!handedOn)
                    connection.Close();
            }
        }
    }
}
