// Stands in for SQL Server's side of SqlClient when DB.config's CMSConnection is a PostgreSQL connection string
// (it names a Host=): runs the SqlCommand the data layer built on the PostgreSQL stand-in (stubs/SqlServerStandIn)
// through Npgsql, its text rewritten by TSqlRewrite. A stored procedure is called as
// "select * from proc(name => @name, ..)" with its Input and InputOutput parameters; the stand-in's functions
// return InputOutput/Output values as columns of that row, copied back into the SqlCommand's parameters as
// boxed Int32, and result sets as refcursors, fetched in the same transaction. Such results, and those of a
// T-SQL batch run as PL/pgSQL, are read into a DataSet, so the connection is closed before a reader is handed
// back; any other reader closes its connection when it is disposed.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    internal static class PgRoute
    {
        internal static bool IsPostgres(string connectionString)
        {
            return Regex.IsMatch(connectionString ?? "", @"(^|;)\s*Host\s*=", RegexOptions.IgnoreCase);
        }

        internal static object Run(string connectionString, DbCommand command, CommandRunner.Result result)
        {
            var connection = new NpgsqlConnection(connectionString);
            connection.Open();
            bool handedOn = false;
            try
            {
                var pg = new NpgsqlCommand { Connection = connection };
                bool cursors = command.CommandType == CommandType.StoredProcedure;
                if (cursors)
                {
                    // The pager's and the trees' string parameters are pieces of T-SQL.
                    bool sqlPieces = Regex.IsMatch(command.CommandText, "_(DataBasePager|GetListTree)$", RegexOptions.IgnoreCase);
                    var arguments = new List<string>();
                    foreach (DbParameter p in command.Parameters)
                    {
                        if (p.Direction == ParameterDirection.Output) continue;
                        string name = p.ParameterName.TrimStart('@');
                        object value = sqlPieces && p.Value is string ? TSqlRewrite.Fragment((string)p.Value) : p.Value is float ? (double)(decimal)(float)p.Value : p.Value; // float (TimeLag) as the DbType.Double it is sent as
                        pg.Parameters.Add(new NpgsqlParameter(name, value ?? DBNull.Value) { DbType = p.DbType });
                        arguments.Add(name + " => @" + name);
                    }
                    pg.CommandText = "select * from " + command.CommandText + "(" + string.Join(", ", arguments) + ")";
                }
                else
                {
                    bool plpgsql;
                    string sql = TSqlRewrite.Command(command.CommandText, name => Literal(command.Parameters, name), out plpgsql);
                    if (plpgsql)
                    {
                        new NpgsqlCommand("create or replace function pg_temp.tsql_batch() returns setof refcursor language plpgsql as $tsql$\n"
                            + sql + "\n$tsql$", connection).ExecuteNonQuery();
                        pg.CommandText = "select * from pg_temp.tsql_batch()";
                        cursors = true;
                    }
                    else
                    {
                        pg.CommandText = sql;
                        foreach (DbParameter p in command.Parameters)
                            pg.Parameters.Add(new NpgsqlParameter(p.ParameterName.TrimStart('@'), p.Value ?? DBNull.Value) { DbType = p.DbType });
                    }
                }

                if (!cursors)
                {
                    switch (result)
                    {
                        case CommandRunner.Result.Reader:
                            IDataReader reader = pg.ExecuteReader(CommandBehavior.CloseConnection);
                            handedOn = true;
                            return reader;
                        case CommandRunner.Result.NonQuery:
                            return pg.ExecuteNonQuery();
                        case CommandRunner.Result.Scalar:
                            return pg.ExecuteScalar();
                        default:
                            var filled = new DataSet();
                            new NpgsqlDataAdapter(pg).Fill(filled);
                            NameColumnsAsWritten(filled, command.CommandText);
                            return filled;
                    }
                }

                DataSet dataSet = RunWithCursors(pg, command);
                switch (result)
                {
                    case CommandRunner.Result.Reader:
                        if (dataSet.Tables.Count == 0) dataSet.Tables.Add();
                        return dataSet.CreateDataReader();
                    case CommandRunner.Result.NonQuery:
                        return -1;
                    case CommandRunner.Result.Scalar:
                        return dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0 ? dataSet.Tables[0].Rows[0][0] : null;
                    default:
                        return dataSet;
                }
            }
            finally
            {
                if (!handedOn)
                    connection.Close();
            }
        }

        // Runs the call, copies its non-cursor columns to the command's output parameters, and fetches every
        // cursor it returned as one table of the DataSet, in order.
        private static DataSet RunWithCursors(NpgsqlCommand pg, DbCommand command)
        {
            var dataSet = new DataSet();
            using (NpgsqlTransaction transaction = pg.Connection.BeginTransaction())
            {
                var cursorNames = new List<string>();
                using (NpgsqlDataReader reader = pg.ExecuteReader())
                {
                    while (reader.Read())
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            if (reader.GetDataTypeName(i) == "refcursor")
                            {
                                if (!reader.IsDBNull(i)) cursorNames.Add(reader.GetString(i));
                                continue;
                            }
                            DbParameter parameter = command.Parameters.Cast<DbParameter>().FirstOrDefault(p => p.Direction != ParameterDirection.Input
                                && string.Equals(p.ParameterName.TrimStart('@'), reader.GetName(i), StringComparison.OrdinalIgnoreCase));
                            if (parameter != null)
                                parameter.Value = reader.IsDBNull(i) ? (object)DBNull.Value : Convert.ToInt32(reader.GetValue(i), CultureInfo.InvariantCulture);
                        }
                }
                if (cursorNames.Count > 0)
                {
                    string fetch = string.Join(";", cursorNames.Select(c => "fetch all from \"" + c.Replace("\"", "\"\"") + "\""));
                    new NpgsqlDataAdapter(new NpgsqlCommand(fetch, pg.Connection, transaction)).Fill(dataSet);
                }
                transaction.Commit();
            }
            return dataSet;
        }

        // PostgreSQL folds unquoted names to lower case; SQL Server names a column as the SQL spells it.
        private static void NameColumnsAsWritten(DataSet dataSet, string sql)
        {
            foreach (DataTable table in dataSet.Tables)
                foreach (DataColumn column in table.Columns)
                {
                    Match written = Regex.Match(sql, @"\b" + Regex.Escape(column.ColumnName) + @"\b", RegexOptions.IgnoreCase);
                    if (written.Success) column.ColumnName = written.Value;
                }
        }

        // A command parameter written as a PostgreSQL literal (for a batch run as PL/pgSQL); null if there is none.
        private static string Literal(DbParameterCollection parameters, string name)
        {
            DbParameter p = parameters.Cast<DbParameter>().FirstOrDefault(x => string.Equals(x.ParameterName, name, StringComparison.OrdinalIgnoreCase));
            if (p == null) return null;
            object v = p.Value;
            if (v == null || v is DBNull) return "null";
            if (v is bool) return (bool)v ? "true" : "false";
            if (v is DateTime) return "'" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            if (v is IFormattable && !(v is Enum)) return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
            return "'" + v.ToString().Replace("'", "''") + "'";
        }
    }
}
