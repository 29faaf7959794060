/// <summary>
/// Identifies a folder: the catalog/archive node number of a file-system folder within the
/// reader that found it (also the mail-folder id held by TORTEZA.SysMessagingItems.Folder).
/// Declared in the global namespace, the only one every caller sees.
/// </summary>
public class FolderID
{
    #region Properties

    /// <summary>
    /// Node number of the folder (HFS+ catalog node ID or 7-Zip archive index).
    /// </summary>
    public long FolderNodeNumber { get; set; }

    /// <summary>
    /// Id of the storage reader the folder belongs to.
    /// </summary>
    public string ReaderID { get; set; }

    #endregion
}
