// Stands in for Enterprise Library's data block base class Microsoft.Practices.EnterpriseLibrary.Data.Database:
// only the members the data layer calls (shared/ref/db.md 1.1). Commands are System.Data.SqlClient.SqlCommand;
// every Execute* goes through CommandRunner.Run.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        private readonly string connectionString;

        protected Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return new SqlCommand(query) { CommandType = CommandType.Text };
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return new SqlCommand(storedProcedureName) { CommandType = CommandType.StoredProcedure };
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, null, DataRowVersion.Default, value);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, ParameterDirection.Output, null, DataRowVersion.Default, null);
            command.Parameters[name].Size = size;
        }

        public void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction,
            string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            DbParameter parameter = command.CreateParameter();
            // The name is kept exactly as given, whereas Enterprise Library's SqlDatabase puts @
            // in front of a name that lacks it, so a caller of this stub has to write the @
            // itself.
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = direction;
            parameter.SourceColumn = sourceColumn ?? string.Empty;
            parameter.SourceVersion = sourceVersion;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        // SqlParameterCollection finds names ignoring case ("@recordCount" is read back as "@RecordCount").
        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        // The reader closes its connection when disposed, so output parameters can be read afterwards.
        public IDataReader ExecuteReader(DbCommand command)
        {
            return (IDataReader)CommandRunner.Run(connectionString, command, CommandRunner.Result.Reader);
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            return (int)CommandRunner.Run(connectionString, command, CommandRunner.Result.NonQuery);
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            return (DataSet)CommandRunner.Run(connectionString, command, CommandRunner.Result.DataSet);
        }

        public object ExecuteScalar(DbCommand command)
        {
            return CommandRunner.Run(connectionString, command, CommandRunner.Result.Scalar);
        }
    }
}
