using TORTEZA.FileSystemItems;

namespace TORTEZA.Storage
{
    /// <summary>
    /// A storage reader: scans a source and hands out its folders and files.
    /// </summary>
    public interface IStorageReader
    {
        #region Members

        /// <summary>Path of the source.</summary>
        string FilePath { get; }
        /// <summary>File about to be previewed.</summary>
        SysFile FileToPreview { set; }
        /// <summary>Id of the reader.</summary>
        string ReaderID { get; }

        /// <summary>Gets the files with the given ids.</summary>
        SysFile[] GetFiles(FileID[] p_objFileIDs);
        /// <summary>Raises eFileFound for the files of a folder.</summary>
        bool GetFolderFiles(FolderID p_objFolderID);
        /// <summary>Gets the partitions of the source.</summary>
        PartitionInfo[] GetPartitions();
        /// <summary>Raises eFileFound for the files of the root directory.</summary>
        void GetRootDirectoryFiles();
        /// <summary>Reads bytes of a file.</summary>
        int Read(FileID p_objFileID, out byte[] p_btBuffer, long p_lngOffset, int p_intSize);
        /// <summary>Scans the source.</summary>
        bool Scan(FSReaderScanParams p_objScanParams);
        /// <summary>Raises eFileFound for the files matching the search.</summary>
        void Search(SearchReaderParams p_objSearchParams);
        /// <summary>Stops the current listing.</summary>
        void StopScan();

        /// <summary>Raised for each file found.</summary>
        event FileFound eFileFound;
        /// <summary>Raised for each folder found.</summary>
        event FolderFound eFolderFound;
        /// <summary>Raised with the progress in percent.</summary>
        event UpdateProgress eUpdatePercent;

        #endregion
    }

    /// <summary>
    /// Parameters of a storage.
    /// </summary>
    public class StorageParams
    {
        /// <summary>Parameters given to the reader.</summary>
        public FileSystemReaderParams FileSystemReaderParams { get; set; }
    }

    /// <summary>
    /// Names the storage reader to load and what to create it with.
    /// </summary>
    public class StorageReaderParams
    {
        #region Properties

        /// <summary>Path of the reader's assembly.</summary>
        public string DllPath { get; set; }
        /// <summary>Name of the reader class.</summary>
        public string FactoryClassName { get; set; }
        /// <summary>Parameters: a StorageParams in [0].</summary>
        public object[] Parameters { get; set; }
        /// <summary>Kind of input.</summary>
        public ScanType ScanType { get; set; }
        /// <summary>Parameters of the storage.</summary>
        public StorageParams StorageParams { get; set; }

        #endregion
    }
}
