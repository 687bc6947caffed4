namespace Common
{
    /// <summary>
    /// The kind of save: callers name the same three entries in several ways
    /// (NEW_ENTRY, Insert and New; MODIFY, Modify and Edit; DELETE and Delete)
    /// </summary>
    public enum EntryEnum
    {
        NEW_ENTRY = 1,
        MODIFY = 2,
        DELETE = 3,
        Insert = NEW_ENTRY,
        New = NEW_ENTRY,
        Modify = MODIFY,
        Edit = MODIFY,
        Delete = DELETE
    }
}
