using System;
using System.Data;
using BusinessRules;
using Common;
using Npgsql;

namespace DataAccess
{
    /// <summary>
    /// DataBase encapsulates the connection to the PostgreSQL database (Settings.connectionString)
    /// and the reading and saving of DataSets through it
    /// </summary>
    public class DataBase
    {
        #region Connection
        /// <summary>
        /// Returns an open connection; the caller disposes it
        /// </summary>
        public IDbConnection GetConnection()
        {
            NpgsqlConnection connection = new NpgsqlConnection(Settings.connectionString);
            connection.Open();
            return connection;
        }
        #endregion

        #region Execute methods
        public DataSet ExecuteDataset(IDbConnection connection, CommandType commandType, string commandText)
        {
            DataSet dataSet = new DataSet();
            using (IDbCommand command = createCommand(connection, null, commandText))
            {
                command.CommandType = commandType;
                new NpgsqlDataAdapter((NpgsqlCommand)command).Fill(dataSet);
            }
            return dataSet;
        }

        /// <returns>the first value of the first row, null when there is no row</returns>
        public object ExecuteScalar(IDbConnection connection, CommandType commandType, string commandText)
        {
            return scalar(connection, null, commandType, commandText);
        }

        /// <returns>the first value of the first row, read inside tran; null when there is no row</returns>
        public object ExecuteScalar(IDbTransaction tran, CommandType commandType, string commandText)
        {
            return scalar(tran.Connection, tran, commandType, commandText);
        }

        /// <summary>
        /// Runs a query whose values are bound as @p0, @p1 ... inside tran, or on a connection
        /// of its own when tran is null
        /// </summary>
        internal object executeScalar(IDbTransaction tran, string commandText, params object[] values)
        {
            if (tran != null)
                return scalar(tran.Connection, tran, CommandType.Text, commandText, values);
            using (IDbConnection connection = GetConnection())
            {
                return scalar(connection, null, CommandType.Text, commandText, values);
            }
        }

        /// <summary>
        /// Fills a new DataSet from a query whose values are bound as @p0, @p1 ...
        /// </summary>
        internal DataSet executeDataset(string commandText, params object[] values)
        {
            DataSet dataSet = new DataSet();
            using (IDbConnection connection = GetConnection())
            {
                using (IDbCommand command = createCommand(connection, null, commandText, values))
                {
                    new NpgsqlDataAdapter((NpgsqlCommand)command).Fill(dataSet);
                }
            }
            return dataSet;
        }
        #endregion

        #region FillDatasetByID
        /// <summary>
        /// Every table of the DataSet that has the column idColumn gets its rows with that id, as
        /// unchanged rows
        /// </summary>
        public void FillDatasetByID(DataSet ds, IDbConnection connection, string idColumn, string id)
        {
            foreach (DataTable table in ds.Tables)
            {
                if (table.Columns.Contains(idColumn))
                {
                    string commandText = "SELECT * FROM " + table.TableName + " WHERE " + idColumn + " = @p0";
                    using (IDbCommand command = createCommand(connection, null, commandText, id))
                    {
                        NpgsqlDataAdapter adapter = new NpgsqlDataAdapter((NpgsqlCommand)command);
                        adapter.MissingSchemaAction = MissingSchemaAction.Ignore;
                        adapter.Fill(table);
                    }
                }
            }
        }
        #endregion

