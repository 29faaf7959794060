/*
 * Scans three .dmg layouts of one small tree with DMGReader and checks what it reports: folders,
 * files, listings, searches, reads and extracted files. The class fixture DmgImages writes a raw
 * image and a UDIF image through HfsImageWriter, plus an ISO image through an external genisoimage
 * process, into a temporary folder named after the process. xUnit builds it once for the whole
 * test class. Each test gets a fresh DMGReaderTests whose Scan hooks the two lists to the reader's
 * events. Only eFileFound stays hooked afterwards, so later calls wrapped in Found collect just
 * the files that those calls report.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using TORTEZA.FileSystemItems;
using Xunit;
using DmgReader = DMGReader.DMGReader;

namespace Tests.Reader
{
    /// <summary>
    /// Builds the three test images once from the same small tree: a raw read-write image, a UDIF
    /// image around the HFS+ volume, and an ISO-format .dmg made by genisoimage.
    /// </summary>
    public class DmgImages
    {
        /// <summary>
        /// These 6000 bytes fill more than one 4096-byte block, so the fragmented file spans two
        /// extents. Byte i holds i*7 truncated to a byte, so for example byte 37 holds 259 mod 256
        /// = 3.
        /// </summary>
        internal static readonly byte[] Fragmented = Enumerable.Range(0, 6000).Select(i => (byte)(i * 7)).ToArray();
        /// <summary>
        /// Parents are listed before their children, because HfsImageWriter.Volume and the tree
        /// loop below both rely on a folder existing before its items. A null Data marks a folder.
        /// </summary>
        internal static readonly List<HfsImageWriter.Item> Items = new List<HfsImageWriter.Item>
        {
            Item("Docs", null, "2017-01-01", "2017-01-02", "2017-01-03"),
            Item("a.txt", "hello", "2018-01-01", "2018-02-01", "2018-03-01"),
            Item("Docs/Archive", null, "2017-02-01", "2017-02-02", "2017-02-03"),
            Item("Docs/b.eml", "From: x", "2020-03-01", "2021-03-01", "2021-04-01"),
            Item("Docs/d.txt", "modified", "2019-01-01", "2020-05-01", "2021-05-01"),
            Item("Docs/Archive/c.pst", null, "2019-02-01", "2019-03-01", "2020-07-01"),
        };
        /// <summary>
        /// The process ID in the folder name keeps test processes that run at the same time apart.
        /// </summary>
        internal readonly string Dir = Path.Combine(Path.GetTempPath(), "dmgtests" + Process.GetCurrentProcess().Id);

        public DmgImages()
        {
            Compiled.EnsureEntryAssembly();
            // Items is static, so this changes the shared list. Without data c.pst would be
            // written as a folder. It must therefore get its data before Volume and the tree loop
            // run.
            Items.Last().Data = Fragmented;
            Items.Last().Fragmented = true;
            byte[] btVolume = HfsImageWriter.Volume("Vol", Items);
            Directory.CreateDirectory(Path.Combine(Dir, "tree"));
            File.WriteAllBytes(Path.Combine(Dir, "raw.dmg"), HfsImageWriter.RawImage(btVolume));
            File.WriteAllBytes(Path.Combine(Dir, "udif.dmg"), HfsImageWriter.Udif(btVolume));
            // The same items are mirrored as a real directory tree for the ISO tool. The list's
            // order creates each folder before its files.
            foreach (HfsImageWriter.Item objItem in Items)
            {
                string strPath = Path.Combine(Dir, "tree", objItem.Path);
                if (null == objItem.Data)
                    Directory.CreateDirectory(strPath);
                else
                {
                    File.WriteAllBytes(strPath, objItem.Data);
                    // Only files get a timestamp here, and the ISO tests compare only the files'
                    // modification dates.
                    File.SetLastWriteTimeUtc(strPath, objItem.Modified);
                }
            }
            // WaitForExit makes sure iso.dmg is complete before any test opens it.
            Process.Start("genisoimage", "-quiet -R -o " + Path.Combine(Dir, "iso.dmg") + " " + Path.Combine(Dir, "tree")).WaitForExit();
        }

        static HfsImageWriter.Item Item(string p_strPath, string p_strData, string p_strCreated, string p_strModified, string p_strAccessed)
        {
            // A null text gives a folder item. The dates are parsed from the strings given in the
            // list above.
            return new HfsImageWriter.Item
            {
                Path = p_strPath,
                Data = null == p_strData ? null : Encoding.ASCII.GetBytes(p_strData),
                Created = DateTime.Parse(p_strCreated),
                Modified = DateTime.Parse(p_strModified),
                Accessed = DateTime.Parse(p_strAccessed)
            };
        }
    }

    /// <summary>
    /// xUnit creates a new instance for every test, so the folder and file lists start empty each
    /// time, while DmgImages is shared.
    /// </summary>
    public class DMGReaderTests : IClassFixture<DmgImages>
    {
        readonly DmgImages m_objImages;
        readonly List<SysFolder> m_lstFolders = new List<SysFolder>();
        readonly List<SysFile> m_lstFiles = new List<SysFile>();

        public DMGReaderTests(DmgImages p_objImages)
        {
            m_objImages = p_objImages;
        }

        /// <summary>Scans an image and collects what it reports; then collects eFileFound only.</summary>
        DmgReader Scan(string p_strImage, bool p_blAll = true)
        {
            var objReader = new DmgReader(new FileSystemReaderParams { DriveFilePath = Path.Combine(m_objImages.Dir, p_strImage + ".dmg") });
            objReader.eFolderFound += m_lstFolders.Add;
            objReader.eFileFound += m_lstFiles.Add;
            // With ALL false, only the EML and PST extensions are selected. Scan must report
            // success.
            Assert.True(objReader.Scan(new FSReaderScanParams { ScanFilter = new SCAN_FILTER { ALL = p_blAll, EML = true, PST = true } }));
            // Only the folder handler is removed. Files reported by later calls keep arriving in
            // m_lstFiles for Found to collect.
            objReader.eFolderFound -= m_lstFolders.Add;
            return objReader;
        }

        List<string> Found(Action p_fnAction)
        {
            // The list is cleared first, so the names returned come only from p_fnAction.
            m_lstFiles.Clear();
            p_fnAction();
            return m_lstFiles.Select(f => f.Name).OrderBy(s => s).ToList();
        }

        /// <summary>
        /// Paths on the ISO have no volume prefix. On Windows, "Docs/d.txt" is expected as
        /// "Vol\Docs\d.txt" on raw and udif, and as "Docs\d.txt" on iso.
        /// </summary>
        static string Root(string p_strImage) { return "iso" == p_strImage ? "" : "Vol" + Path.DirectorySeparatorChar; }

        static string Sep(string p_strPath) { return p_strPath.Replace('/', Path.DirectorySeparatorChar); }

        [Theory]
        [InlineData("raw")]
        [InlineData("udif")]
        [InlineData("iso")]
        public void Scan_ReportsFoldersAndFilesWithParentsPathsSizesAndDates(string p_strImage)
        {
            Scan(p_strImage);
            string strRoot = Root(p_strImage);
            // A root folder reported as Vol is left out, so the three layouts can be compared
            // alike.
            Assert.Equal(new[] { "Archive", "Docs" }, m_lstFolders.Select(f => f.Name).Where(s => s != "Vol").OrderBy(s => s));
            Assert.Equal(new[] { "a.txt", "b.eml", "c.pst", "d.txt" }, m_lstFiles.Select(f => f.Name).OrderBy(s => s));
            foreach (HfsImageWriter.Item objItem in DmgImages.Items)
            {
                // The parent is looked up by the item's directory path. For the ISO's top-level
                // a.txt, GetDirectoryName yields an empty string that no folder has, so objParent
                // is null.
                SysFolder objParent = m_lstFolders.SingleOrDefault(f => f.FolderPath == Path.GetDirectoryName(strRoot + Sep(objItem.Path)));
                DateTime[] arrDates;
                if (null == objItem.Data)
                {
                    SysFolder objFolder = m_lstFolders.Single(f => f.FolderPath == strRoot + Sep(objItem.Path));
                    // A folder with no reported parent must carry its own node number as its
                    // ParentFolderID.
                    Assert.Equal(objParent?.FolderID.FolderNodeNumber ?? objFolder.FolderID.FolderNodeNumber, objFolder.ParentFolderID);
                    arrDates = new[] { objFolder.Created, objFolder.Modified, objFolder.LastAccess };
                }
                else
                {
                    SysFile objFile = m_lstFiles.Single(f => f.FilePath[0] == strRoot + Sep(objItem.Path));
                    // For a root-level file without a reported parent, both sides are null.
                    Assert.Equal(objParent?.FolderID.FolderNodeNumber, objFile.ParentFolderIDs?[0].FolderNodeNumber);
                    Assert.Equal(objItem.Data.Length, objFile.ActualSize);
                    arrDates = new[] { objFile.Created, objFile.Modified, objFile.LastAccess };
                }
                // genisoimage keeps only the files' modification dates
                if ("iso" != p_strImage)
                    Assert.Equal(new[] { objItem.Created, objItem.Modified, objItem.Accessed }, arrDates);
                else if (null != objItem.Data)
                    Assert.Equal(objItem.Modified, arrDates[1]);
            }
        }

        [Theory]
        [InlineData("raw")]
        [InlineData("udif")]
        [InlineData("iso")]
        public void FolderFilesAndRootFiles_ListOnlyTheirOwnFiles(string p_strImage)
        {
            DmgReader objReader = Scan(p_strImage);
            SysFolder objDocs = m_lstFolders.Single(f => f.Name == "Docs");
            // Listings are not recursive. Docs gives its own two files but not Archive's c.pst,
            // and the root gives only a.txt.
            Assert.Equal(new[] { "b.eml", "d.txt" }, Found(() => objReader.GetFolderFiles(objDocs.FolderID)));
            Assert.Equal(new[] { "a.txt" }, Found(objReader.GetRootDirectoryFiles));
        }

        [Theory]
        [InlineData("raw", "d.txt", "b.eml", "c.pst")]
        [InlineData("udif", "d.txt", "b.eml", "c.pst")]
        [InlineData("iso", "d.txt", null, null)]
        public void Search_ByTextAndByEachDateFilter(string p_strImage, string p_strModified, string p_strCreated, string p_strAccessed)
        {
            DmgReader objReader = Scan(p_strImage);
            // Every reported folder is searched. The date window covers one whole year, and
            // strText is passed through unchanged, including null.
            Func<SearchFilterType, string, List<string>> fnSearch = (objType, strText) => Found(() => objReader.Search(new SearchReaderParams
            {
                FoldersToSearch = m_lstFolders.Cast<object>().ToList(),
                FilterType = objType,
                From = new DateTime(2020, 1, 1),
                To = new DateTime(2020, 12, 31),
                TextToSearch = strText
            }));
            // With no date filter, the text matches without regard to case, so "EML" finds b.eml.
            Assert.Equal(new[] { "b.eml" }, fnSearch(SearchFilterType.None, "EML"));
            Assert.Equal(new[] { p_strModified }, fnSearch(SearchFilterType.ByLastModified, ""));
            // On the ISO the created and accessed searches find nothing, since only modification
            // dates survive. The null expectation is filtered down to an empty sequence.
            Assert.Equal(new[] { p_strCreated }.Where(s => null != s), fnSearch(SearchFilterType.ByCreated, null));
            Assert.Equal(new[] { p_strAccessed }.Where(s => null != s), fnSearch(SearchFilterType.ByLastAccessedDate, null));
            // Text and date filter must both hold. b.eml was last modified outside the window, so
            // nothing matches.
            Assert.Empty(fnSearch(SearchFilterType.ByLastModified, "eml"));
        }

        [Fact]
        public void Read_RawImage_ReturnsFileBytesFromItsExtents()
        {
            DmgReader objReader = Scan("raw");
            byte[] btBuffer;
            SysFile objFile = m_lstFiles.Single(f => f.Name == "c.pst");
            // Read returns the number of bytes it read. c.pst lies in a one-block extent, then a
            // free block, then a second extent.
            Assert.Equal(6000, objReader.Read(objFile.FileID, out btBuffer, 0, 6000));
            Assert.Equal(DmgImages.Fragmented, btBuffer);
            // Offset 4096 reads only the second extent, which holds the remaining 6000 - 4096 =
            // 1904 bytes.
            Assert.Equal(1904, objReader.Read(objFile.FileID, out btBuffer, 4096, 1904));
            Assert.Equal(DmgImages.Fragmented.Skip(4096), btBuffer);
            // Offset 4000 crosses the gap: 96 bytes come from the first extent and 1904 from the
            // second, and the free block between them must be skipped.
            Assert.Equal(2000, objReader.Read(objFile.FileID, out btBuffer, 4000, 2000));
            Assert.Equal(DmgImages.Fragmented.Skip(4000).Take(2000), btBuffer);
            objFile = m_lstFiles.Single(f => f.Name == "b.eml");
            objReader.Read(objFile.FileID, out btBuffer, 0, (int)objFile.ActualSize);
            Assert.Equal("From: x", Encoding.ASCII.GetString(btBuffer));
            // A null ID in the array yields no entry, so only b.eml comes back.
            Assert.Equal(new[] { objFile }, objReader.GetFiles(new[] { null, objFile.FileID }));
        }

        [Theory]
        [InlineData("udif")]
        [InlineData("iso")]
        public void GetFiles_ArchiveImage_ExtractsFileBytes(string p_strImage)
        {
            DmgReader objReader = Scan(p_strImage);
            // For these layouts, GetFiles writes each file out and exposes it as a FileStream
            // whose Name is the extracted path. The extra null ID must give no entry; otherwise
            // f.Name in the Single calls would throw.
            SysFile[] arrFiles = objReader.GetFiles(m_lstFiles.Where(f => f.Name == "c.pst" || f.Name == "a.txt").Select(f => f.FileID).Concat(new FileID[] { null }).ToArray());
            Assert.Equal(DmgImages.Fragmented, File.ReadAllBytes(((FileStream)arrFiles.Single(f => f.Name == "c.pst").ReaderStream).Name));
            Assert.Equal("hello", File.ReadAllText(((FileStream)arrFiles.Single(f => f.Name == "a.txt").ReaderStream).Name));
        }

        [Theory]
        [InlineData("raw")]
        [InlineData("iso")]
        public void Scan_WithSelectedExtensions_ListsOnlyThoseFiles(string p_strImage)
        {
            DmgReader objReader = Scan(p_strImage, false);
            // The extension filter also holds for later listings, so Docs lists b.eml but not
            // d.txt.
            Assert.Equal(new[] { "b.eml", "c.pst" }, m_lstFiles.Select(f => f.Name).OrderBy(s => s));
            Assert.Equal(new[] { "b.eml" }, Found(() => objReader.GetFolderFiles(m_lstFolders.Single(f => f.Name == "Docs").FolderID)));
        }

        [Fact]
        public void StopScan_EndsTheNextListingOnly()
        {
            DmgReader objReader = Scan("raw");
            FolderID objDocs = m_lstFolders.Single(f => f.Name == "Docs").FolderID;
            // StopScan empties only the next listing. The listing after it finds both Docs files
            // again.
            objReader.StopScan();
            Assert.Empty(Found(() => objReader.GetFolderFiles(objDocs)));
            Assert.Equal(2, Found(() => objReader.GetFolderFiles(objDocs)).Count);
        }
    }
}
