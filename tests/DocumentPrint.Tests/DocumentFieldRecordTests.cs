/*
 * Round-trips template fields through the real SQLite storage. Each test gets its own copy of the
 * shipped database file, opened on the static App.Connection that DocumentFieldRecord reads, and
 * deleted again in Dispose. Fields are built with every property set, saved as new or as changed,
 * and read back through the record's own reader methods.
 */
using System;
using System.Data.SQLite;
using System.IO;
using App.DocumentFields;
using DocumentPrint;
using Xunit;

namespace DocumentPrint.Tests
{
    /// <summary>
    /// The template fields' storage, on a fresh copy of the shipped database for each test.
    /// </summary>
    public class DocumentFieldRecordTests : IDisposable
    {
        private readonly string dbPath;

        public DocumentFieldRecordTests()
        {
            // A unique file name per test keeps one test's rows out of the next one's database.
            dbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "DocumentPrint.dat"), dbPath);
            App.Connection = new SQLiteConnection("Data Source=" + dbPath);
            App.Connection.Open();
        }

        public void Dispose()
        {
            // The connection is closed first because an open connection keeps the file in use and
            // the delete could fail.
            App.Connection.Close();
            File.Delete(dbPath);
        }

        /// <summary>
        /// A field is only read back when its document has a row here with Deleted 0, as
        /// DocumentMarkedDeletedGivesNoFields shows.
        /// </summary>
        private static void AddDocument(int documentId, int deleted)
        {
            SQLiteCommand command = new SQLiteCommand("INSERT INTO PrintDocument (DocumentID, Deleted) VALUES (@ID, @Deleted)", App.Connection);
            command.Parameters.AddWithValue("@ID", documentId);
            command.Parameters.AddWithValue("@Deleted", deleted);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Every property gets a value other than its default, and the texts hold non-ASCII
        /// characters, so any column that is not written or read back makes AssertSameField fail;
        /// top lets a test decide the read order.
        /// </summary>
        private static DocumentFieldRecord NewField(int fieldId, int documentId, double top)
        {
            DocumentFieldRecord field = new DocumentFieldRecord();
            field.SetIsNew(true);
            field.FieldID = fieldId;
            field.DocumentID = documentId;
            field.FieldName = "성명" + fieldId;
            field.Left = 12.5;
            field.Top = top;
            field.Width = 40.25;
            field.Height = 6.5;
            field.WordWrap = true;
            field.RowSpacing = 1.5;
            field.WordSpacing = 0.75;
            field.DefaultValue = "1999年08月28日";
            field.EditHidden = true;
            field.FUWID = 3;
            field.FontName = "Batang";
            field.FontSize = 10.5;
            field.FontItalic = true;
            field.FontBold = true;
            field.ForeColor = "Red";
            field.BondFieldID = 9;
            return field;
        }

        private static void AssertSameField(DocumentFieldRecord expected, DocumentFieldRecord actual)
        {
            // The properties are compared as two tuples, so a failure prints both groups of values
            // side by side.
            Assert.Equal(
                (expected.FieldID, expected.DocumentID, expected.FieldName, expected.Left, expected.Top, expected.Width, expected.Height, expected.WordWrap, expected.RowSpacing, expected.WordSpacing),
                (actual.FieldID, actual.DocumentID, actual.FieldName, actual.Left, actual.Top, actual.Width, actual.Height, actual.WordWrap, actual.RowSpacing, actual.WordSpacing));
            Assert.Equal(
                (expected.DefaultValue, expected.EditHidden, expected.FUWID, expected.FontName, expected.FontSize, expected.FontItalic, expected.FontBold, expected.ForeColor, expected.BondFieldID),
                (actual.DefaultValue, actual.EditHidden, actual.FUWID, actual.FontName, actual.FontSize, actual.FontItalic, actual.FontBold, actual.ForeColor, actual.BondFieldID));
        }

        private static int CountFields(int documentId)
        {
            DocumentFieldRecord reader = new DocumentFieldRecord();
            reader.OpenReaderByDocumentId(documentId);
            int count = 0;
            // LoadFromReader fills the record with the next row and gives false after the last
            // one.
            while (reader.LoadFromReader())
            {
                count++;
            }
            reader.CloseReader();
            return count;
        }

        [Fact]
        public void FieldsSavedAsNewComeBackInTopOrderWithEveryProperty()
        {
            AddDocument(7, 0);
            DocumentFieldRecord lower = NewField(1, 7, 50);
            DocumentFieldRecord upper = NewField(2, 7, 10);
            // Flipping the flags on one field checks that false round-trips as well as true.
            upper.WordWrap = false;
            upper.EditHidden = false;
            upper.FontItalic = false;
            upper.FontBold = false;
            lower.Save();
            upper.Save();

            DocumentFieldRecord reader = new DocumentFieldRecord();
            reader.OpenReaderByDocumentId(7);
            // upper is saved second and has the higher FieldID, yet its Top of 10 is below 50, so
            // it coming first shows the rows are ordered by Top.
            Assert.True(reader.LoadFromReader());
            AssertSameField(upper, reader);
            Assert.True(reader.LoadFromReader());
            AssertSameField(lower, reader);
            Assert.False(reader.LoadFromReader());
            reader.CloseReader();
        }

        [Fact]
        public void ExistingFieldSavedWithIsNewFalseChangesInPlace()
        {
            AddDocument(7, 0);
            NewField(1, 7, 10).Save();

            DocumentFieldRecord changed = NewField(1, 7, 20);
            // Same FieldID 1 with IsNew false: exactly one row for 1 afterwards shows the save
            // changed the row instead of adding a second one.
            changed.SetIsNew(false);
            changed.FieldName = "주소";
            changed.Left = 3;
            changed.FontBold = false;
            changed.Save();

            DocumentFieldRecord reader = new DocumentFieldRecord();
            reader.OpenReader(1);
            Assert.True(reader.LoadFromReader());
            AssertSameField(changed, reader);
            Assert.False(reader.LoadFromReader());
            reader.CloseReader();
        }

        [Fact]
        public void DocumentMarkedDeletedGivesNoFields()
        {
            AddDocument(7, 1);
            NewField(1, 7, 10).Save();

            // The field row exists, but its document is marked deleted, so nothing is read for it.
            Assert.Equal(0, CountFields(7));
        }

        [Fact]
        public void DeleteFieldsRemovesThatDocumentsFieldsAlone()
        {
            AddDocument(7, 0);
            AddDocument(8, 0);
            NewField(1, 7, 10).Save();
            NewField(2, 7, 20).Save();
            NewField(3, 8, 10).Save();

            new DocumentFieldRecord().DeleteFields(7);

            Assert.Equal(0, CountFields(7));
            // Document 8's single field survives, so the delete is limited to the given document.
            Assert.Equal(1, CountFields(8));
        }

        [Fact]
        public void GetMaxFieldIdIsZeroOnAnEmptyTableAndTheLargestIdOtherwise()
        {
            // An empty table gives 0 rather than failing.
            Assert.Equal(0, new DocumentFieldRecord().GetMaxFieldId());

            NewField(5, 7, 10).Save();
            NewField(12, 8, 10).Save();
            NewField(9, 7, 20).Save();

            // IDs are saved out of order and across two documents that have no PrintDocument rows;
            // 12 is still the result, so the maximum is over the whole table.
            Assert.Equal(12, new DocumentFieldRecord().GetMaxFieldId());
        }
    }
}
