/*
 * Coordinates storage readers for the file system UI. It loads reader settings from XML files in
 * an XML folder beside the executing assembly, decrypting them when they do not start with an XML
 * declaration. It creates readers through StorageReaderManager, keeps each opened reader in a
 * dictionary keyed by reader ID, and routes their file, folder and progress events to the
 * presenters. Start chooses between the file-based flow and the flow without browsing, and passes
 * paths to ProcessPartitions, which builds, registers and scans one reader per path. Later calls
 * look readers up by ID to list folders, search, save files to disk or launch an external mail
 * viewer. ReadAppSettings must run first, because reader selection reads ReaderName and
 * ScanFileExt from AppSettings.
 */
using TORTEZA.FileSystemItems;
using TORTEZA.Storage;
using TORTEZA.StorageReaderManager;
using static TORTEZA.FileSystemUIComponent.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml;
using UIGadgets;

namespace TORTEZA.FileSystemUIComponent
{
    /// <summary>
    /// There is one shared instance, reached through GetManagerInstance. The private constructor
    /// stops other code from creating a second instance with new.
    /// </summary>
    class ViewModelManager
    {
        /// <summary>
        /// Holds the lazily created instance. Because it is internal static, code in the same
        /// assembly can also read or replace it directly.
        /// </summary>
        internal static ViewModelManager objVMManager;

        #region private fields

        /// <summary>
        /// A 16-byte array that DecryptXMLFile passes to the Rijndael decryptor as both the key and
        /// the IV. Its length selects a 128-bit key.
        /// </summary>
        private byte[] key;
        private AddFileViewPresenter objAddFileViewPresenter;
        private AddFileViewWithoutBrowseOptionPresenter objAddFileViewWithoutBrowsePresenter;
        private FileSystemUIComponentPresenter objFileSystemCompPresenter;
        /// <summary>
        /// Holds every reader opened by ProcessPartitions, keyed by its ReaderID string. When an ID
        /// is absent, most lookups below skip the work or return null. CloseFileObject is the only
        /// method that removes entries.
        /// </summary>
        private Dictionary<string, IStorageReader> m_dictReaderIDToReaderObjMap;
        /// <summary>
        /// The reader most recently made current by Scan, SaveFile(string, FileID) or SaveFolder.
        /// StopExtract stops this reader, and SaveFile(string, FileID) falls back to it when the
        /// FileID carries no known reader ID.
        /// </summary>
        private IStorageReader m_StorageReader;
        /// <summary>
        /// Search sets this to the reader currently being searched. Once it is non-empty, the
        /// file-found handler tags every reported file with this ID instead of the file's own
        /// parent reader ID. This class never clears it.
        /// </summary>
        private string CurrentSearchReaderID; // used to differentiate mail file search
        /// <summary>
        /// When true, the file-found handler writes each reported file under m_strPath instead of
        /// adding it to the UI. This class only ever sets it to true, in SaveFolder.
        /// </summary>
        internal bool m_SaveFile;
        /// <summary>
        /// Destination folder for the save-on-found mode. SaveFolder sets it together with
        /// m_SaveFile.
        /// </summary>
        private string m_strPath;

        #endregion private fields

        #region ctor
        /// <summary>
        /// Leaves all presenters unset. Start and ProcessPartitions fetch them on demand, so any
        /// method that uses objAddFileViewPresenter or objFileSystemCompPresenter depends on those
        /// having run first.
        /// </summary>
        private ViewModelManager()
        {
            key = new byte[16]; // placeholder: supply the real configuration decryption key
            m_SaveFile = false;
            m_dictReaderIDToReaderObjMap = new Dictionary<string, IStorageReader>();
        }

        #endregion ctor

        #region internal/private methods

        /// <summary>
        /// Creates the instance on the first call. Later calls return the same object unless
        /// objVMManager has been replaced.
        /// </summary>
        internal static ViewModelManager GetManagerInstance()
        {
            if (null == objVMManager)
                objVMManager = new ViewModelManager();

            return objVMManager;
        }

        #region decrypt xml

