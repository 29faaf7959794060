using System;
using System.Collections.Generic;
using System.IO;

namespace TORTEZA.FileSystemItems
{
    #region Delegates

    /// <summary>
    /// Raised by a reader for each file it finds.
    /// </summary>
    public delegate void FileFound(SysFile p_objFile);

    /// <summary>
    /// Raised by a reader for each folder it finds.
    /// </summary>
    public delegate void FolderFound(SysFolder p_objFolder);

    /// <summary>
    /// Raised by a reader with the scan's progress in percent.
    /// </summary>
    public delegate void UpdateProgress(int p_intPercent);

    #endregion

    /// <summary>
    /// A file found in a source.
    /// </summary>
    public class SysFile
    {
        #region Properties

        /// <summary>Display name.</summary>
        public string Name { get; set; }
        /// <summary>Short name.</summary>
        public string ShortName { get; set; }
        /// <summary>Path(s) of the file within the source.</summary>
        public List<string> FilePath { get; set; }
        /// <summary>Id of the file.</summary>
        public FileID FileID { get; set; }
        /// <summary>Ids of the folders holding the file.</summary>
        public List<FolderID> ParentFolderIDs { get; set; }
        /// <summary>Creation date.</summary>
        public DateTime Created { get; set; }
        /// <summary>Last modification date.</summary>
        public DateTime Modified { get; set; }
        /// <summary>Last access date.</summary>
        public DateTime LastAccess { get; set; }
        /// <summary>Size in bytes.</summary>
        public long ActualSize { get; set; }
        /// <summary>Size of the allocated space.</summary>
        public long SizeOnDisk { get; set; }
        /// <summary>Byte count of each extent.</summary>
        public List<long> Sizes { get; set; }
        /// <summary>Source offset of each extent.</summary>
        public List<long> Offsets { get; set; }
        /// <summary>Stream the file was extracted to.</summary>
        public Stream ReaderStream { get; set; }
        /// <summary>Whether the file is a deleted one.</summary>
        public bool Deleted { get; set; }

        #endregion
    }

    /// <summary>
    /// A file found as an Exchange database.
    /// </summary>
    public class EDBFile : SysFile
    {
    }

    /// <summary>
    /// A folder found in a source.
    /// </summary>
    public class SysFolder
    {
        #region Properties

        /// <summary>Display name.</summary>
        public string Name { get; set; }
        /// <summary>Short name.</summary>
        public string ShortName { get; set; }
        /// <summary>Node number of the parent folder.</summary>
        public long ParentFolderID { get; set; }
        /// <summary>Path of the folder within the source.</summary>
        public string FolderPath { get; set; }
        /// <summary>Id of the folder.</summary>
        public FolderID FolderID { get; set; }
        /// <summary>Creation date.</summary>
        public DateTime Created { get; set; }
        /// <summary>Last modification date.</summary>
        public DateTime Modified { get; set; }
        /// <summary>Last access date.</summary>
        public DateTime LastAccess { get; set; }

        #endregion
    }

    /// <summary>
    /// Identifies a file within its reader.
    /// </summary>
    public class FileID
    {
        #region Properties

        /// <summary>Node number of the file (HFS+ catalog node ID or 7-Zip archive index).</summary>
        public long FileNodeNumber { get; set; }
        /// <summary>Id of the folder holding the file.</summary>
        public FolderID ParentFolderID { get; set; }

        #endregion
    }

    /// <summary>
    /// A partition of a source.
    /// </summary>
    public class PartitionInfo
    {
        /// <summary>Label shown for the partition.</summary>
        public string PartitionLabel { get; set; }
    }

    /// <summary>
    /// Parameters given to a reader when it is created.
    /// </summary>
    public class FileSystemReaderParams
    {
        #region Properties

        /// <summary>Path of the image or drive to read.</summary>
        public string DriveFilePath { get; set; }
        /// <summary>Id the reader gives itself.</summary>
        public string ReaderID { get; set; }
        /// <summary>Boot sector of the source.</summary>
        public byte[] BootSectorBlock { get; set; }

        #endregion
    }

    /// <summary>
    /// File types chosen to be listed by a scan.
    /// </summary>
    public struct SCAN_FILTER
    {
        #region Fields

        /// <summary>List every file.</summary>
        public bool ALL;
        /// <summary>
        /// SCAN_FILTER is a struct, so every flag starts false. A filter read from a property such
        /// as FSReaderScanParams.ScanFilter is a copy, so set the flags on a local value and then
        /// assign the whole value back.
        /// </summary>
        public bool EDB;
        public bool OST;
        public bool PST;
        public bool MBOX;
        public bool BAT;
        public bool DBX;
        public bool EML;
        public bool MSG;
        public bool NSF;
        public bool OLM;

        #endregion
    }

    /// <summary>
    /// Parameters of a scan.
    /// </summary>
    public class FSReaderScanParams
    {
        /// <summary>File types to list.</summary>
        public SCAN_FILTER ScanFilter { get; set; }
    }

    /// <summary>
    /// Date a search filters on.
    /// </summary>
    public enum SearchFilterType
    {
        /// <summary>
        /// Members take the values 0 to 3 in declaration order, and None is 0. A SearchReaderParams
        /// whose FilterType is never set therefore holds None. Inserting a member before the last
        /// one renumbers the rest for any code that stores or casts the number.
        /// </summary>
        None,
        /// <summary>
        /// The From–To range is taken against the creation date.
        /// </summary>
        ByCreated,
        /// <summary>
        /// The From–To range is taken against the last modification date.
        /// </summary>
        ByLastModified,
        /// <summary>
        /// The From–To range is taken against the last access date.
        /// </summary>
        ByLastAccessedDate
    }

    /// <summary>
    /// Parameters of a search.
    /// </summary>
    public class SearchReaderParams
    {
        #region Properties

        /// <summary>SysFolder objects to search in.</summary>
        public List<object> FoldersToSearch { get; set; }
        /// <summary>Date to filter on.</summary>
        public SearchFilterType FilterType { get; set; }
        /// <summary>Start of the date range.</summary>
        public DateTime From { get; set; }
        /// <summary>End of the date range.</summary>
        public DateTime To { get; set; }
        /// <summary>Text the file name must contain.</summary>
        public string TextToSearch { get; set; }

        #endregion
    }

    /// <summary>
    /// Kind of input a scan is given.
    /// </summary>
    public enum ScanType
    {
    }

    /// <summary>
    /// Object held in a tree node's Tag.
    /// </summary>
    public class TagProperties
    {
        /// <summary>The node's object: a SysFolder, a reader id or a PartitionInfo.</summary>
        public object objTag;
    }
}
