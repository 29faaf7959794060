/*
 * Turns a disk image into SysFile and SysFolder items and reports them through the FileFound,
 * FolderFound and UpdateProgress events. Scan reads the image's first two bytes. One signature
 * value sends the image to a direct parser: partition map entries, then the HFS header, then
 * catalog blocks scanned record by record, then a pass that completes paths left pending. Any
 * other value sends it through SevenZip extraction, where each extraction-finished callback builds
 * an item. Both paths fill the same shared maps, and the listing, search and read methods answer
 * from those maps afterwards, so they find no items until Scan has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using TORTEZA.FileSystemItems;
using TORTEZA.Storage;
using SevenZip;
using System.IO;
using log4net;

namespace DMGReader
{
    public class DMGReader : IStorageReader
    {
        #region Private Members

        /// <summary>
        /// Path of the image being read; Scan, Read and both SevenZip paths open the image by this
        /// name.
        /// </summary>
        private string m_strFilePath;
        /// <summary>
        /// Set by ExtractFrmDmg to a top-level extracted file whose name ends in "hfs" (the first
        /// one Directory.GetFiles lists). When it is set, ExtrctFrmArch extracts previews from that
        /// inner image instead of the outer one, and GetRootDirectoryFiles treats archive paths as
        /// one level deep.
        /// </summary>
        private string m_strHFSFilePath;
        private SysFile m_objFileToPreview;
        /// <summary>
        /// Created only by the parameterised constructor; every catch block in the class writes the
        /// exception message and stack trace to it.
        /// </summary>
        private ILog m_objLogFile;

        #endregion

        #region Internal Members

        /// <summary>
        /// Holds files whose parent chain could not be turned into a path when ReadFile met them.
        /// ProcPendingObjects rebuilds their FilePath once the whole catalog is in IDToObjMap, and
        /// Scan empties the queue when it ends.
        /// </summary>
        internal Queue<SysFile> PendingFiles
        {
            get { return m_objPendingFiles; }
            set { m_objPendingFiles = value; }
        }
        /// <summary>
        /// Set from the extractor's FilesCount in ExtractFiles and used only as the divisor of the
        /// progress percentage in RaiseFileFound.
        /// </summary>
        internal long TotalFiles
        {
            get { return m_lngTotalFiles; }
            set { m_lngTotalFiles = value; }
        }
        /// <summary>
        /// Counts the files built by RaiseFileFound; with TotalFiles it gives the extraction
        /// progress, so 25 scanned of 200 reports 12 percent.
        /// </summary>
        internal long ScannedFiles
        {
            get { return m_lngScannedFiles; }
            set { m_lngScannedFiles = value; }
        }

        /// <summary>
        /// Node numbers of folders whose path could not yet be completed when read.
        /// ProcPendingObjects drains it, putting a folder back while its own parent is still
        /// waiting.
        /// </summary>
        internal Queue<long> PendingFolders
        {
            get { return m_objPendingFolders; }
            set { m_objPendingFolders = value; }
        }

        /// <summary>
        /// Set by Scan when the signature selects direct parsing. It decides whether GetFiles hands
        /// back the parsed SysFile objects or extracts them through SevenZip, and it sets the root
        /// depth used by GetRootDirectoryFiles.
        /// </summary>
        internal bool RawRead
        {
            get { return m_blRawRead; }
            set { m_blRawRead = value; }
        }
        /// <summary>
        /// Holds one path for each file handed to the extractor in ExtrctFrmArch. The
        /// FileExtractionFinished handler removes one entry per finished file, and ExtrctFrmArch
        /// waits until the queue is empty.
        /// </summary>
        internal Queue<string> ExtrctFile
        {
            get { return m_objExtrctFile; }
            set { m_objExtrctFile = value; }
        }
        
        #endregion

        /// <summary>
        /// Maps a catalog node number (direct parsing) or an archive index (extraction) to its
        /// SysFile or SysFolder. Every add is guarded by ContainsKey, so the first item read for a
        /// number is the one kept. Extraction stores only files here; archive folders are announced
        /// but not stored.
        /// </summary>
        internal Dictionary<long, object> IDToObjMap
        {
            get { return m_objIDToObjMap; }
            set { m_objIDToObjMap = value; }
        }
        /// <summary>
        /// Maps a parent folder id to its direct children. Folders read by ReadFolder get an empty
        /// list, files are appended to the list of their first parent, and key -1 holds the root
        /// list built by GetRootDirectoryFiles.
        /// </summary>
        internal Dictionary<long, List<object>> IDToSubObjsMap
        {
            get { return m_objIDToSubObjsMap; }
            set { m_objIDToSubObjsMap = value; }
        }
        /// <summary>
        /// Maps an archive entry path to its index while extraction runs, so an entry finishing
        /// later can find its parent's index; Scan clears it when it finishes.
        /// </summary>
        internal Dictionary<string, long> PathToIndexMap
        {
            get { return m_objPathToIndexMap; }
            set { m_objPathToIndexMap = value; }
        }
        internal string HFSFilePath
        {
            get
            {
                return m_strHFSFilePath;
            }
            set
            {
                m_strHFSFilePath = value;
            }
        }

        #region IStorageReader Members

        public string FilePath
        {
            get
            {
                return m_strFilePath;
            }
            set
            {
                m_strFilePath = value;
            }
        }

        public SysFile FileToPreview
        {
            get
            {
                return m_objFileToPreview;
            }
            set
            {
                m_objFileToPreview = value;
            }
        }

        /// <summary>
        /// Wraps the stream the constructor opens; that stream is closed again before the
        /// constructor returns.
        /// </summary>
        internal FileStream FileStream
        {
            get { return m_objStream; }
            set { m_objStream = value; }
        }

        public void GetAllFiles()
        {
        }


        /// <summary>
        /// Get the heirarchy
        /// </summary>
        /// <param name="p_intParentID"></param>
        /// <param name="p_strName"></param>
        /// <returns></returns>
        private bool GetParentName(int p_intParentID, ref string p_strName)
        {
            // Walks up the folder chain from p_intParentID, putting each ancestor's Name and a
            // separator in front of p_strName. With '\' as separator, take a file "a.pst" whose
            // parent 20 is "Docs" (parent 16), where 16 is "Users" (parent 1) and 1 is absent from
            // the map. The walk gives "Users\Docs\a.pst" and returns true.
            bool lRetVal = false;
            SysFolder objParent = null;
            try
            {
                while (IDToObjMap != null && IDToObjMap.ContainsKey(p_intParentID))
                {
                    objParent = (SysFolder)IDToObjMap[p_intParentID];
                    if (null != objParent)
                        p_strName = objParent.Name + Path.DirectorySeparatorChar + p_strName;
                    // A folder that names itself as its parent ends the walk. RaiseFolderFound
                    // gives archive root folders their own index as parent, and without this test
                    // the loop would never leave them.
                    if ((int)objParent.ParentFolderID == p_intParentID)
                        break;
                    p_intParentID = (int)objParent.ParentFolderID;

                }
                // Names pass through RemoveInvalidCharsFromFileName, which replaces separators, so
                // a separator here means at least one ancestor was found. A false result tells
                // ReadFile to queue the file for ProcPendingObjects.
                if (!string.IsNullOrEmpty(p_strName) && p_strName.Contains(Path.DirectorySeparatorChar))
                    lRetVal = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return lRetVal;
        }

        /// <summary>
        /// Gets Files using their FileIDs
        /// </summary>
        /// <param name="p_objFileIDs"></param>
        /// <returns></returns>
        public SysFile[] GetFiles(FileID[] p_objFileIDs)
        {
            // Returns null for a null or empty id array. With RawRead the parsed SysFile objects
            // come straight from IDToObjMap, carrying the Offsets and Sizes that Read uses; null
            // ids and ids absent from the map are skipped. Otherwise each file is extracted to
            // disk by ExtrctFrmArch.
            SysFile[] lFiles = null;
            List<SysFile> objListFiles = null;
            try
            {

                if (null == p_objFileIDs || p_objFileIDs.Length == 0)
                    return lFiles;

                if (RawRead)
                {
                    objListFiles = new List<SysFile>();
                    foreach (FileID objFileID in p_objFileIDs)
                    {
                        if (null != objFileID && IDToObjMap.ContainsKey(objFileID.FileNodeNumber))
                        {
                            objListFiles.Add((SysFile)IDToObjMap[objFileID.FileNodeNumber]);
                        }
                    }
                    lFiles = objListFiles.ToArray();
                }
                else
                {
                    lFiles = ExtrctFrmArch(p_objFileIDs, lFiles);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return lFiles;
        }

        /// <summary>
        /// Extracts each requested file, by its archive index, into a Previews folder beside the
        /// entry assembly, and attaches the output stream to the SysFile. The archive opened is the
        /// inner HFS image when HFSFilePath is set, otherwise the image itself.
        /// </summary>
        private SysFile[] ExtrctFrmArch(FileID[] p_objFileIDs, SysFile[] p_objFiles)
        {
            List<SysFile> lstFiles = null;
            SevenZipExtractor objExtractor = null;
            string tmpPath = null;
            FileStream[] arrStream = null;
            SysFile objFile = null;
            int intCount = 0;
            try
            {
                if (!string.IsNullOrEmpty(HFSFilePath))
                    objExtractor = new SevenZipExtractor(HFSFilePath);
                else
                    objExtractor = new SevenZipExtractor(FilePath);
                // If a later step throws, this array of nulls is what the method returns; on
                // success it is replaced by the list of extracted files.
                p_objFiles = new SysFile[p_objFileIDs.Length];
                tmpPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) +
                        Path.DirectorySeparatorChar + "Previews";
                if (!Directory.Exists(tmpPath))
                    Directory.CreateDirectory(tmpPath);
                // Each finished extraction calls objExtractor_FileExtractionFinished, which
                // shrinks ExtrctFile. The wait after the loop relies on this handler being
                // attached before any ExtractFile call.
                objExtractor.FileExtractionFinished += new EventHandler<FileInfoEventArgs>(objExtractor_FileExtractionFinished);
                ExtrctFile = new Queue<string>();
                // Streams are packed from index 0 because intCount advances only for non-null ids.
                // With two ids of which one is null, only slot 0 is filled, and the finally block
                // passes over the null slot.
                arrStream = new FileStream[p_objFileIDs.Length];
                lstFiles = new List<SysFile>();
                foreach (FileID objFileID in p_objFileIDs)
                {

                    if (null == objFileID)
                        continue;

                    // An id that is not in IDToObjMap makes this lookup throw; the error is logged
                    // and the array of nulls from above is returned.
                    objFile = (SysFile)IDToObjMap[objFileID.FileNodeNumber];
                    // The output name is only the file's Name. Two requested files with the same
                    // Name in different folders therefore write to one path, and FileMode.Create
                    // truncates it for the later one.
                    arrStream[intCount] = new FileStream(tmpPath +
                        Path.DirectorySeparatorChar + objFile.Name, FileMode.Create, FileAccess.Write, FileShare.Write);

                    // Only files that have a FilePath are added to the queue, so only they are
                    // waited for below.
                    if (null != objFile.FilePath && objFile.FilePath.Count > 0)
                        ExtrctFile.Enqueue(objFile.FilePath[0]);

                    // FileNodeNumber holds the archive index that RaiseFileFound assigned, which
                    // is why it can be passed to ExtractFile as the entry index.
                    objExtractor.ExtractFile((int)objFileID.FileNodeNumber, arrStream[intCount]);
                    objFile.ReaderStream = arrStream[intCount];
                    lstFiles.Add(objFile);
                    intCount++;

                }
                while (ExtrctFile.Count > 0) ;

                // Reached once the spin loop above sees ExtrctFile empty, that is, once each
                // enqueued path has had a finished callback.
                p_objFiles = lstFiles.ToArray();

            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            finally
            {
                // Closes each output stream opened above, whether or not extraction succeeded; a
                // null slot means no stream was opened for it.
                if (null != arrStream)
                    foreach (FileStream stream in arrStream)
                    {
                        if (null != stream)
                            stream.Close();
                    }
            }
            return p_objFiles;
        }

        void objExtractor_FileExtractionFinished(object sender, FileInfoEventArgs e)
        {
            // Removes the head of the queue rather than the entry matching the finished name, so
            // the queue works as a count of outstanding files. A finished entry whose name was
            // never queued removes nothing.
            if (null != ExtrctFile && null != e.FileInfo && ExtrctFile.Contains(e.FileInfo.FileName))
                ExtrctFile.Dequeue();
        }

        /// <summary>
        /// Gets files for the given FolderID
        /// </summary>
        /// <param name="p_objFolderID"></param>
        /// <returns></returns>
        public bool GetFolderFiles(FolderID p_objFolderID)
        {
            // Raises FileFound for each child in the folder's list whose runtime type is exactly
            // SysFile or EDBFile, so folders and other types are passed over. A null id returns
            // false. An id absent from IDToSubObjsMap ends in the catch, is logged, and also
            // returns false.
            List<object> lstFiles = null;
            bool lRetVal = false;
            SysFile objFile = null;
            try
            {
                if (null == p_objFolderID)
                    return lRetVal;
                lstFiles = IDToSubObjsMap[p_objFolderID.FolderNodeNumber];

                foreach (object obj in lstFiles)
                {
                    // The StopScan flag is consumed here: it breaks the loop and is reset, so the
                    // next call runs in full. A stop requested while no folder is being listed
                    // stays set and cuts short the next call instead.
                    if (m_StopScan)
                    {
                        m_StopScan = false;
                        break;
                    }

                    if (null != obj && (obj.GetType().Equals(typeof(SysFile)) || obj.GetType().Equals(typeof(EDBFile))))
                    {
                        objFile = (SysFile)obj;

                        if (null != eFileFound)
                            eFileFound(objFile);
                    }
                }
                // True means the list was walked, even when StopScan cut it short.
                lRetVal = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return lRetVal;
        }

        /// <summary>
        /// Get all Partitions present in the source
        /// </summary>
        /// <returns></returns>
        public PartitionInfo[] GetPartitions()
        {
            // Returns one PartitionInfo, labelled with the image file name without its extension,
            // for example "backup" for "backup.dmg"; no other field is set here.
            PartitionInfo[] lPartInfo = null;
            PartitionInfo objPartInfo = null;

            lPartInfo = new PartitionInfo[1];
            objPartInfo = new PartitionInfo();

            objPartInfo.PartitionLabel = Path.GetFileNameWithoutExtension(FilePath);
            lPartInfo[0] = objPartInfo;

            return lPartInfo;
        }

        /// <summary>
        /// Scans and gets all files for the root directory.
        /// </summary>
        public void GetRootDirectoryFiles()
        {
            List<SysFile> lstFiles = null;
            FolderID objRootID = new FolderID();
            try
            {
                //An HFS+ volume's root directory is its top folder ("Volume/File"); an archive's root files have no folder
                int intDepth = (RawRead || !string.IsNullOrEmpty(HFSFilePath)) ? 1 : 0;
                // Root files are those whose first path has exactly intDepth separators. With
                // RawRead, "Volume\a.pst" splits into 2 parts (1 separator) and is listed, while
                // "Volume\Mail\a.pst" (2 separators) is not. A raw file whose path never resolved
                // keeps a bare name with 0 separators and is not listed.
                lstFiles = IDToObjMap.Values.OfType<SysFile>().Where(objFile => objFile.FilePath[0].Split(Path.DirectorySeparatorChar).Length - 1 == intDepth).ToList();
                // Node numbers come from unsigned reads or archive indexes, and neither is
                // negative, so -1 cannot clash with a real folder's key.
                objRootID.FolderNodeNumber = -1;
                objRootID.ReaderID = ReaderID;
                // ReadFile gives every raw file a parent, so this reaches archive files whose
                // parent path was not in PathToIndexMap; they are attached to the root id.
                lstFiles.Where(objFile => null == objFile.FileID.ParentFolderID).ToList().ForEach(objFile => objFile.FileID.ParentFolderID = objRootID);
                // Assigning rather than appending rebuilds the root list on each call.
                // GetFolderFiles then raises FileFound for every root file.
                IDToSubObjsMap[objRootID.FolderNodeNumber] = lstFiles.Cast<object>().ToList();
                GetFolderFiles(objRootID);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
        }

        public List<SysFolder> GetSubFolders(FolderID p_objFolderID)
        {
            List<SysFolder> lSubFolders = null;

            return lSubFolders;
        }

        public int Read(out byte[] p_btBuffer, long p_lngOffset, int p_intSize)
        {
            int intRead = 0;
            p_btBuffer = null;
            return intRead;
        }

        /// <summary>
        /// Reads bytes of a directly parsed file from the image, mapping the file offset through
        /// the file's extents. FilePath is opened afresh on each call. An id absent from IDToObjMap
        /// returns 0 with a null buffer; a file with no extents returns 0 with a zeroed buffer of
        /// p_intSize bytes.
        /// </summary>
        public int Read(FileID p_objFileID, out byte[] p_btBuffer, long p_lngOffset, int p_intSize)
        {
            int intRead = 0;
            SysFile objFile = null;
            FileStream fsRead = null;
            p_btBuffer = null;

            long lngExtentStart = 0;
            int intBRead = 0;
            int intExtentRead = 0;
            long lngActOff = 0;
            byte[] tmpBuf = null;
            try
            {
                if (null != IDToObjMap && IDToObjMap.ContainsKey(p_objFileID.FileNodeNumber))
                {
                    objFile = (SysFile)IDToObjMap[p_objFileID.FileNodeNumber];
                    fsRead = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // p_btBuffer was set to null above, so a fresh buffer of exactly p_intSize
                    // bytes is always allocated; the return value says how much of it holds data.
                    if (null == p_btBuffer)
                        p_btBuffer = new byte[p_intSize];
                    if (null != objFile && objFile.Offsets != null && objFile.Offsets.Count > 0)
                    {
                        // With one extent the read is a single seek to Offsets[0] plus
                        // p_lngOffset. For an extent at 73728 and an offset of 100, the read
                        // starts at 73828.
                        if (1 == objFile.Offsets.Count)
                        {
                            fsRead.Seek(objFile.Offsets[0] + p_lngOffset, SeekOrigin.Begin);
                            intRead = fsRead.Read(p_btBuffer, 0, p_intSize);
                        }
                        else
                        {
                            //lngExtentStart: where extent i starts in the file; p_lngOffset + intBRead: the next byte to read
                            for (int i = 0; i < objFile.Offsets.Count; i++)
                            {
                                // An extent is used only if the next wanted byte lies before its
                                // end. Take two 8192-byte extents A and B, offset 6000 and size
                                // 4000. Extent 0 supplies 2192 bytes from A+6000 into buffer[0].
                                // Extent 1 starts at file byte 8192, so the remaining 1808 bytes
                                // come from B+0 into buffer[2192]. intBRead then reaches 4000 and
                                // the loop breaks.
                                if (p_lngOffset + intBRead < lngExtentStart + objFile.Sizes[i])
                                {
                                    // For the first extent the general formula reduces to
                                    // Offsets[i] + p_lngOffset, because lngExtentStart and
                                    // intBRead are both 0.
                                    if (0 == lngExtentStart)
                                        lngActOff = objFile.Offsets[i] + p_lngOffset;
                                    else
                                        lngActOff = objFile.Offsets[i] + (p_lngOffset + intBRead - lngExtentStart);
                                    // A read that fits wholly inside one extent goes straight into
                                    // p_btBuffer at index 0. The tmpBuf test keeps later extents
                                    // of a read already under way out of this branch, where they
                                    // would write over the start of the buffer.
                                    if (p_lngOffset + p_intSize <= lngExtentStart + objFile.Sizes[i] && null == tmpBuf)
                                    {
                                        fsRead.Seek(lngActOff, SeekOrigin.Begin);
                                        intExtentRead = fsRead.Read(p_btBuffer, 0, p_intSize);
                                    }
                                    else
                                    {
                                        // When the request runs to or past this extent's end, only
                                        // the bytes up to that end are taken (2192 in the example
                                        // above). Otherwise the last piece is the remainder,
                                        // p_intSize - intBRead.
                                        if (p_lngOffset + p_intSize >= lngExtentStart + objFile.Sizes[i])
                                        {
                                            tmpBuf = new byte[(int)(lngExtentStart + objFile.Sizes[i] - p_lngOffset - intBRead)];
                                            fsRead.Seek(lngActOff, SeekOrigin.Begin);
                                            intExtentRead = fsRead.Read(tmpBuf, 0, tmpBuf.Length);
                                        }
                                        else
                                        {

                                            tmpBuf = new byte[p_intSize - intBRead];
                                            fsRead.Seek(lngActOff, SeekOrigin.Begin);
                                            intExtentRead = fsRead.Read(tmpBuf, 0, p_intSize - intBRead);
                                        }
                                        // Copying at intBRead places each piece after the bytes
                                        // already gathered.
                                        Array.Copy(tmpBuf, 0, p_btBuffer, intBRead, tmpBuf.Length);
                                    }
                                }
                                // lngExtentStart advances by every extent's size, used or not, so
                                // it always holds where the next extent begins in the file's own
                                // byte numbering.
                                lngExtentStart += objFile.Sizes[i];
                                // Extents skipped because they end before the wanted byte all come
                                // before the first read, while intExtentRead is still 0, so they
                                // add nothing here.
                                intBRead += intExtentRead;
                                intRead = intBRead;
                                // The loop stops once the buffer is full; if the extents run out
                                // first, the return value is the shorter count gathered.
                                if (intBRead == p_intSize)
                                    break;
                            }
                        }
                    }

                    fsRead.Close();
                    fsRead = null;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return intRead;
        }

        /// <summary>
        /// A new GUID per instance. It is stamped on every FolderID this reader builds and, through
        /// the parameterised constructor, written back to the caller's FileSystemReaderParams.
        /// </summary>
        public string ReaderID { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public DMGReader()
        {
            // Sets only the raw flag, ReaderID and FilePath; the maps and the logger are created
            // by the other constructor.
            m_blRawRead = false;
            ReaderID = Guid.NewGuid().ToString();
            FilePath = null;
        }

        /// <summary>
        /// Constructor with FileSystemReaderParams
        /// </summary>
        /// <param name="p_objFSReaderParams"></param>
        public DMGReader(FileSystemReaderParams p_objFSReaderParams)
        {
            m_blRawRead = false;
            // The logger that the catch blocks write to is obtained here under the name
            // "DMGReader".
            m_objLogFile = LogManager.GetLogger("DMGReader");
            TORTEZA.FileSystemReaderManager.FileSystemReaderManager objFactory =
                     new TORTEZA.FileSystemReaderManager.FileSystemReaderManager();
            // DriveFilePath becomes FilePath, the image that every later scan and read opens.
            FilePath = p_objFSReaderParams.DriveFilePath;
            ReaderID = Guid.NewGuid().ToString();
            p_objFSReaderParams.ReaderID = ReaderID;
            // The three maps start empty here. PendingFiles, PendingFolders and ExtrctFile are
            // created later, when first needed.
            PathToIndexMap = new Dictionary<string, long>();
            IDToSubObjsMap = new Dictionary<long, List<object>>();
            IDToObjMap = new Dictionary<long, object>();
            // Opening the image here makes a path that cannot be opened for shared reading throw
            // from the constructor, before any scan.
            FileStream = new FileStream(p_objFSReaderParams.DriveFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            m_objReader = new BinaryReader(FileStream);
            //Scan and Read open the image themselves: hold no handle for the reader's life
            m_objReader.Close();
        }

        #endregion

        #region Private Methods

        private System.Collections.Generic.Dictionary<string, long> m_objPathToIndexMap;
        private System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<object>> m_objIDToSubObjsMap;
        private System.Collections.Generic.Dictionary<long, object> m_objIDToObjMap;
        private Queue<string> m_objExtrctFile;
        private System.Collections.Generic.Queue<long> m_objPendingFolders;
        private System.Collections.Generic.Queue<SysFile> m_objPendingFiles;
        /// <summary>
        /// Kept from the latest Scan call; ApplyFilter reads its ScanFilter to decide which files
        /// are registered.
        /// </summary>
        private TORTEZA.FileSystemItems.FSReaderScanParams m_objScanParams;
        private long m_lngTotalFiles;
        private long m_lngScannedFiles;
        private System.IO.FileStream m_objStream;
        private System.IO.BinaryReader m_objReader;
        /// <summary>
        /// Set by StopScan and cleared by GetFolderFiles when it stops; no other method reads it.
        /// </summary>
        private bool m_StopScan = false;
        private bool m_blRawRead;
        /// <summary>
        /// Reads a raw-read dmg image: locates the HFS partition from the partition map
        /// and walks the catalog blocks to collect folders and files.
        /// </summary>
        /// <param name="p_objReader"></param>
        private void ReadRWDmg(BinaryReader p_objReader)
        {
            short lintNoOfPart = 0;
            int lintCheck = 0;
            int lintBlkSize = 4096;
            long lngPos = 0;
            long lngBlkSizeCntr = 0;
            DMGCommonStructure.HFSStruct objHFSStruct;
            DMGCommonStructure.PartitionMapInfo objPartInfo = null;
            DMGCommonStructure.PartitionMapInfo objPrevPartInfo = null;
            try
            {
                // Partition map entries are read from byte 512 onwards, one every 512 bytes.
                p_objReader.BaseStream.Seek(512, SeekOrigin.Begin);
                lngPos = p_objReader.BaseStream.Position;
                do
                {
                    // ProcessHeader reads the entry at lngPos and the HFS header it points to,
                    // decrements lintNoOfPart and moves lngPos to the next entry. The loop stops
                    // at an entry named "disk image" of type "Apple_HFS", or when the count falls
                    // to 1. Either way objHFSStruct comes from the last entry read.
                    objHFSStruct = ProcessHeader(p_objReader, ref lintNoOfPart, ref lngPos, ref objPartInfo, ref objPrevPartInfo);

                    if (objPartInfo.m_strName.Equals("disk image") && objPartInfo.m_strType.Equals("Apple_HFS"))
                        break;
                }
                while (lintNoOfPart - 1 > 0);

                // Progress is reported at fixed points on this path: 20 here, 50 when ProcessBlks
                // turns backwards, then 80 and 100.
                if (null != eUpdatePercent)
                    eUpdatePercent(20);
                // The start position is the first extent's start block of fork record 2 in the HFS
                // header, times 4096, plus a fixed 45008. A start block of 10 gives 85968, and the
                // next step adds 64 to reach 86032.
                p_objReader.BaseStream.Seek((objHFSStruct.
                                                    m_BlkDataInfo[2].m_DataBlks[0].m_intStartBlk * 4096L) + 45008, SeekOrigin.Begin);
                p_objReader.BaseStream.Position += 64;
                lngBlkSizeCntr = p_objReader.BaseStream.Position = lngPos = p_objReader.BaseStream.Position;

                #region Read the Blk Size
                // Finds the block size and the start block. While the big-endian word at the
                // position is 0, the position steps back 4096 bytes and lintBlkSize grows by 4096.
                // If the word at P is 0 and the word at P-4096 is not, scanning starts at P-4096
                // with 8192-byte blocks. A non-zero word at P keeps 4096 and P.
                while (0 == lintCheck)
                {
                    lintCheck = ReadInt32(p_objReader);
                    if (0 == lintCheck)
                    {
                        p_objReader.BaseStream.Position -= 4;
                        lngBlkSizeCntr = p_objReader.BaseStream.Position = p_objReader.BaseStream.Position - 4096;
                        lngPos = p_objReader.BaseStream.Position = lngBlkSizeCntr;
                        lintBlkSize += 4096;
                    }
                }
                // ReadInt32 has moved past the non-zero word; stepping back 4 puts lngPos on it,
                // so the first block ProcessBlks reads begins there.
                p_objReader.BaseStream.Position = p_objReader.BaseStream.Position - 4;
                lngPos = p_objReader.BaseStream.Position = p_objReader.BaseStream.Position;
                lngBlkSizeCntr = p_objReader.BaseStream.Position;
                #endregion
                // Walks the catalog blocks; through ReadRecord, ReadFolder and ReadFile it fills
                // the maps and raises events as items are met.
                ProcessBlks(p_objReader, ref lngPos, lintBlkSize);

                if (null != eUpdatePercent)
                    eUpdatePercent(80);

                // Runs after all blocks are read, so folders that were read after their children
                // are in IDToObjMap by now.
                ProcPendingObjects();
                if (null != eUpdatePercent)
                    eUpdatePercent(100);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Reads one partition map entry at p_lngPos and the HFS header it leads to. It then moves
        /// p_lngPos on by 512 and remembers this entry for the next call. On the first call
        /// p_intNoOfPart is 0 and is set from the entry's own count.
        /// </summary>
        private DMGCommonStructure.HFSStruct ProcessHeader(BinaryReader p_objReader, ref short p_intNoOfPart, ref long p_lngPos,
                                            ref DMGCommonStructure.PartitionMapInfo p_objPartInfo, ref DMGCommonStructure.PartitionMapInfo p_objPrevPartInfo)
        {
            DMGCommonStructure.HFSStruct objHFSStruct;
            objHFSStruct = new DMGCommonStructure.HFSStruct();
            try
            {
                p_objReader.BaseStream.Position = p_lngPos;

                p_objPartInfo = ReadPartInfo(p_objReader);

                if (p_intNoOfPart == 0)
                    p_intNoOfPart = (short)p_objPartInfo.m_intNoOfPart;
                // The first formula applies only on the first call, since the count is decremented
                // before any later call. A first entry of size 63 gives (63+3)*512 = 33792. A
                // later entry of size 100 after one of size 63 gives (100+63-1)*512 = 82944.
                if (p_intNoOfPart == (short)p_objPartInfo.m_intNoOfPart)
                    p_objReader.BaseStream.Position = (p_objPartInfo.m_intSizeOfPart + 3) * 512L;
                else
                    p_objReader.BaseStream.Position = (p_objPartInfo.m_intSizeOfPart + (p_objPrevPartInfo.m_intSizeOfPart - 1)) * 512L;

                objHFSStruct = ReadHFSHeader(p_objReader);
                p_intNoOfPart--;
                // Moves to the next entry 512 bytes after this one, wherever the header read left
                // the stream.
                p_objReader.BaseStream.Position = p_lngPos + 512;
                p_lngPos = p_objReader.BaseStream.Position;
                p_objPrevPartInfo = p_objPartInfo;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return objHFSStruct;
        }

        /// <summary>
        /// Second pass of direct parsing. It gives pending folders their full path and raises
        /// FolderFound for them, then rewrites the FilePath of pending files. Pending files already
        /// raised FileFound in ApplyFilter, so they get no second event.
        /// </summary>
        private void ProcPendingObjects()
        {
            string lstrName = null;
            SysFolder objFolder = null;
            long lngFolderNodeNumber = 0;
            try
            {

                //Pending Folders
                if (null != PendingFolders && PendingFolders.Count > 0)
                {
                    while (true)
                    {
                        // A folder whose parent is still queued goes to the back of the queue, so
                        // parents are finished before their children. A node number not in
                        // IDToObjMap is dropped.
                        lngFolderNodeNumber = PendingFolders.Dequeue();
                        if (IDToObjMap.ContainsKey(lngFolderNodeNumber))
                        {
                            objFolder = (SysFolder)IDToObjMap[lngFolderNodeNumber];
                            if (PendingFolders.Contains(objFolder.ParentFolderID))
                            {
                                PendingFolders.Enqueue(lngFolderNodeNumber);
                                continue;
                            }
                            lstrName = objFolder.Name;
                            // The path is taken as GetParentName leaves it, so a folder whose
                            // ancestors are still absent keeps only the part it could build,
                            // possibly just its name.
                            GetParentName((int)objFolder.ParentFolderID, ref lstrName);
                            objFolder.FolderPath = lstrName;
                            IDToObjMap[lngFolderNodeNumber] = objFolder;
                            if (null != eFolderFound)
                                eFolderFound(objFolder);

                        }
                        if (0 == PendingFolders.Count)
                            break;
                    }
                }

                //Pending Files
                if (null != PendingFiles && PendingFiles.Count > 0)
                {
                    while (PendingFiles.Count > 0)
                    {
                        SysFile objFile = PendingFiles.Dequeue();
                        lstrName = objFile.Name;
                        // A file's path is replaced only when at least one ancestor is found;
                        // otherwise its bare name stays in FilePath[0].
                        if (GetParentName((int)objFile.FileID.ParentFolderID.FolderNodeNumber, ref lstrName))
                        {
                            if (null != objFile.FilePath && objFile.FilePath.Count > 0)
                                objFile.FilePath[0] = lstrName;
                            else
                            {
                                objFile.FilePath = new List<string>();
                                objFile.FilePath.Add(lstrName);
                            }
                        }
                    }
                }

                PendingFiles.Clear();
                PendingFolders.Clear();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
        }

        private void ProcessBlks(BinaryReader p_objReader, ref long p_lngPos)
        {
            byte[] btBlock = null;
            bool lblReadBackward = false;
            long lngStartPos = p_lngPos;
            int lintCount = 0;
            MemoryStream stream = null;
            BinaryReader reader = null;
            try
            {
                if (null == p_objReader || p_lngPos < 0)
                    return;
                while (true)
                {
                    btBlock = p_objReader.ReadBytes(4096);

                    stream = new MemoryStream(btBlock);
                    reader = new BinaryReader(stream);
                    int intSig = reader.ReadInt32();
                    if (0 == intSig)
                    {
                        if (!lblReadBackward)
                        {
                            lblReadBackward = true;
                            p_objReader.BaseStream.Position = (lngStartPos - 4096);
                            p_lngPos = p_objReader.BaseStream.Position;
                            if (null != eUpdatePercent)
                                eUpdatePercent(50);
                            reader.Close();
                            stream.Close();
                            stream = null;
                            reader = null;
                            btBlock = null;
                            continue;
                        }
                        else
                            return;

                    }
                    stream.Seek(0, SeekOrigin.Begin);

                    ReadRecord(ref reader);

                    if (!lblReadBackward)
                        p_lngPos = p_lngPos + 4096;
                    else
                        p_lngPos = p_lngPos - 4096;
                    p_objReader.BaseStream.Position = p_lngPos;
                    lintCount++;

                    reader.Close();
                    stream.Close();
                    stream = null;
                    reader = null;
                    btBlock = null;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
        }

        private void ProcessBlks(BinaryReader p_objReader, ref long p_lngPos, int p_intBlkSize)
        {
            // Reads catalog blocks of p_intBlkSize bytes forward from p_lngOffset until a block
            // whose first four bytes are zero. It then reads backward from one block before the
            // start until another such block, and returns. Starting at 1,000,000 with 8192-byte
            // blocks, it reads 1,000,000, 1,008,192 and so on, then 991,808, 983,616 and so on.
            byte[] btBlock = null;
            bool lblReadBackward = false;
            long lngStartPos = p_lngPos;
            int lintCount = 0;
            MemoryStream stream = null;
            BinaryReader reader = null;
            try
            {
                if (null == p_objReader || p_lngPos < 0)
                    return;
                while (true)
                {
                    // Near the end of the image ReadBytes returns a shorter block. One with fewer
                    // than four bytes makes ReadInt32 throw, which ends the walk through the
                    // catch.
                    btBlock = p_objReader.ReadBytes(p_intBlkSize);

                    stream = new MemoryStream(btBlock);
                    reader = new BinaryReader(stream);
                    // Only the zero test matters, so this little-endian read needs no byte swap.
                    int intSig = reader.ReadInt32();
                    if (0 == intSig)
                    {
                        if (!lblReadBackward)
                        {
                            lblReadBackward = true;
                            // Backward reading starts one block below lngStartPos, the first
                            // forward block, so that block is not read twice.
                            p_objReader.BaseStream.Position = lngStartPos - p_intBlkSize;
                            p_lngPos = p_objReader.BaseStream.Position;
                            if (null != eUpdatePercent)
                                eUpdatePercent(50);
                            reader.Close();
                            stream.Close();
                            stream = null;
                            reader = null;
                            btBlock = null;
                            continue;
                        }
                        else
                            return;

                    }
                    // Rewinds past the four-byte test so ReadRecord sees the block from its first
                    // byte. Positions inside the block then run from 0 to p_intBlkSize, and
                    // ReadRecord's bounds depend on that.
                    stream.Seek(0, SeekOrigin.Begin);

                    ReadRecord(ref reader, p_intBlkSize);


                    if (!lblReadBackward)
                        p_lngPos = p_lngPos + p_intBlkSize;
                    else
                        p_lngPos = p_lngPos - p_intBlkSize;
                    // The position is set on each pass because ReadBytes has already moved the
                    // image stream one block forward, which in backward mode is the wrong
                    // direction.
                    p_objReader.BaseStream.Position = p_lngPos;
                    lintCount++;

                    reader.Close();
                    stream.Close();
                    stream = null;
                    reader = null;
                    btBlock = null;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
        }

        private bool ReadRecord(ref BinaryReader p_objReader)
        {
            bool lblStatus = false;
            long lngPos = 0;
            short lintNameLen = 0;
            SysFolder objFolder = null;
            SysFile objFile = null;
            byte btType = 0;

            try
            {
                while (p_objReader.BaseStream.Position + 256 <
                                            p_objReader.BaseStream.Length)
                {
                    lngPos = p_objReader.BaseStream.Position;
                    p_objReader.BaseStream.Position += 4;
                    lintNameLen = ReadInt16(p_objReader);
                    lintNameLen *= 2;
                    lintNameLen += 1;
                    if (1 == lintNameLen)
                        p_objReader.BaseStream.Position += 4;
                    else if (lintNameLen > (4096 - p_objReader.BaseStream.Position) || lintNameLen < 0)
                        p_objReader.BaseStream.Position -= 4;
                    else
                    {
                        p_objReader.BaseStream.Position += lintNameLen;
                        btType = p_objReader.ReadByte();
                        if (6 == btType)
                            p_objReader.BaseStream.Position += 10;
                        else if (1 == btType || 2 == btType)
                        {
                            p_objReader.BaseStream.Position = lngPos;
                            --lintNameLen;
                            if (1 == btType)
                            {
                                objFolder = ReadFolder(p_objReader, lintNameLen);
                                lblStatus = true;
                            }
                            else if (2 == btType)
                            {
                                objFile = ReadFile(p_objReader, lintNameLen);
                                lblStatus = true;
                            }
                            if (2 == btType)
                            {
                                p_objReader.BaseStream.Position += 142;
                                lngPos = p_objReader.BaseStream.Position;
                            }
                            else if (1 == btType)
                            {
                                if (null != objFolder && !string.IsNullOrEmpty(objFolder.FolderPath)
                                    && !objFolder.FolderPath.Contains(Path.DirectorySeparatorChar))
                                {
                                    p_objReader.BaseStream.Position += 76;
                                    lngPos = p_objReader.BaseStream.Position;

                                }
                                else
                                {
                                    p_objReader.BaseStream.Position += 66;
                                    lngPos = p_objReader.BaseStream.Position;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return lblStatus;
        }

        /// <summary>
        /// Slides through one catalog block looking for folder and file records, and returns true
        /// if at least one was read. At each candidate position it skips a four-byte field, reads a
        /// big-endian character count and turns it into a byte count. It then checks whether the
        /// byte after the name is 1 (folder), 2 (file) or 6.
        /// </summary>
        private bool ReadRecord(ref BinaryReader p_objReader, int p_intBlkSize)
        {
            bool lblStatus = false;
            long lngPos = 0;
            short lintNameLen = 0;
            SysFolder objFolder = null;
            SysFile objFile = null;
            byte btType = 0;


            try
            {
                // Candidates are tried only while more than 256 bytes follow the position, so in a
                // 4096-byte block nothing starting at 3840 or later is examined.
                while (p_objReader.BaseStream.Position + 256 <
                                            p_objReader.BaseStream.Length)
                {
                    lngPos = p_objReader.BaseStream.Position;
                    p_objReader.BaseStream.Position += 4;
                    lintNameLen = ReadInt16(p_objReader);
                    // Characters become bytes plus one: a count of 5 gives 11. Because the value
                    // is a short, a count above 16383 overflows to a negative number (32767 gives
                    // -1), which the test below rejects.
                    lintNameLen *= 2;
                    lintNameLen += 1;
                    // A zero count skips four more bytes, ten from the candidate start. A length
                    // that is negative or would not fit in the rest of the block steps back four
                    // bytes, so the next candidate starts two bytes further on.
                    if (1 == lintNameLen)
                        p_objReader.BaseStream.Position += 4;
                    else if (lintNameLen > (p_intBlkSize - p_objReader.BaseStream.Position) || lintNameLen < 0)
                        p_objReader.BaseStream.Position -= 4;
                    else
                    {
                        // Skips the name and reads the type byte that follows it. Type 6 is passed
                        // by 10 bytes; for any type other than 1, 2 or 6, scanning simply resumes
                        // after the type byte.
                        p_objReader.BaseStream.Position += lintNameLen;
                        btType = p_objReader.ReadByte();
                        if (6 == btType)
                            p_objReader.BaseStream.Position += 10;
                        else if (1 == btType || 2 == btType)
                        {
                            // For folders and files the stream goes back to the record start, and
                            // the byte count drops to the true name length (10 for 5 characters).
                            // ReadFolder and ReadFile then read the record from its start.
                            p_objReader.BaseStream.Position = lngPos;
                            --lintNameLen;
                            if (1 == btType)
                            {
                                objFolder = ReadFolder(p_objReader, lintNameLen);
                                lblStatus = true;
                            }
                            else if (2 == btType)
                            {
                                objFile = ReadFile(p_objReader, lintNameLen);
                                lblStatus = true;
                            }
                            if (2 == btType)
                            {
                                // ReadFile leaves the stream just after the first extent start
                                // field, so the next candidate is 142 bytes beyond that point.
                                p_objReader.BaseStream.Position += 142;
                                lngPos = p_objReader.BaseStream.Position;

                            }
                            else if (1 == btType)
                            {
                                // ReadFolder leaves the stream at its last-access field. From
                                // there a folder whose path holds no separator moves on 76 bytes,
                                // any other folder 66.
                                if (null != objFolder && !string.IsNullOrEmpty(objFolder.FolderPath)
                                    && !objFolder.FolderPath.Contains(Path.DirectorySeparatorChar))
                                {
                                    p_objReader.BaseStream.Position += 76;
                                    lngPos = p_objReader.BaseStream.Position;

                                }
                                else
                                {
                                    p_objReader.BaseStream.Position += 66;
                                    lngPos = p_objReader.BaseStream.Position;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return lblStatus;
        }

        /// <summary>
        /// Parses a file record from its start: parent id, name, node number, three timestamps,
        /// sizes and the extent list, then registers it through ApplyFilter. If a step throws, the
        /// partly filled SysFile is still returned.
        /// </summary>
        private SysFile ReadFile(BinaryReader p_objReader, short p_intNameLen)
        {
            SysFile objFile = null;
            long lngExtentOffset = 0;
            long lngExtentSize = 0;
            string lstrPath = string.Empty;
            FolderID objParent = null;
            long lngPos = 0;
            try
            {
                objFile = new SysFile();
                objParent = new FolderID();
                objFile.FileID = new FileID();
                objFile.ParentFolderIDs = new List<FolderID>();

                // The record's first four bytes, big-endian, are the parent folder's node number.
                objParent.FolderNodeNumber = ReadUInt32(p_objReader);
                objParent.ReaderID = ReaderID;
                p_objReader.BaseStream.Position += 3;
                // The name is decoded with Encoding.Unicode, p_intNameLen bytes long, starting one
                // byte past the length field; NUL characters are trimmed from both ends.
                objFile.Name = Encoding.Unicode.GetString(p_objReader.ReadBytes(p_intNameLen)).Trim(new char[] { '\0' });
                objFile.Name = RemoveInvalidCharsFromFileName(objFile.Name);
                objFile.ShortName = objFile.Name;
                p_objReader.BaseStream.Position += 7;
                objFile.FileID.FileNodeNumber = ReadUInt32(p_objReader);
                objFile.FileID.ParentFolderID = objParent;
                objFile.Created = this.FromHFSTime(ReadUInt32(p_objReader));
                objFile.Modified = this.FromHFSTime(ReadUInt32(p_objReader));
                p_objReader.BaseStream.Position += 4;
                objFile.LastAccess = this.FromHFSTime(ReadUInt32(p_objReader));
                p_objReader.BaseStream.Position += 64;
                objFile.ActualSize = ReadUInt32(p_objReader);
                p_objReader.BaseStream.Position += 5;
                objFile.SizeOnDisk = ReadUInt32(p_objReader);
                // The stored count is shifted left by 4, that is multiplied by 16, so 256 becomes
                // 4096.
                objFile.SizeOnDisk <<= 4;
                objFile.Sizes = new List<long>();
                objFile.Sizes.Add(objFile.SizeOnDisk);
                objFile.ParentFolderIDs.Add(objParent);
                objFile.FilePath = new List<string>();
                lstrPath = objFile.Name;
                // The path is built at once when the parent chain is known. Otherwise the file is
                // queued, and FilePath[0] holds the bare name until ProcPendingObjects rewrites
                // it.
                if (false == GetParentName((int)objFile.ParentFolderIDs[0].FolderNodeNumber, ref lstrPath))
                {
                    if (null == PendingFiles)
                        PendingFiles = new Queue<SysFile>();
                    PendingFiles.Enqueue(objFile);
                }
                objFile.FilePath.Add(lstrPath);
                p_objReader.BaseStream.Position -= 1;
                // Offsets and Sizes are recreated here so they pair one to one; the single
                // SizeOnDisk entry added to Sizes above does not survive.
                objFile.Offsets = new List<long>();
                objFile.Sizes = new List<long>();
                while (true)
                {
                    // Extents are read as pairs of big-endian start block and block count until a
                    // start of 0. A start of 10 with a count of 3 becomes offset 10*4096+32768 =
                    // 73728 and size 12288.
                    lngExtentOffset = ReadUInt32(p_objReader);
                    // Records the position after the first start field. The stream is restored to
                    // it at the end, so ReadRecord's fixed skip is measured from there.
                    if (0 == objFile.Offsets.Count)
                        lngPos = p_objReader.BaseStream.Position;
                    // A file whose first start is 0 ends up with no extents, and Read returns 0
                    // bytes for it.
                    if (0 == lngExtentOffset)
                        break;
                    lngExtentOffset *= 4096L;
                    lngExtentOffset += 32768L;
                    objFile.Offsets.Add(lngExtentOffset);
                    lngExtentSize = ReadUInt32(p_objReader);
                    lngExtentSize *= 4096;
                    objFile.Sizes.Add(lngExtentSize);
                }

                ApplyFilter(objFile);
                p_objReader.BaseStream.Position = lngPos;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return objFile;
        }

        /// <summary>
        /// Registers a file in IDToObjMap, in its parent's child list and through FileFound,
        /// subject to the scan filter.
        /// </summary>
        private void ApplyFilter(SysFile p_objFile)
        {
            try
            {
                //Apply Filters on Scan.
                if (!m_objScanParams.ScanFilter.ALL)
                {

                    // Only names containing a dot are considered. The extension runs from the last
                    // dot, so "a.b.PST" gives ".PST", and it is compared case-insensitively. Files
                    // filtered out are never stored, so later listings and searches do not see
                    // them either.
                    if (!string.IsNullOrEmpty(p_objFile.Name) && p_objFile.Name.Contains("."))
                    {
                        string lstrExtn = p_objFile.Name.Substring(p_objFile.Name.LastIndexOf("."));

                        if (!string.IsNullOrEmpty(lstrExtn))
                        {
                            // Each flag admits one extension, except EML, which admits both ".eml"
                            // and ".emlx".
                            if (m_objScanParams.ScanFilter.EDB && lstrExtn.Equals(".edb", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.OST && lstrExtn.Equals(".ost", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.PST && lstrExtn.Equals(".pst", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.BAT && lstrExtn.Equals(".bat", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.DBX && lstrExtn.Equals(".dbx", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.MBOX && lstrExtn.Equals(".mbox", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.EML && lstrExtn.Equals(".eml", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.EML && lstrExtn.Equals(".emlx", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.MSG && lstrExtn.Equals(".msg", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.NSF && lstrExtn.Equals(".nsf", StringComparison.OrdinalIgnoreCase) ||
                                m_objScanParams.ScanFilter.OLM && lstrExtn.Equals(".olm", StringComparison.OrdinalIgnoreCase))
                            {
                                // The map check keeps and announces the first file with a given
                                // node number; later files with the same number are ignored.
                                if (!IDToObjMap.ContainsKey(p_objFile.FileID.FileNodeNumber))
                                {
                                    IDToObjMap.Add(p_objFile.FileID.FileNodeNumber, p_objFile);
                                    AddToCollection(p_objFile);
                                    if (null != eFileFound)
                                        eFileFound(p_objFile);

                                }

                            }
                        }
                    }
                }
                else
                {
                    // With ALL set, FileFound is raised even for a node number already in the map,
                    // but the child-list and map entries are added only once.
                    if (!IDToObjMap.ContainsKey(p_objFile.FileID.FileNodeNumber))
                    {
                        AddToCollection(p_objFile);
                    }
                    if (null != eFileFound)
                        eFileFound(p_objFile);
                    if (!IDToObjMap.ContainsKey(p_objFile.FileID.FileNodeNumber))
                        IDToObjMap.Add(p_objFile.FileID.FileNodeNumber, p_objFile);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }

        }

        /// <summary>
        /// Files are appended to the list of their first parent, which is created on first use.
        /// Folders get only an empty list, so lookups by their id succeed. Types are matched
        /// exactly, so anything else, EDBFile included, is passed over.
        /// </summary>
        private void AddToCollection(object p_objToAdd)
        {
            SysFile objFile = null;
            SysFolder objFolder = null;
            if (null == p_objToAdd)
                return;
            try
            {
                List<object> objSubObjs;
                if (p_objToAdd.GetType().Equals(typeof(SysFile)))
                {
                    objFile = (SysFile)p_objToAdd;
                    if (IDToSubObjsMap.ContainsKey(objFile.ParentFolderIDs[0].FolderNodeNumber))
                    {
                        objSubObjs = IDToSubObjsMap[objFile.ParentFolderIDs[0].FolderNodeNumber];
                        objSubObjs.Add(objFile);
                        IDToSubObjsMap[objFile.ParentFolderIDs[0].FolderNodeNumber] = objSubObjs;
                    }
                    else
                    {
                        objSubObjs = new List<object>();
                        objSubObjs.Add(objFile);
                        IDToSubObjsMap.Add(objFile.ParentFolderIDs[0].FolderNodeNumber, objSubObjs);
                    }
                }
                else if (p_objToAdd.GetType().Equals(typeof(SysFolder)))
                {
                    objFolder = (SysFolder)p_objToAdd;
                    if (!IDToSubObjsMap.ContainsKey(objFolder.FolderID.FolderNodeNumber))
                    {
                        objSubObjs = new List<object>();
                        IDToSubObjsMap.Add(objFolder.FolderID.FolderNodeNumber, objSubObjs);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Parses a folder record the same way ReadFile parses a file, stores it, and either raises
        /// FolderFound at once or queues it for ProcPendingObjects. It leaves the stream at the
        /// last-access field, from which ReadRecord's skip is measured.
        /// </summary>
        private SysFolder ReadFolder(BinaryReader p_objReader, short p_intNameLen)
        {
            SysFolder objFolder = null;
            string lstrFPath = string.Empty;
            try
            {
                objFolder = new SysFolder();
                objFolder.FolderID = new FolderID();
                objFolder.FolderID.ReaderID = ReaderID;
                objFolder.ParentFolderID = ReadUInt32(p_objReader);
                p_objReader.BaseStream.Position += 3;
                // Decoded as in ReadFile: Encoding.Unicode from one byte past the length field,
                // with NULs trimmed.
                objFolder.Name = Encoding.Unicode.GetString(p_objReader.ReadBytes(p_intNameLen)).Trim(new char[] { '\0' }); ;
                objFolder.Name = RemoveInvalidCharsFromFileName(objFolder.Name);
                lstrFPath = objFolder.ShortName = objFolder.Name;
                p_objReader.BaseStream.Position += 7;
                objFolder.FolderID.FolderNodeNumber = ReadUInt32(p_objReader);
                objFolder.Created = this.FromHFSTime(ReadUInt32(p_objReader));
                objFolder.Modified = this.FromHFSTime(ReadUInt32(p_objReader));
                p_objReader.BaseStream.Position += 4;
                objFolder.LastAccess = this.FromHFSTime(ReadUInt32(p_objReader));
                p_objReader.BaseStream.Position -= 4;
                GetParentName((int)objFolder.ParentFolderID, ref lstrFPath);
                objFolder.FolderPath = lstrFPath;
                // The folder enters both maps before the pending test, so records read later can
                // resolve their paths through it.
                if (!IDToSubObjsMap.ContainsKey(objFolder.FolderID.FolderNodeNumber))
                {
                    AddToCollection(objFolder);
                }
                if (!IDToObjMap.ContainsKey(objFolder.FolderID.FolderNodeNumber))
                    IDToObjMap.Add(objFolder.FolderID.FolderNodeNumber, objFolder);
                // Node number 2 is never queued. Any other folder is queued if node 2 is not yet
                // in IDToObjMap, or if its path still equals its bare name because no ancestor was
                // found. So a folder read before node 2 is queued even when its path resolved.
                if ((objFolder.FolderID.FolderNodeNumber != 2 && !IDToObjMap.ContainsKey(2))
                    || (objFolder.FolderID.FolderNodeNumber != 2 && null != objFolder && !string.IsNullOrEmpty(objFolder.Name) && objFolder.Name.Equals(objFolder.FolderPath)))
                {
                    if (null == PendingFolders)
                        PendingFolders = new Queue<long>();
                    PendingFolders.Enqueue(objFolder.FolderID.FolderNodeNumber);
                }
                else
                {
                    if (null != eFolderFound)
                        eFolderFound(objFolder);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return objFolder;
        }

        /// <summary>
        /// Has DateTimeKind.Unspecified, unlike the UTC epoch that FromHFSTime builds.
        /// </summary>
        private static DateTime UnixEpoch
        {
            get
            {
                return new DateTime(1970, 1, 1);
            }
        }

        public static DateTime FromUnixTime(double unixTime)
        {
            return UnixEpoch.AddSeconds(unixTime);
        }
        public static double ToUnixTime(DateTime dateTime)
        {
            return (dateTime - UnixEpoch).TotalSeconds;
        }


        /// <summary>
        /// Parses a hex string and subtracts a fixed offset to shift an HFS timestamp
        /// toward the Unix epoch.
        /// </summary>
        /// <param name="hexNumber"></param>
        /// <returns></returns>
        public static long ParseHexStringToUnixTime(string hexNumber)
        {
            // Removes every 'x', so a "0x" prefix parses. Input "7c25b080" is 2082844800 and
            // yields 0. A string that TryParse rejects leaves value at 0 and yields -2082844800.
            hexNumber = hexNumber.Replace("x", string.Empty);
            long value = 0;
            Int64.TryParse(hexNumber, System.Globalization.NumberStyles.HexNumber, null, out value);
            value -= 2082844800;
            return value;
        }

        /// <summary>
        /// Converts by formatting the value as hex and parsing it back, then adds the shifted
        /// seconds to 1970-01-01 UTC; an HFS value of 0 gives 1904-01-01. Any exception returns
        /// DateTime.MinValue.
        /// </summary>
        internal DateTime FromHFSTime(long hfsTime)
        {
            DateTime epochTime = DateTime.MinValue;

            try
            {
                string strHexVal = hfsTime.ToString("x");
                long unixTime = ParseHexStringToUnixTime(strHexVal);
                DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                epochTime = unixEpoch.AddSeconds(unixTime);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return epochTime;
        }

        /// <summary>
        /// Reads 512 bytes of header fields in order, all big-endian. They are two 16-bit values, 3
        /// words, 4 timestamps, 10 more words, a 64-bit value and 8 words, followed by 5 fork
        /// records of 80 bytes each. A fork record is a size, two words and 8 start-and-count
        /// pairs. ReadRWDmg uses only the first extent of fork record 2.
        /// </summary>
        private DMGCommonStructure.HFSStruct ReadHFSHeader(BinaryReader p_objReader)
        {
            DMGCommonStructure.HFSStruct objHFSStruct;
            objHFSStruct = new DMGCommonStructure.HFSStruct();
            try
            {
                objHFSStruct.m_intHFSSig = ReadUInt16(p_objReader);
                objHFSStruct.m_intHFSVersion = ReadUInt16(p_objReader);
                objHFSStruct.m_intAttributes = ReadUInt32(p_objReader);
                objHFSStruct.m_intLastMountedVer = ReadUInt32(p_objReader);
                objHFSStruct.m_intJournalInfoBlk = ReadUInt32(p_objReader);

                objHFSStruct.m_dtCreated = this.FromHFSTime(ReadUInt32(p_objReader));
                objHFSStruct.m_dtModified = this.FromHFSTime(ReadUInt32(p_objReader));
                objHFSStruct.m_dtBackup = this.FromHFSTime(ReadUInt32(p_objReader));
                objHFSStruct.m_dtChecked = this.FromHFSTime(ReadUInt32(p_objReader));

                objHFSStruct.m_intFileCnt = ReadUInt32(p_objReader);
                objHFSStruct.m_intFoldrCnt = ReadUInt32(p_objReader);

                objHFSStruct.m_intBlkSize = ReadUInt32(p_objReader);

                objHFSStruct.m_intTotalBlk = ReadUInt32(p_objReader);
                objHFSStruct.m_intFreeBlks = ReadUInt32(p_objReader);

                objHFSStruct.m_intNextAlloc = ReadUInt32(p_objReader);

                objHFSStruct.m_intSrcClmpSize = ReadUInt32(p_objReader);
                objHFSStruct.m_intDataClmpSize = ReadUInt32(p_objReader);
                objHFSStruct.m_intNextCatID = ReadUInt32(p_objReader);
                objHFSStruct.m_intWriteCnt = ReadUInt32(p_objReader);

                objHFSStruct.m_intEncdngBtMp = ReadUInt64(p_objReader);

                objHFSStruct.m_intFinderInfo = new uint[8];
                for (int i = 0; i < 8; i++)
                    objHFSStruct.m_intFinderInfo[i] = ReadUInt32(p_objReader);

                objHFSStruct.m_BlkDataInfo = new DMGCommonStructure.HFSPlusForkData[5];
                for (int i = 0; i < 5; i++)
                {
                    objHFSStruct.m_BlkDataInfo[i].m_lngLogicalSize = ReadUInt64(p_objReader);
                    objHFSStruct.m_BlkDataInfo[i].m_intClmpSize = ReadUInt32(p_objReader);
                    objHFSStruct.m_BlkDataInfo[i].m_intTotalBlk = ReadUInt32(p_objReader);

                    objHFSStruct.m_BlkDataInfo[i].m_DataBlks = new DMGCommonStructure.BlkInfo[8];
                    for (int j = 0; j < 8; j++)
                    {
                        objHFSStruct.m_BlkDataInfo[i].m_DataBlks[j].m_intStartBlk = ReadUInt32(p_objReader);
                        objHFSStruct.m_BlkDataInfo[i].m_DataBlks[j].m_intBlkCnt = ReadUInt32(p_objReader);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return objHFSStruct;
        }

        /// <summary>
        /// Reads one 80-byte entry. It holds two 16-bit values and three 32-bit values (count,
        /// start, size), then two 32-byte UTF-8 strings with trailing NULs removed.
        /// </summary>
        private DMGCommonStructure.PartitionMapInfo ReadPartInfo(BinaryReader p_objReader)
        {
            DMGCommonStructure.PartitionMapInfo objPartInfo = null;
            try
            {
                objPartInfo = new DMGCommonStructure.PartitionMapInfo();
                objPartInfo.m_intSig = ReadUInt16(p_objReader);
                objPartInfo.m_intReserved1 = ReadUInt16(p_objReader);
                objPartInfo.m_intNoOfPart = ReadUInt32(p_objReader);
                objPartInfo.m_intStartSect = ReadUInt32(p_objReader);
                objPartInfo.m_intSizeOfPart = ReadUInt32(p_objReader);
                objPartInfo.m_strName = Encoding.UTF8.GetString(p_objReader.ReadBytes(32)).TrimEnd(new char[] { '\0' });
                objPartInfo.m_strType = Encoding.UTF8.GetString(p_objReader.ReadBytes(32)).TrimEnd(new char[] { '\0' });
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return objPartInfo;
        }

        /// <summary>
        /// Used when the signature does not select direct parsing; opens the image with SevenZip.
        /// An ISO is extracted directly. Otherwise the image's entries go into a Tmp folder named
        /// after the image beside the entry assembly. A file there ending in "hfs" becomes
        /// HFSFilePath, and that inner image is extracted in turn. Errors are logged and rethrown,
        /// so Scan returns false.
        /// </summary>
        private void ExtractFrmDmg()
        {
            string outPutFolderPath = null;
            SevenZipExtractor objExtractor = null;
            SevenZipExtractor objFileToExtrct = null;

            try
            {
                objExtractor = new SevenZipExtractor(FilePath);
                string tmpPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location)
                      + Path.DirectorySeparatorChar + "Tmp";
                if (!Directory.Exists(tmpPath))
                    Directory.CreateDirectory(tmpPath);
                outPutFolderPath = tmpPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(FilePath);

                if (!Directory.Exists(outPutFolderPath))
                    Directory.CreateDirectory(outPutFolderPath);

                if (objExtractor.Format == InArchiveFormat.Iso)
                    ExtractFiles(ref outPutFolderPath, ref objExtractor);
                else
                {
                    List<string> lstToExtrct = new List<string>();
                    foreach (string lstrEntry in objExtractor.ArchiveFileNames)
                    {
                        // Entries whose resolved path would leave the output folder are not
                        // extracted.
                        if (IsInsideFolder(outPutFolderPath, lstrEntry))
                            lstToExtrct.Add(lstrEntry);
                    }
                    objExtractor.ExtractFiles(outPutFolderPath, lstToExtrct.ToArray());

                    // Only the top level of the output folder is searched. The match is on the end
                    // of the name, case-insensitive, with no dot required.
                    foreach (string path in Directory.GetFiles(outPutFolderPath))
                    {
                        if (path.EndsWith("hfs", StringComparison.OrdinalIgnoreCase))
                        {
                            HFSFilePath = path;
                            break;
                        }
                    }
                    objFileToExtrct = new SevenZipExtractor(HFSFilePath);
                    ExtractFiles(ref outPutFolderPath, ref objFileToExtrct);
                }
                if (null != eUpdatePercent)
                    eUpdatePercent(100);
            }

            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Extracts the given archive into an Out folder named after the image beside the entry
        /// assembly, and hands the new path back through p_strTmpPath. Items are built during
        /// extraction by eFileExtractionFinished, so the handler has to be attached before
        /// ExtractFiles starts.
        /// </summary>
        private void ExtractFiles(ref string p_strTmpPath, ref SevenZipExtractor p_objFileToExtrct)
        {
            string[] arrFrmExtrct = null;
            int intCount = 0;
            try
            {
                p_strTmpPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) +
                                                                        Path.DirectorySeparatorChar + "Out";
                Directory.CreateDirectory(p_strTmpPath);
                p_strTmpPath = p_strTmpPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(FilePath);
                Directory.CreateDirectory(p_strTmpPath);
                p_objFileToExtrct.FileExtractionFinished += new EventHandler<FileInfoEventArgs>(eFileExtractionFinished);
                List<string> lstFrmExtrct = new List<string>();
                // The progress divisor is set before any file finishes.
                TotalFiles = p_objFileToExtrct.FilesCount;
                foreach (string lstrName in p_objFileToExtrct.ArchiveFileNames)
                {
                    if (IsInsideFolder(p_strTmpPath, lstrName))
                    {
                        lstFrmExtrct.Add(lstrName);
                        intCount++;
                    }
                }
                arrFrmExtrct = lstFrmExtrct.ToArray();
                p_objFileToExtrct.ExtractFiles(p_strTmpPath, arrFrmExtrct);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
                throw;
            }
        }
        /// <summary>
        /// Normalises the base with exactly one trailing separator, so "Out\img" does not accept
        /// "Out\img2\x". An entry such as "..\..\x", a rooted path elsewhere, or one GetFullPath
        /// rejects returns false; "a\b.txt" returns true.
        /// </summary>
        private static bool IsInsideFolder(string p_strBase, string p_strEntry)
        {
            try
            {
                if (string.IsNullOrEmpty(p_strEntry))
                    return false;
                string strBase = Path.GetFullPath(p_strBase).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string strFull = Path.GetFullPath(Path.Combine(strBase, p_strEntry));
                return strFull.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs once per extracted entry. It builds a folder or file item, then records the entry's
        /// path and index so entries finishing later can find it as their parent. An entry that
        /// finishes before its parent folder gets no parent id.
        /// </summary>
        private void eFileExtractionFinished(object sender, FileInfoEventArgs e)
        {
            ArchiveFileInfo objInfo = e.FileInfo;
            try
            {
                if (objInfo.IsDirectory)
                    RaiseFolderFound(ref objInfo);
                else
                    RaiseFileFound(ref objInfo);
                //Update PathToIndex Map
                if (!PathToIndexMap.ContainsKey(objInfo.FileName))
                    PathToIndexMap.Add(objInfo.FileName, objInfo.Index);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a SysFile from the archive entry. FileNodeNumber is the entry index, which
        /// ExtrctFrmArch later passes back to the extractor.
        /// </summary>
        private void RaiseFileFound(ref ArchiveFileInfo p_objFileInfo)
        {
            SysFile objFile = new SysFile();
            string lstrParentPath = null;
            int intProgressValue = 0;
            try
            {

                objFile.ActualSize = (long)p_objFileInfo.Size;
                objFile.SizeOnDisk = objFile.ActualSize;
                objFile.Created = p_objFileInfo.CreationTime;
                objFile.FileID = new FileID();
                objFile.FileID.FileNodeNumber = p_objFileInfo.Index;
                objFile.FilePath = new List<string>();
                objFile.FilePath.Add(p_objFileInfo.FileName);
                objFile.LastAccess = p_objFileInfo.LastAccessTime;
                objFile.Modified = p_objFileInfo.LastWriteTime;
                //temp file name for display
                if (!string.IsNullOrEmpty(p_objFileInfo.FileName) && p_objFileInfo.FileName.Contains(Path.DirectorySeparatorChar))
                    objFile.Name = p_objFileInfo.FileName.Substring(
                                                 p_objFileInfo.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                else
                    objFile.Name = p_objFileInfo.FileName;
                // "Users\Docs\mail.pst" gives Name "mail.pst" and parent path "Users\Docs". A
                // top-level name is its own parent path, which is normally absent from
                // PathToIndexMap.
                objFile.Name = RemoveInvalidCharsFromFileName(objFile.Name);
                if (!string.IsNullOrEmpty(p_objFileInfo.FileName) && p_objFileInfo.FileName.Contains(Path.DirectorySeparatorChar))
                    lstrParentPath = p_objFileInfo.FileName.Substring(0, p_objFileInfo.FileName.LastIndexOf(Path.DirectorySeparatorChar));
                else
                    lstrParentPath = p_objFileInfo.FileName;
                // Parent ids are set only when the parent path is already mapped. Otherwise the
                // file has no parent here, and GetRootDirectoryFiles later attaches it to the
                // root.
                if (PathToIndexMap.ContainsKey(lstrParentPath))
                {
                    objFile.ParentFolderIDs = new List<FolderID>();
                    FolderID objFID = new FolderID();
                    objFID.FolderNodeNumber = PathToIndexMap[lstrParentPath];
                    objFID.ReaderID = ReaderID;
                    objFile.ParentFolderIDs.Add(objFID);
                    objFile.FileID.ParentFolderID = objFID;
                }
                ApplyFilter(objFile);


                ScannedFiles++;
                // 25 of 200 gives 12. Values of 0 or 1 are not reported, nor any above 100.
                intProgressValue = (int)((ScannedFiles / (float)TotalFiles) * 100);
                if (intProgressValue > 1 && intProgressValue <= 100)
                {
                    if (null != eUpdatePercent)
                        eUpdatePercent(intProgressValue);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds and announces a SysFolder for an archive directory; the folder is not added to
        /// IDToObjMap or IDToSubObjsMap here.
        /// </summary>
        private void RaiseFolderFound(ref ArchiveFileInfo p_objFileInfo)
        {
            SysFolder objFolder = new SysFolder();
            string lstrParentPath = null;
            try
            {

                objFolder.FolderID = new FolderID();
                objFolder.FolderID.FolderNodeNumber = p_objFileInfo.Index;
                objFolder.FolderID.ReaderID = ReaderID;
                objFolder.Created = p_objFileInfo.CreationTime;
                objFolder.FolderPath = p_objFileInfo.FileName;
                objFolder.LastAccess = p_objFileInfo.LastAccessTime;
                objFolder.Modified = p_objFileInfo.LastWriteTime;
                if (p_objFileInfo.FileName.Contains(Path.DirectorySeparatorChar))
                    lstrParentPath = p_objFileInfo.FileName.Substring(0, p_objFileInfo.FileName.LastIndexOf(Path.DirectorySeparatorChar));
                else
                    lstrParentPath = p_objFileInfo.FileName;
                if (p_objFileInfo.FileName.Contains(Path.DirectorySeparatorChar))
                    objFolder.Name = p_objFileInfo.FileName.Substring(
                                                 p_objFileInfo.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                else
                    objFolder.Name = p_objFileInfo.FileName;
                objFolder.Name = RemoveInvalidCharsFromFileName(objFolder.Name);
                // A folder without a mapped parent gets its own index as parent, which
                // GetParentName treats as the end of a chain.
                if (PathToIndexMap.ContainsKey(lstrParentPath))
                    objFolder.ParentFolderID = PathToIndexMap[lstrParentPath];
                else
                    //treated as a root folder
                    objFolder.ParentFolderID = p_objFileInfo.Index;

                if (null != eFolderFound)
                    eFolderFound(objFolder);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }

        }

        /// <summary>
        /// Replaces each character in Path.GetInvalidFileNameChars with '_' and cuts the result to
        /// 250 characters, so "a/b" becomes "a_b". Separators are on that list, and GetParentName
        /// relies on names never containing one.
        /// </summary>
        internal static string RemoveInvalidCharsFromFileName(string filename)
        {
            string sanitisedNamePart = filename;
            foreach (var invalidFileNameChar in Path.GetInvalidFileNameChars())
            {
                sanitisedNamePart = sanitisedNamePart.Replace(invalidFileNameChar, '_');
            }

            if (sanitisedNamePart.Length > 250)
            {
                sanitisedNamePart = sanitisedNamePart.Substring(0, 250);
            }

            return sanitisedNamePart;
        }

        #endregion

        #region IStorageReader Members

        /// <summary>
        /// Raises FileFound for children of each given folder that pass the filters. Child lists
        /// come from IDToSubObjsMap, so only files registered during Scan can be found. SysFile and
        /// EDBFile go through separate branches that apply the same rules.
        /// </summary>
        public void Search(SearchReaderParams p_objSearchParams)
        {
            List<object> objFoldersToSearch = null;
            object[] arrSubObjs = null;
            DateTime dtProp = DateTime.MinValue;
            SysFile objFile = null;
            EDBFile objEdbFile = null;
            try
            {
                if (null == p_objSearchParams || null == p_objSearchParams.FoldersToSearch)
                {
                    return;
                }
                objFoldersToSearch = p_objSearchParams.FoldersToSearch;
                foreach (SysFolder objFolder in objFoldersToSearch)
                {
                    arrSubObjs = null;
                    if (null != objFolder && null != objFolder.FolderID && IDToSubObjsMap.ContainsKey(objFolder.FolderID.FolderNodeNumber))
                        arrSubObjs = IDToSubObjsMap[objFolder.FolderID.FolderNodeNumber].ToArray();
                    if (null != arrSubObjs && arrSubObjs.Length > 0)
                    {
                        foreach (object obj in arrSubObjs)
                        {
                            if (null != obj && obj.GetType().Equals(typeof(SysFile)))
                            {
                                objFile = (SysFile)obj;
                                // FilterType is matched by its lower-cased name. With "none", a
                                // file is raised only when TextToSearch is non-empty and occurs in
                                // its name, ignoring case, so "PST" finds "Backup.pst".
                                if (!p_objSearchParams.FilterType.ToString().ToLower().Equals("none"))
                                {
                                    if (p_objSearchParams.FilterType.ToString().ToLower().Equals("bycreated"))
                                        dtProp = objFile.Created;
                                    else if (p_objSearchParams.FilterType.ToString().ToLower().Equals("bylastmodified"))
                                        dtProp = objFile.Modified;
                                    else if (p_objSearchParams.FilterType.ToString().ToLower().Equals("bylastaccesseddate"))
                                        dtProp = objFile.LastAccess;

                                    // The date range includes both ends. Inside it, an empty
                                    // TextToSearch raises every file, while a non-empty one raises
                                    // only names that contain it.
                                    if (dtProp >= p_objSearchParams.From && dtProp <= p_objSearchParams.To)
                                    {
                                        if (!string.IsNullOrEmpty(objFile.Name) &&
                                            !string.IsNullOrEmpty(p_objSearchParams.TextToSearch) &&
                                            objFile.Name.ToLower().Contains(p_objSearchParams.TextToSearch.ToLower()))
                                        {
                                            if (null != eFileFound)
                                                eFileFound(objFile);
                                        }
                                        else if (string.IsNullOrEmpty(p_objSearchParams.TextToSearch))
                                        {
                                            if (null != eFileFound)
                                                eFileFound(objFile);
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(objFile.Name) &&
                                        !string.IsNullOrEmpty(p_objSearchParams.TextToSearch) &&
                                        objFile.Name.ToLower().Contains(p_objSearchParams.TextToSearch.ToLower()))
                                {
                                    if (null != eFileFound)
                                        eFileFound(objFile);
                                }
                            }
                            else if (null != obj && obj.GetType().Equals(typeof(EDBFile)))
                            {
                                objEdbFile = (EDBFile)obj;
                                if (!p_objSearchParams.FilterType.ToString().ToLower().Equals("none"))
                                {
                                    if (p_objSearchParams.FilterType.ToString().ToLower().Equals("bycreated"))
                                        dtProp = objEdbFile.Created;
                                    else if (p_objSearchParams.FilterType.ToString().ToLower().Equals("bylastmodified"))
                                        dtProp = objEdbFile.Modified;
                                    else if (p_objSearchParams.FilterType.ToString().ToLower().Equals("bylastaccesseddate"))
                                        dtProp = objEdbFile.LastAccess;

                                    if (dtProp >= p_objSearchParams.From && dtProp <= p_objSearchParams.To)
                                    {
                                        if (!string.IsNullOrEmpty(objEdbFile.Name) &&
                                            !string.IsNullOrEmpty(p_objSearchParams.TextToSearch) &&
                                            objEdbFile.Name.ToLower().Contains(p_objSearchParams.TextToSearch.ToLower()))
                                        {
                                            if (null != eFileFound)
                                                eFileFound(objEdbFile);
                                        }
                                        else if (string.IsNullOrEmpty(p_objSearchParams.TextToSearch))
                                        {
                                            if (null != eFileFound)
                                                eFileFound(objEdbFile);
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(objEdbFile.Name) &&
                                        !string.IsNullOrEmpty(p_objSearchParams.TextToSearch) &&
                                        objEdbFile.Name.ToLower().Contains(p_objSearchParams.TextToSearch.ToLower()))
                                {
                                    if (null != eFileFound)
                                        eFileFound(objEdbFile);
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
        }

        public bool Serialize(string p_filePath)
        {
            return false;
        }

        /// <summary>
        /// Only GetFolderFiles checks this flag; it does not stop Scan itself.
        /// </summary>
        public void StopScan()
        {
            m_StopScan = true;
        }



        /// <summary>
        /// Starts Scanning the for files from give source.
        /// </summary>
        /// <returns>Result</returns>
        public bool Scan(FSReaderScanParams p_objScanParams)
        {
            // Returns true when no exception escaped. ReadRWDmg logs its own errors, so direct
            // parsing returns true even if it stopped early; extraction errors are rethrown and
            // give false.
            bool lblStatus = false;
            FileStream objStream = null;
            BinaryReader objReader = null;
            int lintSignature = 0;
            try
            {
                // ApplyFilter reads these parameters for every file found.
                m_objScanParams = p_objScanParams;
                objStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                objReader = new BinaryReader(objStream);
                //Read basic info to identify the source
                lintSignature = ReadUInt16(objReader);
                // The big-endian bytes 0x45 0x52 select direct parsing and set RawRead. Any other
                // value reports 1 percent and goes through SevenZip extraction.
                if (0x4552 == lintSignature)
                {
                    RawRead = true;
                    ReadRWDmg(objReader);
                }
                else
                {
                    if (null != eUpdatePercent)
                        eUpdatePercent(1);
                    ExtractFrmDmg();
                }
                lblStatus = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            finally
            {
                // Closing the reader also closes objStream. The path map and the queues are
                // cleared whatever the outcome, while IDToObjMap and IDToSubObjsMap are kept for
                // the calls that follow.
                if (null != objReader)
                    objReader.Close();
                if (null != PathToIndexMap && PathToIndexMap.Count > 0)
                    PathToIndexMap.Clear();
                if (null != PendingFiles && PendingFiles.Count > 0)
                    PendingFiles.Clear();
                if (null != PendingFolders && PendingFolders.Count > 0)
                    PendingFolders.Clear();
                if (null != ExtrctFile && ExtrctFile.Count > 0)
                    ExtrctFile.Clear();
            }
            return lblStatus;
        }

        /// <summary>
        /// The image stores integers big-endian, so each helper reverses the bytes before
        /// BitConverter, which uses host order; on a little-endian host the bytes 45 52 give
        /// 0x4552. A short read at the end of the stream makes BitConverter throw.
        /// </summary>
        private ushort ReadUInt16(BinaryReader bin)
        {
            ushort nr = 0;
            byte[] data = null;

            data = bin.ReadBytes(2);
            Array.Reverse(data);
            nr = BitConverter.ToUInt16(data, 0);

            return nr;
        }

        private uint ReadUInt32(BinaryReader bin)
        {
            uint nr = 0;
            byte[] data = null;

            data = bin.ReadBytes(4);
            Array.Reverse(data);
            nr = BitConverter.ToUInt32(data, 0);

            return nr;
        }

        private Int16 ReadInt16(BinaryReader bin)
        {
            Int16 nr = 0;
            byte[] data = null;

            data = bin.ReadBytes(2);
            Array.Reverse(data);
            nr = BitConverter.ToInt16(data, 0);

            return nr;
        }
        private int ReadInt32(BinaryReader bin)
        {
            int nr = 0;
            byte[] data = null;

            data = bin.ReadBytes(4);
            Array.Reverse(data);
            nr = BitConverter.ToInt32(data, 0);

            return nr;
        }

        private Int64 ReadInt64(BinaryReader bin)
        {
            Int64 nr = 0;
            byte[] data = null;

            data = bin.ReadBytes(8);
            Array.Reverse(data);
            nr = BitConverter.ToInt64(data, 0);
            return nr;
        }

        private UInt64 ReadUInt64(BinaryReader bin)
        {
            UInt64 nr = 0;
            byte[] data = null;

            data = bin.ReadBytes(8);
            Array.Reverse(data);
            nr = BitConverter.ToUInt64(data, 0);
            return nr;
        }


        #endregion



        #region IStorageReader Members

        /// <summary>
        /// Raised directly, with the item, whenever a file is registered during a scan or listed by
        /// GetFolderFiles or Search.
        /// </summary>
        public event FileFound eFileFound;

        /// <summary>
        /// Raised for folders as they are read, or later from ProcPendingObjects once their path is
        /// complete.
        /// </summary>
        public event FolderFound eFolderFound;

        /// <summary>
        /// Carries a percentage: fixed steps on the direct-parsing path, the scanned-to-total ratio
        /// during extraction, and 100 at the end of either path.
        /// </summary>
        public event UpdateProgress eUpdatePercent;

        #endregion
    }
}