        /// <summary>
        /// If the file starts with an XML declaration, its text is returned unchanged. Otherwise
        /// the whole file is decrypted with Rijndael, using the framework defaults of CBC mode and
        /// PKCS7 padding, with key as both key and IV. A null, empty or missing path is reported as
        /// encrypted with null text; opening the stream then throws, the error is logged and null
        /// is returned. If decryption throws, the result is whatever IsXmlEncrypted stored, which
        /// is the raw file read as text.
        /// </summary>
        public string DecryptXMLFile(string p_FilePath)
        {
            string xmlString = string.Empty;
            try
            {
                if (IsXmlEncrypted(p_FilePath, out xmlString))
                {
                    using (FileStream objEncryptedFile = new FileStream(p_FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        RijndaelManaged RMCrypto = new RijndaelManaged();
                        // The CryptoStream decrypts lazily: it reads from the file stream only as
                        // the StreamReader pulls text through it.
                        CryptoStream objCryptoStream = new CryptoStream(objEncryptedFile, RMCrypto.CreateDecryptor(key, key), CryptoStreamMode.Read);
                        StreamReader objSr = new StreamReader(objCryptoStream);
                        xmlString = objSr.ReadToEnd();
                        objCryptoStream.Close();
                    }
                }
            }
            catch (Exception exception) { LogError(exception); }
            return xmlString;
        }

        /// <summary>
        /// Reads the entire file as text, so a plain XML file needs no second read by the caller.
        /// The file counts as encrypted unless its text begins with the literal "&lt;?xml". This
        /// means leading whitespace before the declaration also makes a plain file count as
        /// encrypted. A null, empty or missing path returns true and sets the text to null.
        /// </summary>
        private bool IsXmlEncrypted(string p_filePath, out string xmlString)
        {
            bool returnValue = true;
            xmlString = null;

            if (!string.IsNullOrEmpty(p_filePath) && File.Exists(p_filePath))
            {
                xmlString = File.ReadAllText(p_filePath);
                if (xmlString.StartsWith("<?xml"))
                    returnValue = false;

            }
            return returnValue;
        }
        #endregion decrypt xml

        /// <summary>
        /// Builds one reader for the drive path of the first non-null reader found while
        /// enumerating the dictionary. It wires that reader's events and scans it with the add-file
        /// presenter's filter. The new reader becomes m_StorageReader but is not added to the
        /// dictionary, so calls that look readers up by ID cannot reach it. Any exception is logged
        /// and the method returns normally.
        /// </summary>
        internal void Scan(PartitionInfo p_objPartitionToScan)
        {
            StorageReaderManager.StorageReaderManager objStorageReaderMgr = null;

            StorageReaderParams objStorageReaderParams = null;
            StorageParams objStorageParams = null;
            FileSystemReaderParams objFileSystemReaderParams = null;
            FSReaderScanParams objScanParams = null;
            string strReaderClassName = null;
            string strReaderDllName = null;
            object[] objFileSystemObjectArray = null;
            IStorageReader objStorageReader = null;
            string strDriveRootPath = null;

            try
            {
                objFileSystemReaderParams = new FileSystemReaderParams();

                objStorageParams = new StorageParams();

                // If no readers are open, strDriveRootPath stays null and the reader is created
                // with a null drive path.
                if (null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.Count > 0)
                {
                    IStorageReader objStorageReaderTemp;

                    foreach (string strReaderID in m_dictReaderIDToReaderObjMap.Keys)
                    {
                        objStorageReaderTemp = m_dictReaderIDToReaderObjMap[strReaderID];
                        if (null != objStorageReaderTemp)
                        {
                            strDriveRootPath = objStorageReaderTemp.FilePath;
                            break;

                        }
                    }

                }
                objFileSystemReaderParams.DriveFilePath = strDriveRootPath;
                objStorageParams.FileSystemReaderParams = objFileSystemReaderParams;

                // Get the reader class name

                GetClassNameFromReaderXMLFile(out strReaderClassName, out strReaderDllName);

                objFileSystemObjectArray = new object[1];
                objFileSystemObjectArray[0] = objStorageParams;

                objStorageReaderParams = new StorageReaderParams();
                objStorageReaderParams.DllPath = strReaderDllName;
                objStorageReaderParams.FactoryClassName = strReaderClassName;
                objStorageReaderParams.Parameters = objFileSystemObjectArray;

                objScanParams = new FSReaderScanParams();
                // Needs objAddFileViewPresenter, which only Start's file-system branch assigns.
                // Without it this line throws and the catch below logs the error.
                objScanParams.ScanFilter = objAddFileViewPresenter.objScanFilter;

                objStorageReaderMgr = new StorageReaderManager.StorageReaderManager();
                objStorageReader = objStorageReaderMgr.GetStorageReader(objStorageReaderParams);

                // Events are attached before Scan so that files, folders and progress reported
                // during the scan reach the handlers in the drive scan region.
                RegisterReaderEvents(ref objStorageReader);

                m_StorageReader = objStorageReader;
                if (objStorageReader.Scan(objScanParams))
                { //Reader found the specified file system type
                }
                else
                {
                    //Disk or image is not formatted with any supported file system format

                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }

        }

        /// <summary>
        /// First tells the add-file presenter which source path was closed, then removes the reader
        /// from the map. Null, empty or unknown IDs are ignored.
        /// </summary>
        internal void CloseFileObject(string p_strReaderID)
        {
            IStorageReader objStorageReaderTemp = null;

            if (!string.IsNullOrEmpty(p_strReaderID) && null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.ContainsKey(p_strReaderID))
            {
                objStorageReaderTemp = m_dictReaderIDToReaderObjMap[p_strReaderID];
                objAddFileViewPresenter.FileClosed(objStorageReaderTemp.FilePath);
                m_dictReaderIDToReaderObjMap.Remove(p_strReaderID);
            }
        }

        #region Get scan filter from xml

        /// <summary>
        /// Reads XML/ScanFilters.xml beside the assembly, decrypting it if needed. Returns the Text
        /// attribute of each Filters element, in document order. Returns null when there are no
        /// such elements or when anything fails, including a missing file or a Filters element
        /// without Text. Callers must therefore check for null, not just for an empty list.
        /// </summary>
        internal List<string> GetScanFiltersFromXML()
        {
            List<string> lstFilters = null;
            string xmlString = null;
            XmlDocument objXMLDoc = null;
            XmlNodeList objXMLList = null;
            FileStream objEncryptedFile = null;
            string XmlFileName = null;
            try
            {
                XmlFileName = Assembly.GetExecutingAssembly().Location;
                // Removes the file name from the assembly's full path, leaving its directory. The
                // same pattern builds every configuration and viewer path in this class.
                XmlFileName = XmlFileName.Substring(0, XmlFileName.LastIndexOf(Path.DirectorySeparatorChar));
                XmlFileName = XmlFileName + Path.DirectorySeparatorChar + "XML" + Path.DirectorySeparatorChar + "ScanFilters.xml";

                xmlString = DecryptXMLFile(XmlFileName);

                objXMLDoc = new XmlDocument();
                // With a null XmlResolver, loading the document does not fetch external DTDs or
                // entities.
                objXMLDoc.XmlResolver = null;
                objXMLDoc.LoadXml(xmlString);
                objXMLList = objXMLDoc.GetElementsByTagName("Filters");

                if (null != objXMLList && objXMLList.Count > 0)
                {
                    lstFilters = new List<string>();
                    foreach (XmlNode objNode in objXMLList)
                    {
                        lstFilters.Add(objNode.Attributes["Text"].Value.ToString());

                    }
                }
            }
            catch (Exception excp)
            {

                LogError(excp);
            }

            return lstFilters;
        }

        #endregion Get scan filter from xml

        /// <summary>
        /// Copies one file from the reader with the given ID to folder plus separator plus name, in
        /// chunks of at most 512000 bytes. If the target already exists, nothing is written and its
        /// path is still returned. If GetFiles returns null, the path is returned without a file
        /// being created. A read that throws or returns zero bytes closes and deletes the partial
        /// file and returns null. A null FileID or an empty folder, name or reader ID returns null
        /// at once.
        /// </summary>
        internal string SaveFile(FileID p_objFileID, string p_strFolderPath, string p_strFileName, string p_strReaderID)
        {
            string strFilePath = null;
            FileStream fsWrite = null;
            byte[] bytData = null;
            int iRead = 0;
            long iBytesRead = 0;
            FileID[] arrFileIDs = null;
            SysFile[] arrFiles = null;
            SysFile objFile = null;
            IStorageReader objReader = null;

            int iMaxBufferSize = 0;
            if (p_objFileID == null || string.IsNullOrEmpty(p_strFolderPath) || string.IsNullOrEmpty(p_strFileName) || string.IsNullOrEmpty(p_strReaderID))
                return strFilePath;

            try
            {
                arrFileIDs = new FileID[1];
                arrFileIDs[0] = p_objFileID;
                if (null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.ContainsKey(p_strReaderID))
                    objReader = m_dictReaderIDToReaderObjMap[p_strReaderID];
                arrFiles = objReader.GetFiles(arrFileIDs);

                strFilePath = p_strFolderPath + Path.DirectorySeparatorChar + p_strFileName;
                if (!File.Exists(strFilePath))
                {
                    if (null == arrFiles) return strFilePath;
                    objFile = arrFiles[0];

                    iBytesRead = 0;

                    // Example: for ActualSize 1,200,000 the loop reads 512000, then 512000, then
                    // lowers the request to the 176000 bytes left, and stops when iBytesRead
                    // reaches 1,200,000.
                    iMaxBufferSize = 512000;

                    // The File.Exists check above guarantees the file is new here, so append mode
                    // starts writing at offset zero.
                    fsWrite = new FileStream(p_strFolderPath + Path.DirectorySeparatorChar + p_strFileName, FileMode.Append, FileAccess.Write);
                    while (iBytesRead < objFile.ActualSize)
                    {
                        try
                        {
                            if ((objFile.ActualSize - iBytesRead) < iMaxBufferSize)
                                iMaxBufferSize = (int)(objFile.ActualSize - iBytesRead);

                            iRead = objReader.Read(p_objFileID, out bytData, iBytesRead, iMaxBufferSize);
                            // A zero-byte read before ActualSize is reached would make the loop
                            // spin forever. Throwing here sends it to the cleanup path below
                            // instead.
                            if (0 == iRead)
                                throw new EndOfStreamException();

                            fsWrite.Write(bytData, 0, bytData.Length);
                            iBytesRead += iRead;

                        }
                        catch (Exception exc)
                        {
                            LogError(exc);
                            fsWrite.Close();
                            File.Delete(strFilePath);
                            return null;
                        }
                    }


                    fsWrite.Close();
                    fsWrite = null;
                    strFilePath = p_strFolderPath + Path.DirectorySeparatorChar + p_strFileName;
                }
            }
            catch (Exception exc)
            {

                LogError(exc);
            }

            return strFilePath;

        }
        /// <summary>
        /// Works like the four-argument SaveFile. The difference is that when p_blIsPartial is
        /// true, the loop stops after the first successful chunk, so the target holds at most the
        /// first 512000 bytes of the file. When it is false, the whole file is copied.
        /// </summary>
        internal string SaveFile(FileID p_objFileID, string p_strFolderPath, string p_strFileName, string p_strReaderID, bool p_blIsPartial)
        {
            string strFilePath = null;
            FileStream fsWrite = null;
            byte[] bytData = null;
            int iRead = 0;
            long iBytesRead = 0;
            FileID[] arrFileIDs = null;
            SysFile[] arrFiles = null;
            SysFile objFile = null;
            IStorageReader objReader = null;

            int iMaxBufferSize = 0;
            if (p_objFileID == null || string.IsNullOrEmpty(p_strFolderPath) || string.IsNullOrEmpty(p_strFileName) || string.IsNullOrEmpty(p_strReaderID))
                return strFilePath;

            try
            {
                arrFileIDs = new FileID[1];
                arrFileIDs[0] = p_objFileID;
                if (null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.ContainsKey(p_strReaderID))
                    objReader = m_dictReaderIDToReaderObjMap[p_strReaderID];
                arrFiles = objReader.GetFiles(arrFileIDs);

                strFilePath = p_strFolderPath + Path.DirectorySeparatorChar + p_strFileName;
                if (!File.Exists(strFilePath))
                {
                    if (null == arrFiles) return strFilePath;
                    objFile = arrFiles[0];

                    iBytesRead = 0;

                    iMaxBufferSize = 512000;

                    fsWrite = new FileStream(p_strFolderPath + Path.DirectorySeparatorChar + p_strFileName, FileMode.Append, FileAccess.Write);
                    while (iBytesRead < objFile.ActualSize)
                    {
                        try
                        {
                            if ((objFile.ActualSize - iBytesRead) < iMaxBufferSize)
                                iMaxBufferSize = (int)(objFile.ActualSize - iBytesRead);

                            iRead = objReader.Read(p_objFileID, out bytData, iBytesRead, iMaxBufferSize);
                            if (0 == iRead)
                                throw new EndOfStreamException();

                            fsWrite.Write(bytData, 0, bytData.Length);
                            iBytesRead += iRead;
                            // A partial copy still closes the stream and returns the path, so the
                            // caller cannot tell it from a full copy by the return value.
                            if (p_blIsPartial)
                            {
                                break;
                            }
                        }
                        catch (Exception exc)
                        {
                            LogError(exc);
                            fsWrite.Close();
                            File.Delete(strFilePath);
                            return null;
                        }
                    }


                    fsWrite.Close();
                    fsWrite = null;
                    strFilePath = p_strFolderPath + Path.DirectorySeparatorChar + p_strFileName;
                }
            }
            catch (Exception exc)
            {

                LogError(exc);
            }

            return strFilePath;

        }


        /// <summary>
        /// Subscribes this manager's file, folder and progress handlers to the reader; a null
        /// reader is skipped. C# events accept the same handler more than once, so calling this
        /// twice on one reader would make each handler run twice per event.
        /// </summary>
        private void RegisterReaderEvents(ref IStorageReader p_objReader)
        {

            if (null != p_objReader)
            {

                p_objReader.eFileFound += new FileFound(p_objReader_eFileFound);
                p_objReader.eFolderFound += new FolderFound(p_objReader_eFolderFound);
                p_objReader.eUpdatePercent += new UpdateProgress(p_objReader_eUpdatePercent);
            }

        }

        /// <summary>
        /// Asks the reader with the given ID for the single file behind the FileID. Returns null
        /// when the ID is unknown, when the reader returns no array, or when the first entry is
        /// null. Errors are logged and also give null: a null reader ID throws in ContainsKey, and
        /// an empty array throws on the index.
        /// </summary>
        internal SysFile GetFileObjFromFileID(FileID p_objFileID, string p_strReaderID)
        {
            SysFile objSysFile = null;
            FileID[] arrFileIDs = null;
            SysFile[] arrFiles = null;
            IStorageReader objReader = null;

            try
            {
                arrFileIDs = new FileID[1];
                arrFileIDs[0] = p_objFileID;
                if (null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.ContainsKey(p_strReaderID))
                    objReader = m_dictReaderIDToReaderObjMap[p_strReaderID];
                if (null != objReader)
                    arrFiles = objReader.GetFiles(arrFileIDs);

                if (null != arrFiles && null != arrFiles[0])
                    objSysFile = arrFiles[0];


            }
            catch (Exception exc)
            {

                LogError(exc);
            }

            return objSysFile;

        }

        /// <summary>
        /// Asks the reader to enumerate a folder and returns nothing itself. An unknown reader ID
        /// leaves objReader null, and the resulting exception is only logged.
        /// </summary>
        internal void GetFolderItems(string p_strReaderID, SysFolder p_objFolder)
        {
            IStorageReader objReader = null;
            try
            {
                if (null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.ContainsKey(p_strReaderID))
                    objReader = m_dictReaderIDToReaderObjMap[p_strReaderID];
                objReader.GetFolderFiles(p_objFolder.FolderID);
            }
            catch (Exception exc)
            {

                LogError(exc);
            }
        }

        /// <summary>
        /// Sets the file as the reader's FileToPreview, then launches the viewer executable from
        /// the assembly directory that matches the name's extension (PST, OST, EDB or MBOX),
        /// passing the reader's source path. The extension test is case-insensitive. Nothing is
        /// launched for a null file or reader ID, an unknown reader, or any other extension.
        /// </summary>
        internal void OpenMailFileInViewer(SysFile p_objFile, String p_objReaderID)
        {
            string strSourcePath = null;
            string strPath = null;
            string strCmd = null;
            string strSeparator = ",";
            IStorageReader objReader = null;

            try
            {
                if (p_objFile != null && null != p_objReaderID)
                {
                    if (null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.ContainsKey(p_objReaderID))
                        objReader = m_dictReaderIDToReaderObjMap[p_objReaderID];
                    if (null == objReader)
                        return;

                    objReader.FileToPreview = p_objFile;



                    strSourcePath = objReader.FilePath;

                    strPath = Assembly.GetExecutingAssembly().Location;
                    strPath = strPath.Substring(0, strPath.LastIndexOf(Path.DirectorySeparatorChar));

                    // EndsWith compares only the tail, without a dot. So "Archive.PST" matches
                    // after lowering, and so would a name like "backupost" for the OST branch.
                    if (!string.IsNullOrEmpty(p_objFile.Name) && p_objFile.Name.ToLower().EndsWith("PST".ToLower()))
                    {
                        LaunchViewer(p_objFile, strSourcePath, ref strPath, ref strCmd, strSeparator, "OutlookViewer", "OutlookViewer.exe");
                    }
                    else if (!string.IsNullOrEmpty(p_objFile.Name) && p_objFile.Name.ToLower().EndsWith("OST".ToLower()))
                    {
                        LaunchViewer(p_objFile, strSourcePath, ref strPath, ref strCmd, strSeparator, "OSTViewer", "OSTViewer.exe");
                    }
                    else if (!string.IsNullOrEmpty(p_objFile.Name) && p_objFile.Name.ToLower().EndsWith("EDB".ToLower()))
                    {
                        LaunchViewer(p_objFile, strSourcePath, ref strPath, ref strCmd, strSeparator, "EDBViewer", "EDBViewer.exe");
                    }
                    else if (!string.IsNullOrEmpty(p_objFile.Name) && p_objFile.Name.ToLower().EndsWith("MBOX".ToLower()))
                    {
                        LaunchViewer(p_objFile, strSourcePath, ref strPath, ref strCmd, strSeparator, "MBOXViewer", "MBOXViewer.exe");
                    }


                }

            }
            catch (Exception exc)
            {

                LogError(exc);
            }
        }
        /// <summary>
        /// Like the two-argument overload, but the caller may pass the source path; if it is empty,
        /// the reader's FilePath is used. A file whose name does not match by extension still opens
        /// in the MBOX viewer when IsMBOXFile finds one of its byte patterns at the start of the
        /// source file.
        /// </summary>
        internal void OpenMailFileInViewer(SysFile p_objFile, String p_objReaderID, string p_strSourcePath)
        {

            string strPath = null;
            string strCmd = null;
            string strSeparator = ",";
            IStorageReader objReader = null;

            try
            {
                if (p_objFile != null && null != p_objReaderID)
                {
                    if (null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.ContainsKey(p_objReaderID))
                        objReader = m_dictReaderIDToReaderObjMap[p_objReaderID];
                    if (null == objReader)
                        return;

                    objReader.FileToPreview = p_objFile;

                    if (string.IsNullOrEmpty(p_strSourcePath))
                        p_strSourcePath = objReader.FilePath;


                    strPath = Assembly.GetExecutingAssembly().Location;
                    strPath = strPath.Substring(0, strPath.LastIndexOf(Path.DirectorySeparatorChar));

                    if (!string.IsNullOrEmpty(p_objFile.Name) && p_objFile.Name.ToLower().EndsWith("PST".ToLower()))
                    {
                        LaunchViewer(p_objFile, p_strSourcePath, ref strPath, ref strCmd, strSeparator, "OutlookViewer", "OutlookViewer.exe");
                    }
                    else if (!string.IsNullOrEmpty(p_objFile.Name) && p_objFile.Name.ToLower().EndsWith("OST".ToLower()))
                    {
                        LaunchViewer(p_objFile, p_strSourcePath, ref strPath, ref strCmd, strSeparator, "OSTViewer", "OSTViewer.exe");
                    }
                    else if (!string.IsNullOrEmpty(p_objFile.Name) && p_objFile.Name.ToLower().EndsWith("EDB".ToLower()))
                    {
                        LaunchViewer(p_objFile, p_strSourcePath, ref strPath, ref strCmd, strSeparator, "EDBViewer", "EDBViewer.exe");
                    }
                    else if (!string.IsNullOrEmpty(p_objFile.Name) && (p_objFile.Name.ToLower().EndsWith("MBOX".ToLower()) || IsMBOXFile(p_strSourcePath)))
                    {
                        LaunchViewer(p_objFile, p_strSourcePath, ref strPath, ref strCmd, strSeparator, "MBOXViewer", "MBOXViewer.exe");
                    }

                }

            }
            catch (Exception exc)
            {

                LogError(exc);
            }
        }

        /// <summary>
        /// Reads at most the first 15 bytes of the file and tests them against the fixed byte
        /// sequences in the two checks below, starting at offset 0. A missing or unreadable file
        /// throws to the caller.
        /// </summary>
        internal bool IsMBOXFile(string p_strSourceFile)
        {
            byte[] bytesMailData = null;
            using (FileStream fsRead = new FileStream(p_strSourceFile, FileMode.Open, FileAccess.Read))
            {
                BinaryReader brRead = new BinaryReader(fsRead);
                bytesMailData = brRead.ReadBytes(15);
            }
            // Pads a shorter read with zero bytes to exactly 15, so checks that index up to offset
            // 12 never run past the array. For example, a 3-byte file becomes those 3 bytes
            // followed by 12 zeros.
            Array.Resize(ref bytesMailData, 15);
            int iIndex = 0;
            return IsMBOXMarkerFound(ref bytesMailData, ref iIndex);
        }

        /// <summary>
        /// When the index is at least 2, this returns true if a fixed five-byte sequence sits at
        /// the index and the byte before it equals one of two given values. Otherwise the decision
        /// is left to isValidEmlx.
        /// </summary>
        private bool IsMBOXMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            if ((p_iIndex - 2 >= 0) && (p_bytMailData[(p_iIndex - 1)] == 0xa || p_bytMailData[(p_iIndex - 1)] == 0xd) && ((p_bytMailData[p_iIndex]) == 0x46 && p_bytMailData[(p_iIndex + 1)] == 0x72 && p_bytMailData[(p_iIndex + 2)] == 0x6f && p_bytMailData[(p_iIndex + 3)] == 0x6d) && (p_bytMailData[(p_iIndex + 4)]) == 0x20)
                return true;
            if (isValidEmlx(ref p_bytMailData, ref p_iIndex))
                return true;
            return false;
        }

        /// <summary>
        /// For an index of 0 or 1 (IsMBOXFile always passes 0), the buffer is accepted if any of
        /// six fixed byte sequences appears at its own offset. Two sequences are tested at the
        /// index itself, and the others at index plus 4, 5, 6 or 7, reaching as far as index plus
        /// 12. For larger indexes it repeats the preceding-byte test from IsMBOXMarkerFound.
        /// </summary>
        private bool isValidEmlx(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            if (p_iIndex - 2 >= 0)
            {
                if ((p_bytMailData[(p_iIndex - 1)] == 0xa || p_bytMailData[(p_iIndex - 1)] == 0xd) && (p_bytMailData[p_iIndex] == 0x46 && p_bytMailData[(p_iIndex + 1)] == 0x72 && p_bytMailData[p_iIndex + 2] == 0x6f && p_bytMailData[(p_iIndex + 3)] == 0x6d) && (p_bytMailData[(p_iIndex + 4)] == 0x20))
                    return true;
                return false;
            }
            else
            {
                if (p_bytMailData[p_iIndex] == 0x46 && p_bytMailData[p_iIndex + 1] == 0x72 && p_bytMailData[p_iIndex + 2] == 0x6f && p_bytMailData[p_iIndex + 3] == 0x6d && p_bytMailData[p_iIndex + 4] == 0x20)
                    return true;
                if (p_bytMailData[p_iIndex] == 0x52 && p_bytMailData[(p_iIndex + 1)] == 0x65 && p_bytMailData[(p_iIndex + 2)] == 0x74 && p_bytMailData[(p_iIndex + 3)] == 0x75 && p_bytMailData[(p_iIndex + 4)] == 0x72 && p_bytMailData[(p_iIndex + 5)] == 0x6e && p_bytMailData[(p_iIndex + 6)] == 0x2d)
                    return true;
                if (p_bytMailData[(p_iIndex + 4)] == 0x46 && p_bytMailData[(p_iIndex + 5)] == 0x72 && p_bytMailData[(p_iIndex + 6)] == 0x6f && p_bytMailData[(p_iIndex + 7)] == 0x6d && p_bytMailData[(p_iIndex + 8)] == 0x3a && p_bytMailData[(p_iIndex + 9)] == 0x20)
                    return true;
                if (p_bytMailData[(p_iIndex + 7)] == 0x46 && p_bytMailData[(p_iIndex + 8)] == 0x72 && p_bytMailData[(p_iIndex + 9)] == 0x6f && p_bytMailData[(p_iIndex + 10)] == 0x6d && p_bytMailData[(p_iIndex + 11)] == 0x3a && p_bytMailData[(p_iIndex + 12)] == 0x20)
                    return true;
                if (p_bytMailData[(p_iIndex + 5)] == 0x52 && p_bytMailData[(p_iIndex + 6)] == 0x65 && p_bytMailData[(p_iIndex + 7)] == 0x74 && p_bytMailData[(p_iIndex + 8)] == 0x75 && p_bytMailData[(p_iIndex + 9)] == 0x72 && p_bytMailData[(p_iIndex + 10)] == 0x6e && p_bytMailData[(p_iIndex + 11)] == 0x2d)
                    return true;
                if (p_bytMailData[(p_iIndex + 6)] == 0x52 && p_bytMailData[(p_iIndex + 7)] == 0x65 && p_bytMailData[(p_iIndex + 8)] == 0x74 && p_bytMailData[(p_iIndex + 9)] == 0x75 && p_bytMailData[(p_iIndex + 10)] == 0x72 && p_bytMailData[(p_iIndex + 11)] == 0x6e && p_bytMailData[(p_iIndex + 12)] == 0x2d)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Appends the executable name to the directory in p_strPath, which also changes the
        /// caller's variable because it is passed by ref. ObjectConverter serializes the source
        /// path and the file into the argument string. The process is then started directly rather
        /// than through the shell, and the method does not wait for it to exit. Errors are logged.
        /// </summary>
        private void LaunchViewer(SysFile p_objFile, string p_strSourcePath, ref string p_strPath, ref string p_strCmd, string p_strSeparator, string p_strViewerFolder, string p_strViewerExe)
        {
            ProcessStartInfo psi = null;
            ObjectConverter objConv = null;

            try
            {
                p_strPath = p_strPath + Path.DirectorySeparatorChar + p_strViewerExe;

                if (null == p_objFile) return;
                objConv = new ObjectConverter();
                // The type test is exact, so only a ReaderStream whose runtime type is FileStream
                // itself is cleared, not a subclass. Clearing it changes the SysFile object that
                // the caller also holds.
                if (null != p_objFile && null != p_objFile.ReaderStream && p_objFile.ReaderStream.GetType() == typeof(FileStream))
                    p_objFile.ReaderStream = null;

                p_strCmd = objConv.ObjectToString(p_strSourcePath, p_objFile);

                psi = new ProcessStartInfo();
                psi.Arguments = p_strCmd;
                psi.FileName = p_strPath;
                psi.UseShellExecute = false;


                Process.Start(psi);
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
        }

        #region drive scan

        /// <summary>
        /// Forwards the reader's progress value unchanged to the UI presenter.
        /// </summary>
        private void p_objReader_eUpdatePercent(int p_intPercent)
        {

            objFileSystemCompPresenter.SetPercent(p_intPercent);
        }

        /// <summary>
        /// Adds each folder the reader reports to the UI. The folder is dropped if no presenter has
        /// been fetched yet.
        /// </summary>
        private void p_objReader_eFolderFound(SysFolder p_objFolder)
        {
            if (null != objFileSystemCompPresenter)
                objFileSystemCompPresenter.AddFolder(p_objFolder);

        }

        /// <summary>
        /// In save mode (set by SaveFolder), each reported file is written under m_strPath and not
        /// shown. Otherwise the file is added to the UI under CurrentSearchReaderID if a search has
        /// set it, or else under the file's parent folder reader ID. Files that have neither ID are
        /// not shown.
        /// </summary>
        private void p_objReader_eFileFound(SysFile p_objFile)
        {
            if (m_SaveFile)
            {
                // Trimming and then adding one separator makes "C:\out\\" and "C:\out" both become
                // "C:\out\". CreateDir later trims the trailing separator again.
                SaveFile(m_strPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, p_objFile.FileID);
                return;
            }

            if (null != objFileSystemCompPresenter)
            {
                if (!string.IsNullOrEmpty(CurrentSearchReaderID))
                    objFileSystemCompPresenter.AddFile(p_objFile, CurrentSearchReaderID);
                else
                {
                    if (null != p_objFile.FileID && null != p_objFile.FileID.ParentFolderID && !string.IsNullOrEmpty(p_objFile.FileID.ParentFolderID.ReaderID))
                    {
                        objFileSystemCompPresenter.AddFile(p_objFile, p_objFile.FileID.ParentFolderID.ReaderID);
                    }
                }
            }

        }

        #endregion drive scan


        /// <summary>
        /// Finds the ReaderInput entry in XML/StorageInput.xml whose Name equals
        /// AppSettings.ReaderName, compared case-sensitively. If its InputType is File or Folder,
        /// the add-file presenter supplies source paths and ProcessPartitions opens them. The paths
        /// left over afterwards are the failed ones; they are removed from the presenter and
        /// returned, and an empty list means every path scanned. Otherwise the presenter without
        /// browsing is asked for filters and ProcessPartitions gets a null list. In that branch, or
        /// when there are no source paths, the method returns null.
        /// </summary>
        internal List<string> Start()
        {
            string xmlString = null;
            XmlDocument objXMLDoc = null;
            XmlNodeList objXMLList = null;
            FileStream objEncryptedFile = null;
            string XmlFileName = null;
            bool blIsFileSystemReader = false;
            List<string> l_strSourceFilePath = null;
            bool blStatus = true;

            try
            {
                XmlFileName = Assembly.GetExecutingAssembly().Location;
                XmlFileName = XmlFileName.Substring(0, XmlFileName.LastIndexOf(Path.DirectorySeparatorChar));
                XmlFileName = XmlFileName + Path.DirectorySeparatorChar + "XML" + Path.DirectorySeparatorChar + "StorageInput.xml";

                xmlString = DecryptXMLFile(XmlFileName);

                objXMLDoc = new XmlDocument();
                objXMLDoc.XmlResolver = null;
                objXMLDoc.LoadXml(xmlString);
                objXMLList = objXMLDoc.GetElementsByTagName("ReaderInput");

                if (null != objXMLList && objXMLList.Count > 0)
                {
                    foreach (XmlNode objNode in objXMLList)
                    {
                        // A ReaderInput element without a Name or InputType attribute throws here.
                        // That ends the whole lookup, and the error is logged.
                        if (objNode.Attributes["Name"].Value.ToString().Equals(AppSettings.ReaderName))
                        {
                            if (objNode.Attributes["InputType"].Value.ToString().Equals("File") || objNode.Attributes["InputType"].Value.ToString().Equals("Folder"))
                            {
                                blIsFileSystemReader = true;
                                break;
                            }
                        }
                    }
                }
                if (blIsFileSystemReader)
                {
                    if (null == objAddFileViewPresenter)
                        objAddFileViewPresenter = AddFileViewPresenter.GetPresenterInstance();
                    l_strSourceFilePath = objAddFileViewPresenter.GiveSourceFilePath();
                    if (null != l_strSourceFilePath && l_strSourceFilePath.Count > 0)
                    {
                        blStatus = ProcessPartitions(ref l_strSourceFilePath);
                        if (null != l_strSourceFilePath)
                        {
                            List<string> lstFailedFilePaths = new List<string>();
                            // Copies the list so the presenter receives its own collection,
                            // separate from the one returned to the caller.
                            foreach (string strFilePath in l_strSourceFilePath) lstFailedFilePaths.Add(strFilePath);
                            objAddFileViewPresenter.RemoveFailedFileFrmCollection(lstFailedFilePaths);
                        }
                    }
                    else l_strSourceFilePath = null;
                }
                else
                {
                    if (null == objAddFileViewWithoutBrowsePresenter)
                        objAddFileViewWithoutBrowsePresenter = AddFileViewWithoutBrowseOptionPresenter.GetPresenterInstance();

                    objAddFileViewWithoutBrowsePresenter.GiveFiltersForScan();
                    blStatus = ProcessPartitions(ref l_strSourceFilePath);
                }

            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            return l_strSourceFilePath;
        }

        /// <summary>
        /// For each path, this builds a reader through StorageReaderManager using the class and DLL
        /// named in StorageReader.xml. It adds a file node and the reader's partitions to the UI,
        /// stores the reader under its ReaderID, wires its events and scans with the add-file
        /// presenter's filter. Paths whose scan returns true are removed from p_strPath, so on
        /// return the list holds only paths that got no reader, failed to scan or threw. Returns
        /// false if any path failed.
        /// </summary>
        internal bool ProcessPartitions(ref List<string> p_strPath)
        {
            PartitionInfo[] arrPartitions = null;
            StorageReaderManager.StorageReaderManager objStorageReaderMgr = null;
            StorageReaderParams objStorageReaderParams = null;
            StorageParams objStorageParams = null;
            FileSystemReaderParams objFileSystemReaderParams = null;

            string strReaderClassName = null;
            string strReaderDllName = null;
            object[] objFileSystemObjectArray = null;
            IStorageReader objStorageReader = null;
            FSReaderScanParams objScanParams = null;
            bool blStatus = true;
            List<string> lstPath = null;

            try
            {
                if (null != p_strPath)
                {
                    lstPath = new List<string>();

                    foreach (String strPath in p_strPath)
                    {
                        try
                        {
                            objFileSystemReaderParams = new FileSystemReaderParams();
                            objStorageParams = new StorageParams();

                            objFileSystemReaderParams.DriveFilePath = strPath;

                            objStorageParams.FileSystemReaderParams = objFileSystemReaderParams;

                            // Reads the same StorageReader.xml lookup for every path, so the file
                            // is read, and decrypted if needed, once per path.
                            GetClassNameFromReaderXMLFile(out strReaderClassName, out strReaderDllName);

                            objFileSystemObjectArray = new object[1];
                            objFileSystemObjectArray[0] = objStorageParams;

                            objStorageReaderParams = new StorageReaderParams();
                            objStorageReaderParams.DllPath = strReaderDllName;
                            objStorageReaderParams.FactoryClassName = strReaderClassName;
                            objStorageReaderParams.Parameters = objFileSystemObjectArray;


                            objScanParams = new FSReaderScanParams();
                            // Depends on objAddFileViewPresenter having been set by Start's
                            // file-system branch.
                            objScanParams.ScanFilter = objAddFileViewPresenter.objScanFilter;

                            objStorageReaderMgr = new StorageReaderManager.StorageReaderManager();
                            objStorageReader = objStorageReaderMgr.GetStorageReader(objStorageReaderParams);


                            if (null == objStorageReader)
                            {
                                blStatus = false;
                                continue;
                            }

                            if (null == objFileSystemCompPresenter)
                                objFileSystemCompPresenter = FileSystemUIComponentPresenter.GetPresenterInstance();


                            objFileSystemCompPresenter.AddFileNode(objStorageReader.FilePath, objStorageReader.ReaderID);
                            arrPartitions = objStorageReader.GetPartitions();
                            objFileSystemCompPresenter.ShowPartitions(arrPartitions);

                            // Dictionary.Add throws on a duplicate ReaderID, so that path counts
                            // as failed even though its node and partitions are already on screen.
                            // Because the reader is in the map before Scan, handlers fired during
                            // the scan can already look it up by ID.
                            m_dictReaderIDToReaderObjMap.Add(objStorageReader.ReaderID.ToString(), objStorageReader);

                            RegisterReaderEvents(ref objStorageReader);

                            if (!objStorageReader.Scan(objScanParams))
                                blStatus = false;
                            else lstPath.Add(strPath);
                        }
                        catch (Exception excp)
                        {
                            blStatus = false;
                            LogFile.Error("Innser exception while scanning " + strPath + " file..!!!");
                            LogError(excp);
                        }
                    }
                }


                // Successful paths are removed only after the loop, because changing p_strPath
                // inside its own foreach would throw.
                foreach (string strPath in lstPath)
                {
                    if (p_strPath.Contains(strPath)) p_strPath.Remove(strPath);
                }
            }
            catch (Exception exc)
            {

                blStatus = false;
                LogError(exc);
            }
            return blStatus;
        }

        /// <summary>
        /// Writes the message and the stack trace as two separate error entries. A null exception
        /// is ignored, and inner exceptions are not written.
        /// </summary>
        private void LogError(Exception p_objExc)
        {

            if (null != p_objExc)
            {
                LogFile.Error(p_objExc.Message);
                LogFile.Error(p_objExc.StackTrace);
            }
        }

        /// <summary>
        /// Replaces every character the platform forbids in file names with an underscore, then
        /// keeps at most the first 100 characters, which can cut off the extension. On Windows,
        /// "Re: report?.pdf" becomes "Re_ report_.pdf".
        /// </summary>
        internal static string RemoveInvalidCharsFromFileName(string filename)
        {
            String newName = filename;
            char[] invalids = System.IO.Path.GetInvalidFileNameChars();
            foreach (char invalid in invalids)
                newName = newName.Replace(invalid, '_');
            if (newName.Length > 100)
            {
                newName = newName.Substring(0, 100);
            }
            return newName;
        }

        /// <summary>
        /// Saves one file under p_strPath, recreating its stored folder path there, and reports
        /// progress to the UI presenter. The reader is chosen from the FileID's parent reader ID,
        /// falling back to m_StorageReader. If a copy already exists in the Out folder beside the
        /// assembly, under the reader file's name without extension followed by the stored path,
        /// that copy is used instead of reading from the reader. Returns true on success. An empty
        /// path or null ID returns false, and an exception closes the stream, leaves any partial
        /// file in place, is logged and returns false.
        /// </summary>
        internal bool SaveFile(string p_strPath, FileID p_objFileID)
        {
            bool blStatus = false;
            FileStream fsWrite = null;
            long iRead = 0;
            int iMaxBufferSize = 0;
            SysFile[] arrFiles = null;
            FileID[] arrFileIDs = null;
            SysFile objFile = null;
            long iBytesRead = 0;
            byte[] bytData = null;

            int iProgressTemp = 0, iProgress = 0;

            string fileName = null;

            try
            {
                if (string.IsNullOrEmpty(p_strPath) || null == p_objFileID)
                    return blStatus;


                arrFileIDs = new FileID[1];
                arrFileIDs[0] = p_objFileID;

                if (null != m_dictReaderIDToReaderObjMap && null != p_objFileID && null != p_objFileID.ParentFolderID && !string.IsNullOrEmpty(p_objFileID.ParentFolderID.ReaderID) && m_dictReaderIDToReaderObjMap.ContainsKey(p_objFileID.ParentFolderID.ReaderID))
                    m_StorageReader = m_dictReaderIDToReaderObjMap[p_objFileID.ParentFolderID.ReaderID];
                arrFiles = m_StorageReader.GetFiles(arrFileIDs);


                objFile = arrFiles[0];


                // FilePath[0] is the file's stored path. CreateDir builds its directory part under
                // p_strPath and returns the deepest folder. For example, "D:\save" with
                // "Inbox\Work\mail.eml" gives "D:\save\Inbox\Work".
                if (null != objFile.FilePath && objFile.FilePath.Count > 0)
                    p_strPath = CreateDir(p_strPath, objFile.FilePath[0]);
                fileName = RemoveInvalidCharsFromFileName(objFile.Name);
                // The saved name comes from objFile.Name, not from FilePath[0], after
                // RemoveInvalidCharsFromFileName has cleaned and shortened it.
                p_strPath = p_strPath + Path.DirectorySeparatorChar + fileName;

                // File details are shown only in folder-save mode, but progress is reported in
                // both modes.
                if (m_SaveFile)
                {
                    objFileSystemCompPresenter.ShowFileInfo(objFile, p_strPath);
                    objFileSystemCompPresenter.ShowFileProgress(0);
                }

                string strModuleLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string filePath = Path.Combine(strModuleLocation, "Out");
                // Passing the combined path through Uri and reading LocalPath turns it back into a
                // plain local path string.
                Uri uri = new Uri(filePath);
                string localPath = uri.LocalPath;
                // When there is no stored path, localPath stays the Out directory itself.
                // File.Exists returns false for a directory, so in that case the file is read from
                // the reader.
                if (null != objFile.FilePath && objFile.FilePath.Count > 0)
                    localPath = localPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(m_StorageReader.FilePath) + Path.DirectorySeparatorChar + objFile.FilePath[0];

                if (!File.Exists(localPath))
                {

                    iBytesRead = 0;
                    // Reads in chunks of 524288 bytes. For ActualSize 1,048,576 there are two
                    // reads, which report 50 and then 100. A percentage is sent to the UI only
                    // when it is higher than the last one sent.
                    iMaxBufferSize = 524288;

                    // If p_strPath already exists, append mode puts the new data after its old
                    // contents.
                    fsWrite = new FileStream(p_strPath, FileMode.Append, FileAccess.Write);
                    while (iBytesRead < objFile.ActualSize)
                    {
                        if ((objFile.ActualSize - iBytesRead) < iMaxBufferSize)
                            iMaxBufferSize = (int)(objFile.ActualSize - iBytesRead);

                        iRead = m_StorageReader.Read(objFile.FileID, out bytData, iBytesRead, iMaxBufferSize);
                        if (0 == iRead)
                            throw new EndOfStreamException();
                        fsWrite.Write(bytData, 0, bytData.Length);

                        iBytesRead += iRead;
                        iProgress = (int)(((float)iBytesRead / (float)objFile.ActualSize) * 100);
                        if (iProgress > iProgressTemp)
                        {
                            objFileSystemCompPresenter.ShowFileProgress(iProgress);
                            iProgressTemp = iProgress;
                        }

                    }


                    fsWrite.Close();
                    fsWrite = null;

                    blStatus = true;
                }
                else
                {
                    // File.Copy is called without overwrite, so it throws when p_strPath already
                    // exists; the catch then returns false.
                    File.Copy(localPath, p_strPath);
                    objFileSystemCompPresenter.ShowFileProgress(100);
                    blStatus = true;
                }

            }
            catch (Exception exc)
            {
                LogError(exc);
                if (null != fsWrite)
                    fsWrite.Close();
            }


            return blStatus;
        }

        /// <summary>
        /// First creates p_strDestPath with its trailing separators removed. Then it creates one
        /// folder for each segment of the directory part of p_strFilePath, and returns the deepest
        /// folder. The last segment of p_strFilePath is treated as the file name and is not
        /// created, and a file path without a separator returns the trimmed destination. Example:
        /// "C:\out\" with "a\b\c.txt" creates "C:\out", "C:\out\a" and "C:\out\a\b", and returns
        /// the last. Failures are logged, and the folder path built so far is returned.
        /// </summary>
        private string CreateDir(string p_strDestPath, string p_strFilePath)
        {
            string strFolderPath = p_strDestPath;
            string[] arrSplits = null;

            if (string.IsNullOrEmpty(p_strFilePath) && string.IsNullOrEmpty(p_strDestPath)) return strFolderPath;
            try
            {
                strFolderPath = strFolderPath.TrimEnd(Path.DirectorySeparatorChar);
                if (!Directory.Exists(strFolderPath))
                    Directory.CreateDirectory(strFolderPath);

                if (p_strFilePath.Contains(Path.DirectorySeparatorChar.ToString()))
                    p_strFilePath = p_strFilePath.Substring(0, p_strFilePath.LastIndexOf(Path.DirectorySeparatorChar));
                else return strFolderPath;
                arrSplits = p_strFilePath.Split(Path.DirectorySeparatorChar);
                if (null != arrSplits && arrSplits.Length > 0)
                {
                    foreach (string strPath in arrSplits)
                    {
                        // Because these segments are skipped, a stored path such as "..\x\f.txt"
                        // creates only "x" under the destination.
                        if (strPath.Trim() == "." || strPath.Trim() == "..")
                            continue;
                        strFolderPath = strFolderPath + Path.DirectorySeparatorChar + strPath;
                        if (!Directory.Exists(strFolderPath))
                            Directory.CreateDirectory(strFolderPath);
                    }
                }

            }
            catch (Exception exc)
            {
                LogError(exc);
            }

            return strFolderPath;
        }

        /// <summary>
        /// Switches the manager into save-on-found mode for p_strPath, then asks the folder's
        /// reader for its files. Each file the reader reports is then written by SaveFile(string,
        /// FileID) instead of being shown. Returns the reader's result, or false when the reader ID
        /// is unknown or an exception occurs. The mode flags stay set in those cases too.
        /// </summary>
        internal bool SaveFolder(string p_strPath, FolderID p_objFolderID)
        {
            bool blStatus = false;

            IStorageReader objStorageReader = null;

            try
            {
                m_SaveFile = true;
                m_strPath = p_strPath;
                if (null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.ContainsKey(p_objFolderID.ReaderID))
                    objStorageReader = m_dictReaderIDToReaderObjMap[p_objFolderID.ReaderID];
                if (null != objStorageReader)
                {
                    m_StorageReader = objStorageReader;
                    blStatus = objStorageReader.GetFolderFiles(p_objFolderID);
                }


            }
            catch (Exception exc)
            {
                LogError(exc);
            }


            return blStatus;

        }

        /// <summary>
        /// Stops the reader last stored in m_StorageReader. A reader opened only through
        /// ProcessPartitions is stopped here only if SaveFile(string, FileID) or SaveFolder has
        /// made it current.
        /// </summary>
        internal void StopExtract()
        {
            if (null != m_StorageReader)
                m_StorageReader.StopScan();
        }

        /// <summary>
        /// Copies the named settings into the static AppSettings. Start and
        /// GetClassNameFromReaderXMLFile read ReaderName and ScanFileExt from there, so this must
        /// run before them.
        /// </summary>
        internal void ReadAppSettings()
        {
            AppSettings.Company = PrinoVex.UIFramework.Settings.GetSettingValue("Company");
            AppSettings.Product = PrinoVex.UIFramework.Settings.GetSettingValue("Product");
            AppSettings.Version = PrinoVex.UIFramework.Settings.GetSettingValue("Version");
            AppSettings.VersionSequence = PrinoVex.UIFramework.Settings.GetSettingValue("VersionSequence");
            AppSettings.ProductWebsite = PrinoVex.UIFramework.Settings.GetSettingValue("ProductWebsite");
            AppSettings.BuyWebsite = PrinoVex.UIFramework.Settings.GetSettingValue("BuyWebsite");
            AppSettings.ReaderName = PrinoVex.UIFramework.Settings.GetSettingValue("ReaderName");
            AppSettings.SupportWebsite = PrinoVex.UIFramework.Settings.GetSettingValue("SupportWebsite");
            AppSettings.ScanFileExt = PrinoVex.UIFramework.Settings.GetSettingValue("ScanFileExt");
        }

        internal void InitializeResourceIcons()
        {
            ResourceIcons.InitializeResourceIcons();
        }

        /// <summary>
        /// Creates a reader for one path with the given scan type and runs Scan with a default
        /// FSReaderScanParams. The reader gets no event handlers, is not stored in the map and does
        /// not become m_StorageReader, so the returned status is its only visible result. Returns
        /// false on any exception.
        /// </summary>
        internal bool ProcessScan(string p_strPath, ScanType p_ScanType, SCAN_FILTER p_ScanFilter)
        {
            bool blStatus = false;
            StorageReaderManager.StorageReaderManager objStorageReaderMgr = null;
            StorageReaderParams objStorageReaderParams = null;
            StorageParams objStorageParams = null;
            FileSystemReaderParams objFileSystemReaderParams = null;

            string strReaderClassName = null;
            string strReaderDllName = null;
            object[] objFileSystemObjectArray = null;
            IStorageReader objStorageReader = null;
            FSReaderScanParams objScanParams = null;

            try
            {
                objFileSystemReaderParams = new FileSystemReaderParams();
                objStorageParams = new StorageParams();

                objFileSystemReaderParams.DriveFilePath = p_strPath;
                objStorageParams.FileSystemReaderParams = objFileSystemReaderParams;

                GetClassNameFromReaderXMLFile(out strReaderClassName, out strReaderDllName);

                objFileSystemObjectArray = new object[1];
                objFileSystemObjectArray[0] = objStorageParams;

                objStorageReaderParams = new StorageReaderParams();
                objStorageReaderParams.DllPath = strReaderDllName;
                objStorageReaderParams.FactoryClassName = strReaderClassName;
                objStorageReaderParams.Parameters = objFileSystemObjectArray;
                objStorageReaderParams.ScanType = p_ScanType;
                objStorageReaderParams.StorageParams = objStorageParams;

                objStorageReaderMgr = new StorageReaderManager.StorageReaderManager();
                objStorageReader = objStorageReaderMgr.GetStorageReader(objStorageReaderParams);

                objScanParams = new FSReaderScanParams();
                blStatus = objStorageReader.Scan(objScanParams);
            }
            catch (Exception exc)
            {
                LogError(exc);
            }

            return blStatus;
        }

        /// <summary>
        /// Looks up the factory class and DLL for the configured reader in XML/StorageReader.xml.
        /// Only Reader elements that have both Name and Extensions attributes are considered. If
        /// AppSettings.ScanFileExt is set, the first element whose Extensions contains it and whose
        /// Name equals ReaderName wins, both compared case-insensitively; otherwise the first Name
        /// match wins. If the XML file is missing, both outputs stay empty strings.
        /// </summary>
        private void GetClassNameFromReaderXMLFile(out string p_FactoryClassName, out string p_DllName)
        {
            XmlNodeList objXMLList = null;
            XmlDocument objXMLDoc = null;
            string XmlFileName = null;
            string xmlString = null;
            string strPath = null;
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            try
            {
                XmlFileName = Assembly.GetExecutingAssembly().Location;
                XmlFileName = XmlFileName.Substring(0, XmlFileName.LastIndexOf(Path.DirectorySeparatorChar));
                XmlFileName = XmlFileName + Path.DirectorySeparatorChar + "XML" + Path.DirectorySeparatorChar + "StorageReader.xml";
                if (File.Exists(XmlFileName))
                {
                    xmlString = DecryptXMLFile(XmlFileName);

                    if (!string.IsNullOrEmpty(xmlString.ToString()))
                    {
                        objXMLDoc = new XmlDocument();
                        objXMLDoc.XmlResolver = null;
                        objXMLDoc.LoadXml(xmlString);
                        objXMLList = objXMLDoc.GetElementsByTagName("Reader");

                        if (null != objXMLList && objXMLList.Count > 0)
                        {
                            foreach (XmlNode objNode in objXMLList)
                            {
                                if (null != objNode && objNode.Name.ToLower() == "Reader".ToLower() && null != objNode.Attributes["Name"] && null != objNode.Attributes["Extensions"])
                                {
                                    //If file extension is mentioned in App properties.
                                    if (!string.IsNullOrEmpty(AppSettings.ScanFileExt))
                                    {
                                        // Contains is a substring test, so a ScanFileExt of "pst"
                                        // also matches an Extensions value that only lists "opst".
                                        if (objNode.Attributes["Extensions"].Value.ToLower().Contains(AppSettings.ScanFileExt.ToLower()) && AppSettings.ReaderName.ToLower() == objNode.Attributes["Name"].Value.ToLower())
                                        {
                                            p_FactoryClassName = objNode.Attributes["ClassName"].Value;
                                            p_DllName = objNode.Attributes["Dll"].Value;
                                            break;
                                        }

                                    }
                                    else if (!string.IsNullOrEmpty(AppSettings.ReaderName))
                                    {
                                        if (objNode.Attributes["Name"].Value.ToLower() == AppSettings.ReaderName.ToLower())
                                        {
                                            p_FactoryClassName = objNode.Attributes["ClassName"].Value;
                                            p_DllName = objNode.Attributes["Dll"].Value;
                                            break;
                                        }
                                    }


                                }
                            }

                        }
                    }


                    // The DLL name is made absolute against the assembly directory even when no
                    // element matched. In that case p_DllName becomes just the directory followed
                    // by a separator.
                    strPath = Assembly.GetExecutingAssembly().Location;
                    strPath = strPath.Substring(0, strPath.LastIndexOf(Path.DirectorySeparatorChar));
                    strPath = strPath + Path.DirectorySeparatorChar + p_DllName;
                    p_DllName = strPath;
                }

            }
            catch (Exception exc)
            {
                LogError(exc);
            }
            finally { objXMLDoc = null; objXMLList = null; }
        }

        /// <summary>
        /// Runs a search on each reader in the request's reader-to-folders map that this manager
        /// has open; unknown IDs are skipped. Each reader gets its own parameters copied from the
        /// request, including its own folder list, and an empty search text is passed as null.
        /// CurrentSearchReaderID is set before each reader's Search call, so files reported during
        /// it are tagged with that reader. Errors are caught per reader, so one failure does not
        /// stop the others.
        /// </summary>
        internal void Search(SearchParams p_objSearchParams)
        {
            if (null == p_objSearchParams || null == p_objSearchParams.ReaderIDToSelectedFoldersMap)
                return;

            IStorageReader objReader = null;

            Dictionary<string, List<object>> dictReaderIdToFoldersMap = p_objSearchParams.ReaderIDToSelectedFoldersMap;
            SearchReaderParams objSearchReaderParams = null;

            try
            {

                foreach (string strReaderID in dictReaderIdToFoldersMap.Keys)
                {
                    try
                    {
                        if (m_dictReaderIDToReaderObjMap.ContainsKey(strReaderID))
                        {
                            CurrentSearchReaderID = strReaderID;
                            objReader = m_dictReaderIDToReaderObjMap[strReaderID];

                            if (null == objReader)
                                continue;

                            objSearchReaderParams = new SearchReaderParams();
                            objSearchReaderParams.FilterType = p_objSearchParams.FilterType;
                            objSearchReaderParams.From = p_objSearchParams.From;

                            if (!string.IsNullOrEmpty(p_objSearchParams.TextToSearch))
                                objSearchReaderParams.TextToSearch = p_objSearchParams.TextToSearch;
                            else objSearchReaderParams.TextToSearch = null;

                            objSearchReaderParams.To = p_objSearchParams.To;
                            objSearchReaderParams.FoldersToSearch = (p_objSearchParams.ReaderIDToSelectedFoldersMap)[strReaderID]; //list containing SysFolders(if one reader) or key(reader id) and collection of folders
                            objReader.Search(objSearchReaderParams);
                        }
                    }
                    catch (Exception exc)
                    {
                        LogFile.Error("Inner exception...!!!");
                        LogError(exc);
                    }
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
        }

        /// <summary>
        /// Asks the reader with this ID to list its root directory. Unknown IDs do nothing. A null
        /// ID makes ContainsKey throw, and that exception is not caught here.
        /// </summary>
        internal void GetRootDirectoryItems(string p_strReaderID)
        {
            IStorageReader objReader = null;

            if (null != m_dictReaderIDToReaderObjMap && m_dictReaderIDToReaderObjMap.ContainsKey(p_strReaderID))
                objReader = m_dictReaderIDToReaderObjMap[p_strReaderID];

            if (null != objReader)
                objReader.GetRootDirectoryFiles();
        }

        #endregion internal/private methods
    }
}
