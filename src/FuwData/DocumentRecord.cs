/*
 * Maps a table row to an id and a name, reading and writing it through the shared App.Connection
 * with SQLite. All SQL text and column names come from ResourceStrings.StringTable. One reader
 * field is shared by several methods. OpenAllRecords or OpenById creates it, ReadNext steps
 * through it, and CloseReader ends it. CountRecords and ReadMaxId also assign that field and close
 * it, so they should not run while rows are being read. Save inserts or updates the current values
 * through a DataSet, depending on the new-record flag.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace FuwData
{
    using DocumentPrint;

    class DocumentRecord
    {
        public DocumentRecord()
        {
            // Starts the name as empty rather than null, so Save can store it even if it was never
            // set.
            fuwName = "";
        }

        /// <summary>
        /// Defaults to false, so Save updates an existing row unless SetIsNew(true) was called.
        /// </summary>
        private bool isNew;
        public bool GetIsNew()
        {
            return isNew;
        }
        public void SetIsNew(bool o)
        {
            isNew = o;
        }
        private int fuwId;
        public int FUWID
        {
            get { return fuwId; }
            set { fuwId = value; }
        }
        private string fuwName;
        public string FUWName
        {
            get { return fuwName; }
            set { fuwName = value; }
        }

        private SQLiteDataReader reader;
        /// <summary>
        /// Needs OpenAllRecords or OpenById to have run first. On each call it advances one row and
        /// copies that row's id and name into the fields. It returns false once no rows are left,
        /// and then the fields keep their last values.
        /// </summary>
        public bool ReadNext()
        {
            int ord = 0;
            if (reader.Read())
            {
                ord = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(8064));
                fuwId = reader.GetInt32(ord);
                ord = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(12506));
                fuwName = reader.GetString(ord);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills a DataSet with the selected rows, then changes one row. For a new record it adds a
        /// row and sets its id. Otherwise it takes the first returned row, so if the query for
        /// fuwId returns no row, this throws. The adapter's Update then sends an added row through
        /// InsertCommand and a changed row through UpdateCommand. It returns true whenever no
        /// exception occurs.
        /// </summary>
        public bool Save()
        {
            string strSql = "";

            if (isNew)
            {
                strSql = ResourceStrings.StringTable.gUFqCGlKTp(12524);
            }
            else
            {
                strSql = ResourceStrings.StringTable.gUFqCGlKTp(12568) + fuwId.ToString();
            }

            SQLiteDataAdapter dtAdapter = new SQLiteDataAdapter(new SQLiteCommand(App.Connection) { CommandText = strSql });
            dtAdapter.InsertCommand = new SQLiteCommand(ResourceStrings.StringTable.gUFqCGlKTp(12638), App.Connection);
            // Each parameter is tied to a source column, so the adapter fills it from the matching
            // DataRow field.
            dtAdapter.InsertCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(8402), DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(8064));
            dtAdapter.InsertCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(12764), DbType.String, 255, ResourceStrings.StringTable.gUFqCGlKTp(12506));
            dtAdapter.UpdateCommand = new SQLiteCommand(ResourceStrings.StringTable.gUFqCGlKTp(12784), App.Connection);
            dtAdapter.UpdateCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(8402), DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(8064));
            dtAdapter.UpdateCommand.Parameters.Add(ResourceStrings.StringTable.gUFqCGlKTp(12764), DbType.String, 255, ResourceStrings.StringTable.gUFqCGlKTp(12506));

            DataSet ds = new DataSet(ResourceStrings.StringTable.gUFqCGlKTp(12894));
            dtAdapter.Fill(ds);
            DataTable dt = ds.Tables[0];

            DataRow dr;

            if (isNew)
            {

                dr = dt.NewRow();
                dt.Rows.Add(dr);
                dr[ResourceStrings.StringTable.gUFqCGlKTp(8064)] = fuwId;
            }
            else
            {
                dr = dt.Rows[0];
            }

            dr[ResourceStrings.StringTable.gUFqCGlKTp(12506)] = fuwName;
            dtAdapter.Update(ds);

            return true;
        }

        /// <summary>
        /// Closes the reader only if it is open. It must not be called before a reader exists.
        /// </summary>
        public void CloseReader()
        {
            if (!reader.IsClosed)
            {
                reader.Close();
            }
        }

        #region READERFILL

        public void OpenAllRecords()
        {
            string strSql = ResourceStrings.StringTable.gUFqCGlKTp(12908);
            reader = new SQLiteCommand(App.Connection) { CommandText = strSql }.ExecuteReader();
        }

        /// <summary>
        /// Заполняет читалку только указанной записью.
        /// </summary>
        /// <param name="id">ID записи</param>
        public void OpenById(int id)
        {
            // Uses the same query prefix as Save uses for an existing record, with the id appended
            // as text.
            string strSql = ResourceStrings.StringTable.gUFqCGlKTp(12568) + id.ToString();
            reader = new SQLiteCommand(App.Connection) { CommandText = strSql }.ExecuteReader();
        }

        #endregion

        #region NEWNUMBER

        public int CountRecords()
        {
            int ret = 0;
            int ord = 0;

            string strSql = ResourceStrings.StringTable.gUFqCGlKTp(12982);
            reader = new SQLiteCommand(App.Connection) { CommandText = strSql }.ExecuteReader();

            // Returns 0 when the query gives no row or a NULL value.
            if (reader.Read())
            {
                ord = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(7028));
                if (!reader.IsDBNull(ord))
                {
                    ret = reader.GetInt32(ord);
                }
                else
                {
                    ret = 0;
                }
            }
            reader.Close();

            return ret;
        }

        public int ReadMaxId()
        {
            int ret = 0;
            int ord = 0;

            string strSql = ResourceStrings.StringTable.gUFqCGlKTp(13062);
            reader = new SQLiteCommand(App.Connection) { CommandText = strSql }.ExecuteReader();

            // Follows the same rule as CountRecords: no row or NULL gives 0. For example, an empty
            // result returns 0.
            if (reader.Read())
            {
                ord = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(13152));
                if (!reader.IsDBNull(ord))
                {
                    ret = reader.GetInt32(ord);
                }
                else
                {
                    ret = 0;
                }
            }
            reader.Close();

            return ret;
        }

        #endregion


        #region DELETE

        /// <summary>
        /// Runs two statements in order for the same id. The returned count covers only the rows
        /// affected by the second statement.
        /// </summary>
        public int DeleteById(int id)
        {
            string strSql = ResourceStrings.StringTable.gUFqCGlKTp(8944) + id.ToString();
            new SQLiteCommand(App.Connection) { CommandText = strSql }.ExecuteNonQuery();

            strSql = ResourceStrings.StringTable.gUFqCGlKTp(13172) + id.ToString();
            return new SQLiteCommand(App.Connection) { CommandText = strSql }.ExecuteNonQuery();
        }

        #endregion
    }
}
