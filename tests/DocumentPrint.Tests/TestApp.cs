using System.Data.SQLite;

namespace DocumentPrint
{
    /// <summary>
    /// Test-only stand-in for the WPF App class: DocumentFieldRecord takes its connection from
    /// App.Connection.
    /// </summary>
    internal static class App
    {
        public static SQLiteConnection Connection;
    }
}
