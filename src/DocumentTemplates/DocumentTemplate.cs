/*
 * Holds one document template record and moves it between a SQLite database and WPF bitmap
 * objects. LoadAll or LoadDocument opens a reader stored in a shared field, LoadFromReader copies
 * the next row into the fields, and CloseReader must run before the next command on the
 * connection. Save fills a DataSet, adds or edits one row, and lets a data adapter run the insert
 * or update command, with the picture stored as PNG bytes. ReadMaxOrder and ReadMaxCategory reuse
 * the same reader field and close it themselves, and DeleteDocument runs two delete statements.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Data.SQLite;
using System.IO;

namespace DocumentTemplates
{
    /// <summary>
    /// One instance maps to one row; every load method overwrites the single reader field, so a
    /// caller finishes with one reader before starting another load.
    /// </summary>
    class DocumentTemplate
    {
        /// <summary>
        /// Chooses between the two select texts in Save and whether Save adds a new row or edits
        /// the fetched one.
        /// </summary>
        private bool isNew;//NewDocument
        private int documentId;
        private int categoryId;
        private string documentName;
        private int documentOrder;
        private double pictureWidth;
        private double pictureHeight;
        /// <summary>
        /// Save reloads templatePicture from this path only when both this and templatePictureFile
        /// are non-empty and the file exists.
        /// </summary>
        private string pictureFilePath;//Disk File name
        private BitmapImage templatePicture;//Document picture
        private string templatePictureFile;//File name of the picture
        private SQLiteConnection connection;//Connection
        /// <summary>
        /// Stays null until LoadAll, LoadDocument, ReadMaxOrder or ReadMaxCategory runs, so
        /// LoadFromReader or CloseReader called first throws a NullReferenceException.
        /// </summary>
        private SQLiteDataReader reader;

        public bool GetIsNew()//NewDocument
        { return isNew; }

        public void SetIsNew(bool o)//NewDocument
        { isNew = o; }

        public int DocumentID
        { get { return documentId; } set { documentId = value; } } 

        public int CategoryID
        { get { return categoryId; } set { categoryId = value; } }

        public string DocumentName
        { get { return documentName; } set { documentName = value; } }

        public int DocumentOrder
        { get { return documentOrder; } set { documentOrder = value; } }

        /// <summary>
        /// Width and Height are read with GetDouble and bound as DbType.Double, so the stored
        /// columns must hold real values.
        /// </summary>
        public double Width
        { get { return pictureWidth; } set { pictureWidth = value; } }

        public double Height
        { get { return pictureHeight; } set { pictureHeight = value; } }

        public BitmapImage TemplatePicture
        { get { return templatePicture; } set { templatePicture = value; } }

        public string TemplatePictureFile
        { get { return templatePictureFile; } set { templatePictureFile = value; } }

        public string GetPictureFilePath()//Disk File name
        { return pictureFilePath; }

        public void SetPictureFilePath(string o)//Disk File name
        { pictureFilePath = o; }

        public SQLiteConnection GetConnection()//Connection
        { return connection; }

        public void SetConnection(SQLiteConnection o)//Connection
        { connection = o; }

        /// <summary>
        /// Re-encodes any source image as a single-frame PNG, so the stored blob is PNG whatever
        /// the original file type was, and BytesToImage can decode it back.
        /// </summary>
        private byte[] ImageToBytes(BitmapImage o)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(o));
            MemoryStream stream = new MemoryStream();
            encoder.Save(stream);

            return stream.ToArray();
        }

        /// <summary>
        /// The MemoryStream is handed to the image as its source and left open; EndInit performs
        /// the decode from it.
        /// </summary>
        private BitmapImage BytesToImage(byte[] o)
        {
            MemoryStream stream = new MemoryStream(o);
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = stream;
            bitmapImage.EndInit();
            
            return bitmapImage;
        }

        /// <summary>
        /// Read may return fewer bytes than asked, so i counts the bytes filled so far: a
        /// 10000-byte file read as 4096, 4096 and 1808 asks for 1808 on the third call, and the
        /// fourth call returns 0 and ends the loop.
        /// </summary>
        public static byte[] ReadAllBytes(string o)
        {
            byte[] buffer;
            using (FileStream fileStream = new FileStream(o, FileMode.Open, FileAccess.Read))
            {
                int length = (int)fileStream.Length;
                buffer = new byte[length];
                int byteRead, i = 0;
                while ((byteRead = fileStream.Read(buffer, i, length - i)) > 0)
                    i += byteRead;
            }
            return buffer;
        }

        /// <summary>
        /// Advances the current reader by one row and returns false once rows run out, leaving the
        /// fields untouched; after LoadAll a caller loops on it until false.
        /// </summary>
        public bool LoadFromReader()
        {
            int ordinal = 0;

            if (reader.Read())
            {
                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(5232));
                documentId = reader.GetInt32(ordinal);

                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(5256));
                categoryId = reader.GetInt32(ordinal);

                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(5280));
                documentOrder = reader.GetInt32(ordinal);

                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(5310));
                documentName = reader.GetString(ordinal);
                
                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(5338));
                pictureWidth = reader.GetDouble(ordinal);

                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(5352));
                pictureHeight = reader.GetDouble(ordinal);

                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(5368));
                templatePictureFile = reader.GetString(ordinal);

                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(5410));

                // A NULL picture column leaves templatePicture as it was, so a reused instance
                // keeps the previous row's picture.
                if (reader.GetValue(ordinal) != DBNull.Value)
                {
                    byte[] b1 = (byte[])reader.GetValue(ordinal);
                    templatePicture = BytesToImage(b1);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Always returns true when it completes; database failures surface as exceptions from Fill
        /// or Update instead.
        /// </summary>
        public bool Save()
        {
            // An empty picture file name clears the picture, so the row is saved with a null blob.
            if (templatePictureFile.Length > 0) // File Name
            {
                if (pictureFilePath.Length > 0)//File Name exists
                {
                    //We have to load these pictures from disk files
                    //because Loads of frmDocument automatically 
                    //load pictures from the document database
                    //and it doesn't load the pictures from the disk file 
                    if (File.Exists(pictureFilePath))
                    {
                        templatePicture = new BitmapImage(new Uri(pictureFilePath));
                    }
                }
            }
            else
            {
                templatePicture = null;
            }

            string commandText = "";//CommandText

            // For an existing document the select is the same prefix LoadDocument uses with the id
            // appended, so Fill fetches just that row.
            if (isNew)//NewDocument
            {
                commandText = ResourceStrings.StringTable.gUFqCGlKTp(5444);
            }
            else
            {
                commandText = ResourceStrings.StringTable.gUFqCGlKTp(5498) + documentId.ToString();
            }

            SQLiteCommand command = new SQLiteCommand(connection);
            command.CommandText = commandText;
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);

            // Each parameter names a source column, so adapter.Update copies the matching row
            // value into it when it sends a new row.
            SQLiteCommand insertCommand = new SQLiteCommand
                (ResourceStrings.StringTable.gUFqCGlKTp(5624),
                connection);
            insertCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6132),
                DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(5232));
            insertCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6158),
                DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(5280));
            insertCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6190),
                DbType.String, 255, ResourceStrings.StringTable.gUFqCGlKTp(5310));
            insertCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6220),
                DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(5256));
            insertCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6246),
                DbType.Double, 8, ResourceStrings.StringTable.gUFqCGlKTp(5338));
            insertCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6262),
                DbType.Double, 8, ResourceStrings.StringTable.gUFqCGlKTp(5352));
            insertCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6280),
                DbType.String, 255, ResourceStrings.StringTable.gUFqCGlKTp(5368));

            adapter.InsertCommand = insertCommand;

            // This parameter has no source column; its value is fixed here from templatePicture,
            // and stays null when there is no picture.
            SQLiteParameter insertPictureParam = new SQLiteParameter(ResourceStrings.StringTable.gUFqCGlKTp(5588));

            byte[] pictureBytes = null;
            if (templatePicture != null)
            {
                pictureBytes = ImageToBytes(templatePicture);
            }
            insertPictureParam.Value = pictureBytes;

            insertCommand.Parameters.Add(insertPictureParam);

            // The update command binds the same parameters in the same order as the insert
            // command, including its own copy of the picture bytes.
            SQLiteCommand updateCommand = new SQLiteCommand
                (ResourceStrings.StringTable.gUFqCGlKTp(6324),
                connection);
            updateCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6132),
                DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(5232));
            updateCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6158),
                DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(5280));
            updateCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6190),
                DbType.String, 255, ResourceStrings.StringTable.gUFqCGlKTp(5310));
            updateCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6220),
                DbType.Int32, 4, ResourceStrings.StringTable.gUFqCGlKTp(5256));
            updateCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6246),
                DbType.Double, 8, ResourceStrings.StringTable.gUFqCGlKTp(5338));
            updateCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6262),
                DbType.Double, 8, ResourceStrings.StringTable.gUFqCGlKTp(5352));
            updateCommand.Parameters.Add
                (ResourceStrings.StringTable.gUFqCGlKTp(6280),
                DbType.String, 255, ResourceStrings.StringTable.gUFqCGlKTp(5368));

            adapter.UpdateCommand = updateCommand;

            SQLiteParameter updatePictureParam = new SQLiteParameter(ResourceStrings.StringTable.gUFqCGlKTp(5588));
            byte[] PicBuffer = null;
            if (templatePicture != null) 
            {
                PicBuffer = ImageToBytes(templatePicture);
            }
            updatePictureParam.Value = PicBuffer;

            updateCommand.Parameters.Add(updatePictureParam);

            // Fill puts the select result in Tables[0]; for an existing id with no matching row,
            // Rows[0] below throws.
            DataSet dataSet = new DataSet(ResourceStrings.StringTable.gUFqCGlKTp(6804));
            adapter.Fill(dataSet);

            DataTable table = dataSet.Tables[0];

            DataRow row;
            if (isNew)//NewDocument
            {
                // The row is added to the table first and its fields set after, so it stays in the
                // Added state and Update sends it with the insert command.
                row = table.NewRow();
                table.Rows.Add(row);
                // A new row gets its key from DocumentID as it stands, so the caller must assign a
                // free id before calling Save. Nothing here generates one.
                row[ResourceStrings.StringTable.gUFqCGlKTp(5232)] = DocumentID;
            }
            else
            {
                // Changing fields on a fetched row marks it Modified, which makes Update use the
                // update command.
                row = table.Rows[0];
            }

            row[ResourceStrings.StringTable.gUFqCGlKTp(5280)] = DocumentOrder;
            row[ResourceStrings.StringTable.gUFqCGlKTp(5310)] = DocumentName;
            row[ResourceStrings.StringTable.gUFqCGlKTp(5256)] = categoryId;
            row[ResourceStrings.StringTable.gUFqCGlKTp(5338)] = pictureWidth;
            row[ResourceStrings.StringTable.gUFqCGlKTp(5352)] = pictureHeight;
            row[ResourceStrings.StringTable.gUFqCGlKTp(5368)] = templatePictureFile;

            // Update sends each added or modified row through the matching command, so only the
            // one row touched above is written.
            adapter.Update(dataSet);
            return true;
        }

        /// <summary>
        /// IsClosed guards against closing twice, so calling this after ReadMaxOrder or
        /// ReadMaxCategory, which close their own reader, is harmless.
        /// </summary>
        public void CloseReader()
        {
            //If I don't close it, An error rises 
            //in the next command request new document
            if (!reader.IsClosed)//DataReader
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Leaves the reader open; the caller reads rows with LoadFromReader and then calls
        /// CloseReader.
        /// </summary>
        public void LoadAll()
        {
            string sql = ResourceStrings.StringTable.gUFqCGlKTp(6828);

            SQLiteCommand command = new SQLiteCommand(connection);
            command.CommandText = sql;

            reader = command.ExecuteReader();
        }

        /// <summary>
        /// The id is appended to the command text, and the open reader is consumed with
        /// LoadFromReader like LoadAll.
        /// </summary>
        public void LoadDocument(int o)
        {
            string sql = ResourceStrings.StringTable.gUFqCGlKTp(5498) + o.ToString();

            SQLiteCommand command = new SQLiteCommand(connection);
            command.CommandText = sql;

            reader = command.ExecuteReader();
        }

        /// <summary>
        /// Returns 0 when the query yields no row or a NULL value, and closes the reader before
        /// returning.
        /// </summary>
        public int ReadMaxOrder()
        {
            int maxValue = 0;
            int ordinal = 0;

            string sql = ResourceStrings.StringTable.gUFqCGlKTp(6928);

            SQLiteCommand command = new SQLiteCommand(connection);
            command.CommandText = sql;

            reader = command.ExecuteReader();

            if (reader.Read())
            {
                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(7028));

                if (!reader.IsDBNull(ordinal))
                {
                    maxValue = reader.GetInt32(ordinal);
                }
            }

            reader.Close();
            return maxValue;
        }

        /// <summary>
        /// Follows the same steps as ReadMaxOrder with its own query and column, so it also returns
        /// 0 on no row or NULL.
        /// </summary>
        public int ReadMaxCategory()
        {
            int maxValue = 0;
            int ordinal = 0;

            string sql = ResourceStrings.StringTable.gUFqCGlKTp(7042);

            SQLiteCommand command = new SQLiteCommand(connection);
            command.CommandText = sql;

            reader = command.ExecuteReader();

            if (reader.Read())
            {
                ordinal = reader.GetOrdinal(ResourceStrings.StringTable.gUFqCGlKTp(7162));

                if (!reader.IsDBNull(ordinal))
                {
                    maxValue = reader.GetInt32(ordinal);
                }
            }

            reader.Close();
            return maxValue;
        }

        /// <summary>
        /// Runs two statements with the id appended; the returned count is from the second
        /// statement only, and the first one's count is dropped.
        /// </summary>
        public int DeleteDocument(int o)
        { //Delete Document

            string sql = ResourceStrings.StringTable.gUFqCGlKTp(7192) + o.ToString();
            SQLiteCommand command = new SQLiteCommand(connection);
            command.CommandText = sql;
            command.ExecuteNonQuery();

            //Delete Document Objects

            sql = ResourceStrings.StringTable.gUFqCGlKTp(7272) + o.ToString();
            command = new SQLiteCommand(connection);
            command.CommandText = sql;
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// The strings start empty rather than null, so the Length checks in Save work on a fresh
        /// instance.
        /// </summary>
        public DocumentTemplate()
        {
            documentName = "";
            pictureFilePath = "";
            templatePictureFile = "";

            // The connection comes from App.Connection at construction; SetConnection can replace
            // it before any load or save.
            connection = DocumentPrint.App.Connection;
        }
    }
}
