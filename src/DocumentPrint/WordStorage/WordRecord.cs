/*
 * Holds one word row (its own id, an FUWID link and its text) and moves it between the shared
 * SQLite connection and memory. One of the Load methods opens a data reader kept in a field.
 * ReadNext then copies each row into the fields, and CloseReader ends the scan. Save writes the
 * current fields back, choosing an insert or an update from the new-record flag. GetWordCount also
 * reuses the reader field, while DeleteById and ClearById run direct commands.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace DocumentPrint.WordStorage
{
    internal class WordRecord
    {
        /// <summary>
        /// Decides in Save whether a new row is added (true) or an existing row is fetched by
        /// wordId and changed (false).
        /// </summary>
        private bool isNewRecord;
        private int wordId;
        private int fuwId;
        private string wordText;
        /// <summary>
        /// Shared by every Load method, ReadNext, CloseReader and GetWordCount, so it holds only
        /// the most recent query's results.
        /// </summary>
        private SQLiteDataReader reader;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WordRecord()
        {
            // Starts the text as empty rather than null, so WordText has a value before any row is
            // read.
            wordText = "";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetIsNewRecord()
        {
            return isNewRecord;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetIsNewRecord(bool value)
        {
            isNewRecord = value;
        }

        public int WordID
        {
            get { return wordId; }
            set { wordId = value; }
        }

        public int FUWID
        {
            get { return fuwId; }
            set { fuwId = value; }
        }

        public string WordText
        {
            get { return wordText; }
            set { wordText = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ReadNext()
        {
            int num = 0;
            if (reader.Read())
            {
                // Columns are found by name on each call, so the order of columns in the query
                // does not matter.
                num = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(8048));
                wordId = reader.GetInt32(num);
                num = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(8064));
                fuwId = reader.GetInt32(num);
                num = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(8078));
                wordText = reader.GetString(num);
                return true;
            }
            else
            {
                return false;
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Save()
        {
            string text = "";
            if (isNewRecord)
            {
                text = ResourceStrings.StringTable.gUFqCGlKTp(8098);
            }
            else
            {
                // The existing-row query appends wordId as text, so with wordId 42 it ends in "42"
                // and is meant to match that row.
                text = ResourceStrings.StringTable.gUFqCGlKTp(8144) + wordId.ToString();
            }
            SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(new SQLiteCommand(App.Connection)
            {
                CommandText = text
            });
            dataAdapter.InsertCommand = new SQLiteCommand(ResourceStrings.StringTable.gUFqCGlKTp(8218), App.Connection);
            // The fourth argument is the source column. On Update, each parameter takes its value
            // from that DataRow column, so the same three columns feed both commands.
            dataAdapter.InsertCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(8384), DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(8048));
            dataAdapter.InsertCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(8402), DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(8064));
            dataAdapter.InsertCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(8418), DbType.String, 255, ResourceStrings.StringTable.gUFqCGlKTp(8078));
            dataAdapter.UpdateCommand = new SQLiteCommand(ResourceStrings.StringTable.gUFqCGlKTp(8440), App.Connection);
            dataAdapter.UpdateCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(8384), DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(8048));
            dataAdapter.UpdateCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(8402), DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(8064));
            dataAdapter.UpdateCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(8418), DbType.String, 255, ResourceStrings.StringTable.gUFqCGlKTp(8078));
            DataSet dataSet = new DataSet(ResourceStrings.StringTable.gUFqCGlKTp(8588));
            dataAdapter.Fill(dataSet);
            // Only the first table is used. Updating an existing record reads Rows[0], so the
            // select must return at least one row.
            DataTable dataTable = dataSet.Tables[0];

            DataRow dataRow;
            if (isNewRecord)
            {
                // The new row is added before its columns are set. It stays in the Added state, so
                // Update inserts it.
                dataRow = dataTable.NewRow();
                dataTable.Rows.Add(dataRow);
                // Only new rows get their id assigned, so an existing row's id column is never
                // changed.
                dataRow[ResourceStrings.StringTable.gUFqCGlKTp(8048)] = wordId;
            }
            else
            {
                dataRow = dataTable.Rows[0];
            }
            dataRow[ResourceStrings.StringTable.gUFqCGlKTp(8064)] = fuwId;
            dataRow[ResourceStrings.StringTable.gUFqCGlKTp(8078)] = wordText;
            dataAdapter.Update(dataSet);
            return true;

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CloseReader()
        {
            if (!reader.IsClosed)
            {
                reader.Close();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadAll()
        {
            string commandText = ResourceStrings.StringTable.gUFqCGlKTp(8604);
            SQLiteCommand cmd = new SQLiteCommand(App.Connection) { CommandText = commandText };
            this.reader = cmd.ExecuteReader();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadAfterId(int FUWID)
        {
            // Shares its query prefix with LoadFromId. It then adds a further suffix after the id,
            // so FUWID 5 gives prefix + "5" + suffix.
            string commandText = ResourceStrings.StringTable.gUFqCGlKTp(8682) + FUWID.ToString() + ResourceStrings.StringTable.gUFqCGlKTp(8754);
            SQLiteCommand cmd = new SQLiteCommand(App.Connection) { CommandText = commandText };
            this.reader = cmd.ExecuteReader();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadFromId(int FUWID)
        {
            string commandText = ResourceStrings.StringTable.gUFqCGlKTp(8682) + FUWID.ToString();
            SQLiteCommand cmd = new SQLiteCommand(App.Connection) { CommandText = commandText };
            this.reader = cmd.ExecuteReader();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetWordCount()
        {
            int result = 0;
            int ordinal = 0;
            string commandText = ResourceStrings.StringTable.gUFqCGlKTp(8790);
            SQLiteCommand cmd = new SQLiteCommand(App.Connection) { CommandText = commandText };
            this.reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(7028));
                if (!reader.IsDBNull(ordinal))
                {
                    result = reader.GetInt32(ordinal);
                }
            }
            reader.Close();
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int DeleteById(int DocumentID)
        {
            string commandText = ResourceStrings.StringTable.gUFqCGlKTp(8874) + DocumentID.ToString();
            SQLiteCommand cmd = new SQLiteCommand(App.Connection) { CommandText = commandText };
            // Returns the number of rows the database reports as affected, which is 0 when nothing
            // matched.
            return cmd.ExecuteNonQuery();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ClearById(int FUWID)
        {
            // Like DeleteById, but the id goes into a different command. It returns the affected
            // row count.
            string commandText = ResourceStrings.StringTable.gUFqCGlKTp(8944) + FUWID.ToString();
            SQLiteCommand cmd = new SQLiteCommand(App.Connection) { CommandText = commandText };
            return cmd.ExecuteNonQuery();
        }
    }
}
