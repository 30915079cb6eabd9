namespace Entry.TestBase.Test04
{
    /// <summary>
    /// Callback type passing one message string to its handler.
    /// </summary>
    public delegate void Test040503EntrySetMsg(string value);
}