        #region Saving
        /// <summary>
        /// Readies the rows to be saved: added rows with an empty TNo get the TNo of this save,
        /// a value that sorts after the TNo of every earlier save
        /// </summary>
        public void prepareDsForUpdation(DataSet ds, string masterTable, EntryEnum entry)
        {
            string tNo = DateTime.UtcNow.Ticks.ToString("D19");
            foreach (DataTable table in ds.Tables)
            {
                if (!table.Columns.Contains("TNo"))
                    continue;
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Added && row["TNo"].ToString() == string.Empty)
                        row["TNo"] = tNo;
                }
            }
        }

        /// <summary>
        /// The transaction log: one LogMast row for this save. It goes into the DataSet's LogMast
        /// table when there is one (UpdateDataset saves it), else it is written through tran.
        /// </summary>
        public void TrackUpdate(DataSet ds, EntryEnum entry, IDbTransaction tran, string masterTable, string idColumn)
        {
            object[] values = { BusinessHelper.NewPrimaryID("LogMast"), masterTable,
                                ds.Tables[masterTable].Rows[0][idColumn].ToString(), (short)entry, DateTime.Now };
            if (ds.Tables.Contains("LogMast"))
            {
                ds.Tables["LogMast"].Clear();
                ds.Tables["LogMast"].Rows.Add(values);
                return;
            }
            executeScalar(tran, "INSERT INTO LogMast (LogMastId, TblName, RecId, Entry, LogDt) VALUES (@p0, @p1, @p2, @p3, @p4)", values);
        }

        /// <summary>
        /// Writes the pending rows of every table through tran: added rows are inserted, modified
        /// rows updated and deleted rows deleted, by the table's primary key
        /// </summary>
        public void UpdateDataset(DataSet ds, EntryEnum entry, IDbTransaction tran, string masterTable, string idColumn)
        {
            foreach (DataTable table in ds.Tables)
            {
                string key = table.PrimaryKey[0].ColumnName;
                string[] columns = new string[table.Columns.Count];
                string[] names = new string[table.Columns.Count];
                for (int i = 0; i < columns.Length; i++)
                {
                    columns[i] = table.Columns[i].ColumnName;
                    names[i] = "@p" + i;
                }
                foreach (DataRow row in table.Rows)
                {
                    switch (row.RowState)
                    {
                        case DataRowState.Added:
                            executeScalar(tran, "INSERT INTO " + table.TableName + " (" + string.Join(", ", columns)
                                + ") VALUES (" + string.Join(", ", names) + ")", row.ItemArray);
                            break;
                        case DataRowState.Modified:
                            object[] values = new object[columns.Length + 1];
                            row.ItemArray.CopyTo(values, 0);
                            values[columns.Length] = row[key, DataRowVersion.Original];
                            string[] sets = new string[columns.Length];
                            for (int i = 0; i < columns.Length; i++)
                                sets[i] = columns[i] + " = " + names[i];
                            executeScalar(tran, "UPDATE " + table.TableName + " SET " + string.Join(", ", sets)
                                + " WHERE " + key + " = @p" + columns.Length, values);
                            break;
                        case DataRowState.Deleted:
                            executeScalar(tran, "DELETE FROM " + table.TableName + " WHERE " + key + " = @p0",
                                row[key, DataRowVersion.Original]);
                            break;
                    }
                }
                table.AcceptChanges();
            }
        }

        /// <summary>
        /// Post any updation without UPDATE/DELETE flags: the pending rows are saved in a
        /// transaction of their own, with no log row
        /// </summary>
        public void postanyway(DataSet ds, EntryEnum entry)
        {
            using (IDbConnection connection = GetConnection())
            {
                using (IDbTransaction tran = connection.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    UpdateDataset(ds, entry, tran, null, null);
                    tran.Commit();
                }
            }
        }
        #endregion

        #region Private helper methods
        private object scalar(IDbConnection connection, IDbTransaction tran, CommandType commandType, string commandText, params object[] values)
        {
            using (IDbCommand command = createCommand(connection, tran, commandText, values))
            {
                command.CommandType = commandType;
                return command.ExecuteScalar();
            }
        }

        private IDbCommand createCommand(IDbConnection connection, IDbTransaction tran, string commandText, params object[] values)
        {
            IDbCommand command = connection.CreateCommand();
            command.Transaction = tran;
            command.CommandText = commandText;
            for (int i = 0; i < values.Length; i++)
            {
                IDbDataParameter parameter = command.CreateParameter();
                parameter.ParameterName = "p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }
        #endregion
    }
}
