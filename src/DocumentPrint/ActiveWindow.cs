namespace DocumentPrint
{
    /// <summary>
    /// Which editor layout MainWindow shows in dgMain.
    /// </summary>
    public enum ActiveWindow
    {
        None,
        Document,
        Template,
        FUW
    }
}
