// Stand-in for SevenZipSharp (namespace SevenZip): SevenZipExtractor, ArchiveFileInfo,
// FileInfoEventArgs and InArchiveFormat, with only the members DMGReader uses. SevenZipSharp is
// not served by the package registries here; this stand-in hands the work to the 7-Zip command
// line (Debian package 7zip, command 7zz): "7zz l -slt" lists, "7zz x" extracts, "7zz e -so"
// streams one entry.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SevenZip
{
    /// <summary>
    /// Archive formats as 7-Zip reports them in its "Type" line.
    /// </summary>
    public enum InArchiveFormat
    {
        SevenZip, Zip, Rar, Tar, GZip, BZip2, XZ, Cab, Wim, Iso, Udf, Dmg, Hfs, Apm, Gpt, Mbr,
        Fat, Ntfs, Ext, Vhd, Xar, SquashFS, Split
    }

    /// <summary>
    /// One entry of an archive.
    /// </summary>
    public class ArchiveFileInfo
    {
        #region Properties

        /// <summary>Path of the entry within the archive.</summary>
        public string FileName { get; set; }
        /// <summary>Index of the entry in the archive.</summary>
        public int Index { get; set; }
        /// <summary>Whether the entry is a folder.</summary>
        public bool IsDirectory { get; set; }
        /// <summary>Unpacked size.</summary>
        public ulong Size { get; set; }
        /// <summary>Creation time.</summary>
        public DateTime CreationTime { get; set; }
        /// <summary>Last access time.</summary>
        public DateTime LastAccessTime { get; set; }
        /// <summary>Last write time.</summary>
        public DateTime LastWriteTime { get; set; }

        #endregion
    }

    /// <summary>
    /// Arguments of SevenZipExtractor.FileExtractionFinished.
    /// </summary>
    public class FileInfoEventArgs : EventArgs
    {
        /// <summary>Creates the arguments for an entry.</summary>
        public FileInfoEventArgs(ArchiveFileInfo p_objFileInfo)
        {
            FileInfo = p_objFileInfo;
        }

        /// <summary>The entry that was extracted.</summary>
        public ArchiveFileInfo FileInfo { get; private set; }
    }

    /// <summary>
    /// Reads an archive through the 7zz command.
    /// </summary>
    public class SevenZipExtractor
    {
        #region Private Members

        private readonly string m_strArchive;
        private readonly List<ArchiveFileInfo> m_lstEntries = new List<ArchiveFileInfo>();
        private readonly string m_strType;

        #endregion

        #region Constructor

        /// <summary>
        /// Opens an archive and lists its entries ("7zz l -slt").
        /// </summary>
        /// <param name="p_strArchiveFullName">Path of the archive.</param>
        public SevenZipExtractor(string p_strArchiveFullName)
        {
            m_strArchive = Path.GetFullPath(p_strArchiveFullName);
            // 7zz also opens an archive nested in a single entry (the HFS+ volume of a .dmg); list
            // again with the outer type forced so that only the archive's own entries are seen
            m_strType = List(string.Empty).Split('\n').Where(strLine => strLine.StartsWith("Type = "))
                .Select(strLine => strLine.Substring(7).TrimEnd('\r')).FirstOrDefault();
            if (null == m_strType)
                throw new IOException("7-Zip cannot open " + m_strArchive);
            bool blEntries = false;
            ArchiveFileInfo objEntry = null;
            foreach (string strLine in List("-t" + m_strType).Split('\n'))
            {
                string strTrimmed = strLine.TrimEnd('\r');
                if (strTrimmed.StartsWith("----------"))
                {
                    blEntries = true;
                    continue;
                }
                int intEq = strTrimmed.IndexOf(" = ");
                string strKey = intEq > 0 ? strTrimmed.Substring(0, intEq) : strTrimmed.TrimEnd(' ', '=');
                string strValue = intEq > 0 ? strTrimmed.Substring(intEq + 3) : string.Empty;
                if (!blEntries)
                    continue;
                if (strKey == "Path")
                {
                    objEntry = new ArchiveFileInfo();
                    objEntry.FileName = strValue.Replace('/', Path.DirectorySeparatorChar);
                    objEntry.Index = m_lstEntries.Count;
                    m_lstEntries.Add(objEntry);
                }
                else if (null == objEntry)
                    continue;
                else if (strKey == "Folder")
                    objEntry.IsDirectory = strValue == "+";
                else if (strKey == "Size")
                    objEntry.Size = string.IsNullOrEmpty(strValue) ? 0 : ulong.Parse(strValue, CultureInfo.InvariantCulture);
                else if (strKey == "Modified")
                    objEntry.LastWriteTime = ParseTime(strValue);
                else if (strKey == "Created")
                    objEntry.CreationTime = ParseTime(strValue);
                else if (strKey == "Accessed")
                    objEntry.LastAccessTime = ParseTime(strValue);
            }
        }

        #endregion

        #region Properties

        /// <summary>Raised for each entry extracted, in archive order.</summary>
        public event EventHandler<FileInfoEventArgs> FileExtractionFinished;

        /// <summary>Format 7-Zip opened the archive as.</summary>
        public InArchiveFormat Format
        {
            get
            {
                return "7z" == m_strType ? InArchiveFormat.SevenZip
                    : (InArchiveFormat)Enum.Parse(typeof(InArchiveFormat), m_strType, true);
            }
        }

        /// <summary>Paths of the entries, in archive order.</summary>
        public ReadOnlyCollection<string> ArchiveFileNames
        {
            get { return m_lstEntries.ConvertAll(objEntry => objEntry.FileName).AsReadOnly(); }
        }

        /// <summary>Number of entries.</summary>
        public uint FilesCount
        {
            get { return (uint)m_lstEntries.Count; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Extracts the named entries (with their paths) under a folder ("7zz x").
        /// </summary>
        /// <param name="p_strDirectory">Folder to extract to.</param>
        /// <param name="p_arrFileNames">Entry paths as ArchiveFileNames lists them.</param>
        public void ExtractFiles(string p_strDirectory, params string[] p_arrFileNames)
        {
            if (0 == p_arrFileNames.Length)
                return;
            string strList = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(strList, p_arrFileNames, new UTF8Encoding(false));
                Run("x -t" + m_strType + " -y -spd -scsUTF-8 -o" + Quote(p_strDirectory) + " " + Quote(m_strArchive) + " " + Quote("@" + strList), Stream.Null);
            }
            finally
            {
                File.Delete(strList);
            }
            HashSet<string> objNames = new HashSet<string>(p_arrFileNames);
            foreach (ArchiveFileInfo objEntry in m_lstEntries)
            {
                if (objNames.Contains(objEntry.FileName))
                    OnExtracted(objEntry);
            }
        }

        /// <summary>
        /// Writes one entry's bytes to a stream ("7zz e -so").
        /// </summary>
        /// <param name="p_intIndex">Index of the entry.</param>
        /// <param name="p_objStream">Stream to write to.</param>
        public void ExtractFile(int p_intIndex, Stream p_objStream)
        {
            ArchiveFileInfo objEntry = m_lstEntries[p_intIndex];
            Run("e -t" + m_strType + " -so -spd " + Quote(m_strArchive) + " " + Quote(objEntry.FileName), p_objStream);
            OnExtracted(objEntry);
        }

        #endregion

        #region Private Methods

        private void OnExtracted(ArchiveFileInfo p_objEntry)
        {
            if (null != FileExtractionFinished)
                FileExtractionFinished(this, new FileInfoEventArgs(p_objEntry));
        }

        private string List(string p_strTypeSwitch)
        {
            MemoryStream objOut = new MemoryStream();
            Run("l -slt " + p_strTypeSwitch + " " + Quote(m_strArchive), objOut);
            return Encoding.UTF8.GetString(objOut.ToArray());
        }

        private static DateTime ParseTime(string p_strValue)
        {
            DateTime dtValue;
            DateTime.TryParse(p_strValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue);
            return dtValue;
        }

        private static string Quote(string p_strArg)
        {
            return "\"" + p_strArg + "\"";
        }

        /// <summary>
        /// Runs 7zz with the given arguments, copying its standard output to a stream.
        /// </summary>
        private static void Run(string p_strArgs, Stream p_objOut)
        {
            ProcessStartInfo objInfo = new ProcessStartInfo("7zz", "-sccUTF-8 " + p_strArgs);
            objInfo.UseShellExecute = false;
            objInfo.RedirectStandardOutput = true;
            objInfo.RedirectStandardError = true;
            using (Process objProcess = Process.Start(objInfo))
            {
                System.Threading.Tasks.Task<string> objErr = objProcess.StandardError.ReadToEndAsync();
                objProcess.StandardOutput.BaseStream.CopyTo(p_objOut);
                objProcess.WaitForExit();
                if (objProcess.ExitCode > 1)
                    throw new IOException("7zz " + p_strArgs + ": " + objErr.Result.Trim());
            }
        }

        #endregion
    }
}
