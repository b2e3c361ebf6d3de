/*
 * Maps one row of the PrintField table, a field placed on a print document with its position,
 * size, spacing, font, colour and default text, onto an object, and carries the table's queries.
 * Reading is two-step: one of the OpenReader methods runs a query into the shared m_Reader, then
 * each LoadFromReader call copies the next row into the fields until it returns false, and
 * CloseReader ends the pass. Save writes the current values back through a DataAdapter, inserting
 * or updating depending on the flag set with SetIsNew. The remaining methods run single
 * statements: maximum IDs, deletions, and registering a document in PrintDocument.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace App.DocumentFields
{
    /// <summary>
    /// All methods share one connection and one reader field, so an instance should run one query
    /// pass at a time; opening a new reader replaces the reference to the previous one.
    /// </summary>
    internal class DocumentFieldRecord
    {
        #region プロパティと変数の定義

        // ifNotExist=True -aの場合、追記専用なので、フィールドが存在しなくても、テーブルのフィールド定義まで取り込まなくてはいけない。
        bool m_ifNotExist;
        /// <summary>
        /// Reports the flag that decides Save's path: true inserts a new row, false updates the row
        /// whose FieldID matches.
        /// </summary>
        public bool GetIsNew()
        {
            return m_ifNotExist;
        }

        /// <summary>
        /// Must be set before Save; the flag defaults to false, so a freshly constructed record is
        /// treated as already stored.
        /// </summary>
        public void SetIsNew(bool o)
        {
            m_ifNotExist = o;
        }

        int m_FieldID;

        /// <summary>
        /// Primary key of the row, used in OpenReader, in the UPDATE's WHERE clause and as the
        /// inserted key for new records.
        /// </summary>
        public int FieldID
        {
            get
            {
                return m_FieldID;
            }
            set
            {
                m_FieldID = value;
            }
        }

        int m_DocumentID;

        /// <summary>
        /// Links the field to a PrintDocument row, which the joined readers filter and sort on and
        /// DeleteFields deletes by.
        /// </summary>
        public int DocumentID
        {
            get
            {
                return m_DocumentID;
            }
            set
            {
                m_DocumentID = value;
            }
        }

        string m_FieldName;

        public string FieldName
        {
            get
            {
                return m_FieldName;
            }
            set
            {
                m_FieldName = value;
            }
        }

        double m_Left;

        /// <summary>
        /// Position and size are stored as doubles in the table's own units; LoadFromReader and
        /// Save copy them without conversion.
        /// </summary>
        public double Left
        {
            get
            {
                return m_Left;
            }
            set
            {
                m_Left = value;
            }
        }

        double m_Top;

        public double Top
        {
            get
            {
                return m_Top;
            }
            set
            {
                m_Top = value;
            }
        }

        double m_Width;

        public double Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        double m_Height;

        public double Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                m_Height = value;
            }
        }

        bool m_WordWrap;

        /// <summary>
        /// Stored in the table as an integer, where only 1 reads back as true.
        /// </summary>
        public bool WordWrap
        {
            get
            {
                return m_WordWrap;
            }
            set
            {
                m_WordWrap = value;
            }
        }

        double m_RowSpacing;

        public double RowSpacing
        {
            get
            {
                return m_RowSpacing;
            }
            set
            {
                m_RowSpacing = value;
            }
        }

        double m_WordSpacing;

        public double WordSpacing
        {
            get
            {
                return m_WordSpacing;
            }
            set
            {
                m_WordSpacing = value;
            }
        }

        string m_DefaultValue;

        public string DefaultValue
        {
            get
            {
                return m_DefaultValue;
            }
            set
            {
                m_DefaultValue = value;
            }
        }

        bool m_EditHidden;

        public bool EditHidden
        {
            get
            {
                return m_EditHidden;
            }
            set
            {
                m_EditHidden = value;
            }
        }

        int m_FUWID;

        /// <summary>
        /// Stored and loaded as the integer column of the same name.
        /// </summary>
        public int FUWID
        {
            get
            {
                return m_FUWID;
            }
            set
            {
                m_FUWID = value;
            }
        }

        string m_FontName;

        public string FontName
        {
            get
            {
                return m_FontName;
            }
            set
            {
                m_FontName = value;
            }
        }

        double m_FontSize;

        public double FontSize
        {
            get
            {
                return m_FontSize;
            }
            set
            {
                m_FontSize = value;
            }
        }

        bool m_FontItalic;

        public bool FontItalic
        {
            get
            {
                return m_FontItalic;
            }
            set
            {
                m_FontItalic = value;
            }
        }

        bool m_FontBold;

        public bool FontBold
        {
            get
            {
                return m_FontBold;
            }
            set
            {
                m_FontBold = value;
            }
        }

        string m_ForeColor;

        /// <summary>
        /// Saved through a parameter declared with size 16, unlike the 255 of the other text
        /// columns.
        /// </summary>
        public string ForeColor
        {
            get
            {
                return m_ForeColor;
            }
            set
            {
                m_ForeColor = value;
            }
        }

        int m_BondFieldID;

        /// <summary>
        /// DeleteField removes every row whose BondFieldID equals the given value, so fields
        /// sharing this value are deleted together.
        /// </summary>
        public int BondFieldID
        {
            get
            {
                return m_BondFieldID;
            }
            set
            {
                m_BondFieldID = value;
            }
        }

        SQLiteConnection m_Connection;

        /// <summary>
        /// Initially the application-wide connection taken in the constructor; SetConnection
        /// replaces it for all later queries on this instance.
        /// </summary>
        public SQLiteConnection GetConnection()
        {
            return m_Connection;
        }

        public void SetConnection(SQLiteConnection o)
        {
            m_Connection = o;
        }

        /// <summary>
        /// Holds the reader opened by the OpenReader methods and by the max-ID queries;
        /// LoadFromReader and CloseReader require it to be open.
        /// </summary>
        SQLiteDataReader m_Reader;

        #endregion

        /// <summary>
        /// Text fields start empty rather than null and the font name gets a fixed default, so a
        /// record saved without loading still writes non-null strings.
        /// </summary>
        public DocumentFieldRecord()
        {
            m_FieldName = "";
            m_DefaultValue = "";
            m_FontName = "MS Gothic";
            m_ForeColor = "";
            m_Connection = DocumentPrint.App.Connection;
        }

        // 【Read】
        public bool LoadFromReader()
        {
            int o = 0;
            // Read advances one row; the caller loops until this returns false, which also happens
            // at once when the query matched nothing.
            if (m_Reader.Read())
            {
                // Columns are looked up by name, so the code does not depend on column order in
                // SELECT * or PrintField.* results.
                o = m_Reader.GetOrdinal("FieldID");
                m_FieldID = m_Reader.GetInt32(o);
                o = m_Reader.GetOrdinal("DocumentID");
                m_DocumentID = m_Reader.GetInt32(o);
                o = m_Reader.GetOrdinal("FieldName");
                m_FieldName = m_Reader.GetString(o);
                o = m_Reader.GetOrdinal("Left");
                m_Left = m_Reader.GetDouble(o);
                o = m_Reader.GetOrdinal("Top");
                m_Top = m_Reader.GetDouble(o);
                o = m_Reader.GetOrdinal("Width");
                m_Width = m_Reader.GetDouble(o);
                o = m_Reader.GetOrdinal("Height");
                m_Height = m_Reader.GetDouble(o);
                o = m_Reader.GetOrdinal("WordWrap");
                // Integer flags map to booleans by equality with 1: 0, 2 or -1 all become false.
                m_WordWrap = (m_Reader.GetInt32(o) == 1) ? true : false;
                o = m_Reader.GetOrdinal("RowSpacing");
                m_RowSpacing = m_Reader.GetDouble(o);
                o = m_Reader.GetOrdinal("WordSpacing");
                m_WordSpacing = m_Reader.GetDouble(o);
                o = m_Reader.GetOrdinal("FontName");
                m_FontName = m_Reader.GetString(o);
                o = m_Reader.GetOrdinal("FontSize");
                m_FontSize = m_Reader.GetDouble(o);
                o = m_Reader.GetOrdinal("FontItalic");
                m_FontItalic = (m_Reader.GetInt32(o) == 1) ? true : false;
                o = m_Reader.GetOrdinal("FontBold");
                m_FontBold = (m_Reader.GetInt32(o) == 1) ? true : false;
                o = m_Reader.GetOrdinal("ForeColor");
                m_ForeColor = m_Reader.GetString(o);
                o = m_Reader.GetOrdinal("DefaultValue");
                m_DefaultValue = m_Reader.GetString(o);
                o = m_Reader.GetOrdinal("EditHidden");
                m_EditHidden = (m_Reader.GetInt32(o) == 1) ? true : false;
                o = m_Reader.GetOrdinal("FUWID");
                m_FUWID = m_Reader.GetInt32(o);
                o = m_Reader.GetOrdinal("BondFieldID");
                m_BondFieldID = m_Reader.GetInt32(o);
                return true;
            }
            // No row left, so the previous values in the fields are kept unchanged.
            return false;
        }



        // 【Write】
        public bool Save()
        {
            string SQL = "";
            // For a new record the whole table is filled so the DataTable gets its columns even
            // when PrintField is empty; only the added row is written back.
            if (m_ifNotExist)
            {
                SQL = "SELECT * FROM PrintField"; // 空もしくは存在するかわからないので、全部とる。
            }
            else
            {
                SQL = "SELECT * FROM PrintField WHERE FieldID = @FieldID";
            }

            // The adapter uses the SELECT to build the DataTable and the insert and update
            // commands below to write rows back according to each row's state.
            SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(new SQLiteCommand() { CommandText = SQL, Connection = m_Connection });
            if (m_ifNotExist == false)
            {
                // The @FieldID parameter exists only in the filtered query, so it is added only on
                // the update path.
                dataAdapter.SelectCommand.Parameters.AddWithValue("@FieldID", m_FieldID);
            }
            dataAdapter.InsertCommand = new SQLiteCommand("INSERT INTO PrintField(FieldID, FieldName, DocumentID, Left, Top, Width, Height, WordWrap, RowSpacing, WordSpacing, DefaultValue, EditHidden, FUWID, FontName, FontSize, FontItalic, FontBold, ForeColor, BondFieldID) values(@FieldID, @FieldName, @DocumentID, @Left, @Top, @Width, @Height, @WordWrap, @RowSpacing, @WordSpacing, @DefaultValue, @EditHidden, @FUWID, @FontName, @FontSize, @FontItalic, @FontBold, @ForeColor, @BondFieldID)", m_Connection);  // Insert発行に必要な情報を渡してやる

            // Each parameter names a source column, so at Update the adapter copies that DataRow
            // column into the parameter.
            dataAdapter.InsertCommand.Parameters.Add("@FieldID", DbType.Int32, 4, "FieldID");
            dataAdapter.InsertCommand.Parameters.Add("@FieldName", DbType.String, 255, "FieldName");
            dataAdapter.InsertCommand.Parameters.Add("@DocumentID", DbType.Int32, 4, "DocumentID");
            dataAdapter.InsertCommand.Parameters.Add("@Left", DbType.Double, 8, "Left");
            dataAdapter.InsertCommand.Parameters.Add("@Top", DbType.Double, 8, "Top");
            dataAdapter.InsertCommand.Parameters.Add("@Width", DbType.Double, 8, "Width");
            dataAdapter.InsertCommand.Parameters.Add("@Height", DbType.Double, 8, "Height");
            dataAdapter.InsertCommand.Parameters.Add("@WordWrap", DbType.Int32, 4, "WordWrap");
            dataAdapter.InsertCommand.Parameters.Add("@RowSpacing", DbType.Double, 8, "RowSpacing");
            dataAdapter.InsertCommand.Parameters.Add("@WordSpacing", DbType.Double, 8, "WordSpacing");
            dataAdapter.InsertCommand.Parameters.Add("@DefaultValue", DbType.String, 255, "DefaultValue");
            dataAdapter.InsertCommand.Parameters.Add("@EditHidden", DbType.Int32, 4, "EditHidden");
            dataAdapter.InsertCommand.Parameters.Add("@FUWID", DbType.Int32, 4, "FUWID");
            dataAdapter.InsertCommand.Parameters.Add("@FontName", DbType.String, 255, "FontName");
            dataAdapter.InsertCommand.Parameters.Add("@FontSize", DbType.Double, 8, "FontSize");
            dataAdapter.InsertCommand.Parameters.Add("@FontItalic", DbType.Int32, 4, "FontItalic");
            dataAdapter.InsertCommand.Parameters.Add("@FontBold", DbType.Int32, 4, "FontBold");
            dataAdapter.InsertCommand.Parameters.Add("@ForeColor", DbType.String, 16, "ForeColor");
            dataAdapter.InsertCommand.Parameters.Add("@BondFieldID", DbType.Int32, 4, "BondFieldID");

            // FieldID appears both in SET and in WHERE; since the existing path never changes
            // FieldID in the row, the WHERE still matches the stored key. For example, with
            // FieldID 12 the statement ends WHERE FieldID = 12 and rewrites the other columns.
            dataAdapter.UpdateCommand = new SQLiteCommand("UPDATE PrintField SET FieldID = @FieldID, FieldName = @FieldName, DocumentID = @DocumentID, Left = @Left, Top = @Top, Width = @Width, Height = @Height, WordWrap = @WordWrap, RowSpacing = @RowSpacing, WordSpacing = @WordSpacing, DefaultValue = @DefaultValue, EditHidden = @EditHidden, FUWID = @FUWID, FontName = @FontName, FontSize = @FontSize, FontItalic = @FontItalic, FontBold = @FontBold, ForeColor = @ForeColor, BondFieldID = @BondFieldID WHERE FieldID = @FieldID", m_Connection);  // Update発行に必要な情報を渡してやる

            dataAdapter.UpdateCommand.Parameters.Add("@FieldID", DbType.Int32, 4, "FieldID");
            dataAdapter.UpdateCommand.Parameters.Add("@FieldName", DbType.String, 255, "FieldName");
            dataAdapter.UpdateCommand.Parameters.Add("@DocumentID", DbType.Int32, 4, "DocumentID");
            dataAdapter.UpdateCommand.Parameters.Add("@Left", DbType.Double, 8, "Left");
            dataAdapter.UpdateCommand.Parameters.Add("@Top", DbType.Double, 8, "Top");
            dataAdapter.UpdateCommand.Parameters.Add("@Width", DbType.Double, 8, "Width");
            dataAdapter.UpdateCommand.Parameters.Add("@Height", DbType.Double, 8, "Height");
            dataAdapter.UpdateCommand.Parameters.Add("@WordWrap", DbType.Int32, 4, "WordWrap");
            dataAdapter.UpdateCommand.Parameters.Add("@RowSpacing", DbType.Double, 8, "RowSpacing");
            dataAdapter.UpdateCommand.Parameters.Add("@WordSpacing", DbType.Double, 8, "WordSpacing");
            dataAdapter.UpdateCommand.Parameters.Add("@DefaultValue", DbType.String, 255, "DefaultValue");
            dataAdapter.UpdateCommand.Parameters.Add("@EditHidden", DbType.Int32, 4, "EditHidden");
            dataAdapter.UpdateCommand.Parameters.Add("@FUWID", DbType.Int32, 4, "FUWID");
            dataAdapter.UpdateCommand.Parameters.Add("@FontName", DbType.String, 255, "FontName");
            dataAdapter.UpdateCommand.Parameters.Add("@FontSize", DbType.Double, 8, "FontSize");
            dataAdapter.UpdateCommand.Parameters.Add("@FontItalic", DbType.Int32, 4, "FontItalic");
            dataAdapter.UpdateCommand.Parameters.Add("@FontBold", DbType.Int32, 4, "FontBold");
            dataAdapter.UpdateCommand.Parameters.Add("@ForeColor", DbType.String, 16, "ForeColor");
            dataAdapter.UpdateCommand.Parameters.Add("@BondFieldID", DbType.Int32, 4, "BondFieldID");

            System.Data.DataSet ds = new DataSet("EXPORTDATA");
            // Fill creates one table holding the selected rows; on the update path it has one row
            // if FieldID exists, none otherwise.
            dataAdapter.Fill(ds);

            DataTable tbl = ds.Tables[0];

            DataRow r = null;
            if (m_ifNotExist)
            {
                // The row is added before its values are set, leaving it in the Added state so
                // Update issues the INSERT.
                r = tbl.NewRow();
                tbl.Rows.Add(r);
                // FieldID is only written for new rows; an existing row keeps the key it was read
                // with.
                r["FieldID"] = this.FieldID;
            }
            else
            {
                // Requires a stored row with this FieldID; with an empty result this indexer
                // throws instead of returning false.
                r = tbl.Rows[0];
            }

            r["FieldName"] = this.FieldName;
            r["DocumentID"] = this.DocumentID;
            r["Left"] = this.Left;
            r["Top"] = this.Top;
            r["Width"] = this.Width;
            r["Height"] = this.Height;
            // Booleans go into the row as bool values; the insert and update parameters are
            // declared as Int32 for these columns.
            r["WordWrap"] = this.WordWrap;
            r["RowSpacing"] = this.RowSpacing;
            r["WordSpacing"] = this.WordSpacing;
            r["DefaultValue"] = this.DefaultValue;
            r["EditHidden"] = this.EditHidden;
            r["FUWID"] = this.FUWID;
            r["FontName"] = this.FontName;
            r["FontSize"] = this.FontSize;
            r["FontItalic"] = this.FontItalic;
            r["FontBold"] = this.FontBold;
            r["ForeColor"] = this.ForeColor;
            r["BondFieldID"] = this.BondFieldID;

            // Sends only changed rows: one INSERT for a new record or one UPDATE for an existing
            // one. Failures come back as exceptions, so the method returns true whenever it gets
            // past this call.
            dataAdapter.Update(ds);
            return true;
        }



        #region 条件付き検索
        public void CloseReader()
        {
            // Requires that an Open method ran first; a reader already closed, for example by a
            // max-ID query, is left alone.
            if (m_Reader.IsClosed == false)
                m_Reader.Close();
        }

        // ブック(DocumentID：BookID)で絞り込む
        public void OpenReaderByBookId(int o) {
            // The join drops fields whose document has Deleted = 1, and also those whose Deleted
            // is NULL, since that comparison is not true for NULL. Ordering by DocumentID then Top
            // lets LoadFromReader return each document's fields together, from the top of the page
            // down.
            string SQL = "SELECT PrintField.* FROM PrintField INNER JOIN PrintDocument ON PrintField.DocumentID = PrintDocument.DocumentID WHERE PrintDocument.BookID = @ID AND PrintDocument.Deleted!=1 ORDER BY PrintField.DocumentID, PrintField.Top";
            SQLiteCommand command = new SQLiteCommand(m_Connection) { CommandText = SQL };
            command.Parameters.AddWithValue("@ID", o);
            m_Reader = command.ExecuteReader();
        }

        // DocumentID(伝票)で絞り込む
        public void OpenReaderByDocumentId(int o)
        {
            // Same join and filter as the book query, limited to one document, so fields of a
            // deleted or unregistered document are not returned.
            string SQL = "SELECT PrintField.* FROM PrintField INNER JOIN PrintDocument ON PrintField.DocumentID = PrintDocument.DocumentID WHERE PrintDocument.DocumentID = @ID AND PrintDocument.Deleted!=1 ORDER BY PrintField.DocumentID, PrintField.Top";
            SQLiteCommand command = new SQLiteCommand(m_Connection) { CommandText = SQL };
            command.Parameters.AddWithValue("@ID", o);
            m_Reader = command.ExecuteReader();
        }

        // Enters the document in PrintDocument, which OpenReaderByDocumentId reads fields through;
        // a document already there stays as it is.
        public void InsertDocument(int o)
        {
            SQLiteCommand command = new SQLiteCommand("INSERT OR IGNORE INTO PrintDocument (DocumentID) VALUES (@ID)", m_Connection);
            command.Parameters.AddWithValue("@ID", o);
            command.ExecuteNonQuery();
        }

        // FieldIDで絞り込む
        public void OpenReader(int o)
        {
            // No join here, so the field is returned even when its document is marked deleted or
            // missing from PrintDocument.
            string SQL = "SELECT * FROM PrintField WHERE FieldID = @FieldID";
            SQLiteCommand command = new SQLiteCommand(m_Connection) { CommandText = SQL };
            command.Parameters.AddWithValue("@FieldID", o);
            m_Reader = command.ExecuteReader();
        }
        #endregion
        #region 関数

        // 定義されているFieldIDの最大値を取得
        public int GetMaxFieldId()
        {
            // Defaults to 0, which is what an empty table yields.
            int n = 0;
            int i = 0;

            // 最大値を取得
            string SQL = "SELECT MAX(FieldID) AS res FROM PrintField";
            // This replaces m_Reader, so it should not be called while a LoadFromReader loop is
            // still using an open reader.
            m_Reader = new SQLiteCommand(m_Connection) { CommandText = SQL }.ExecuteReader();
            if (m_Reader.Read())
            {
                i = m_Reader.GetOrdinal("res");
                // MAX over no rows returns one row holding NULL, not zero rows, so the NULL check
                // is what turns an empty table into 0. With FieldIDs 3 and 7 the result is 7.
                if (m_Reader.IsDBNull(i) == false)
                {
                    n = m_Reader.GetInt32(i);
                }
            }
            // Closed here so the reader field is not left with an open statement after the value
            // is taken.
            m_Reader.Close();

            return n;
        }

        // DocumentIDの最大値を取得
        public int GetMaxDocumentId()
        {
            int n = 0;
            int i = 0;

            // 最大値を取得
            string SQL = "SELECT MAX(DocumentID) AS res FROM PrintField";
            m_Reader = new SQLiteCommand(m_Connection) { CommandText = SQL }.ExecuteReader();
            if (m_Reader.Read())
            {
                i = m_Reader.GetOrdinal("res");
                if (m_Reader.IsDBNull(i) == false)
                {
                    n = m_Reader.GetInt32(i);
                }
            }
            m_Reader.Close();

            return n;
        }

        // DocumentIDのフィールドを削除する。
        public int DeleteFields(int o)
        {
            // Removes the document's field rows only; its PrintDocument row stays.
            string SQL = "DELETE FROM PrintField WHERE DocumentID=@ID";
            SQLiteCommand command = new SQLiteCommand(m_Connection) { CommandText = SQL };
            command.Parameters.AddWithValue("@ID", o);
            // ExecuteNonQuery returns the number of rows deleted, 0 when the document had no
            // fields.
            int n = command.ExecuteNonQuery();

            SQL = "DELETE FROM PrintField WHERE DocumentID=@ID";
            command = new SQLiteCommand(m_Connection) { CommandText = SQL };
            command.Parameters.AddWithValue("@ID", o);
            return n + command.ExecuteNonQuery();
        }

        // BondFieldIDのフィールドを削除する。削除レコード数を返す。
        public int DeleteField(int o)
        {
            // Matches on BondFieldID, not FieldID, so a single call can remove several rows, or
            // none when no field carries that value.
            string SQL = "DELETE FROM PrintField WHERE BondFieldID=@ID";
            SQLiteCommand command = new SQLiteCommand(m_Connection) { CommandText = SQL };
            command.Parameters.AddWithValue("@ID", o);
            return command.ExecuteNonQuery();
        }
        #endregion
    }
}
