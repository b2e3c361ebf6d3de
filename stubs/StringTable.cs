// Stand-in for the program's own string table. That table is hidden from readers and is
// deliberately not rebuilt: this stand-in holds no strings and only lets the program compile.
// Everything that runs through it stays blocked.
namespace ResourceStrings
{
    using System;

    public static class StringTable
    {
        public static string gUFqCGlKTp(int n)
        {
            throw new NotSupportedException("hidden string table not available");
        }
    }
}
