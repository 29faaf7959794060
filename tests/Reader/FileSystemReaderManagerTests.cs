/*
 * Checks that FileSystemReaderManager picks a reader plug-in by the file-system name written into
 * a boot sector. The class fixture compiles one assembly per row of Readers beside the tests. In
 * each assembly, every factory's CreateInstance returns a nested Made reader that stores the
 * parameters it was given. The tests then read back which assembly and which factory built the
 * reader, and whether the very same parameters object reached it.
 */
using System.Linq;
using System.Text;
using TORTEZA.FileSystemItems;
using TORTEZA.FileSystemReader;
using Xunit;
using Manager = TORTEZA.FileSystemReaderManager.FileSystemReaderManager;

namespace Tests.Reader
{
    /// <summary>
    /// Supplies the plug-ins XML/FileSystemReader.xml names, each factory making a reader that keeps
    /// its parameters.
    /// </summary>
    public class FileSystemReaderPlugIns
    {
        /// <summary>
        /// The first entry of each row is the DLL name, and the rest are the factory classes
        /// compiled into that DLL.
        /// </summary>
        internal static readonly string[][] Readers =
        {
            new[] { "NTFSReader.dll", "NTFSReaderFactory" },
            new[] { "FATReader.dll", "FAT32ReaderFactory", "FAT16ReaderFactory", "FATReaderFactory" },
            new[] { "EXTReader.dll", "EXT2ReaderFactory", "EXT3ReaderFactory" }
        };

        public FileSystemReaderPlugIns()
        {
            // All of a DLL's factories go into one source text and one compile. Build throws on
            // the first compile error.
            foreach (string[] arrDll in Readers)
                Compiled.Build(arrDll[0], "using TORTEZA.FileSystemItems; using TORTEZA.FileSystemReader;" + string.Concat(arrDll.Skip(1).Select(strFactory =>
                    " public class " + strFactory + " : IFileSystemReaderFactory { public class Made : IFileSystemReader { public FileSystemReaderParams Params; }"
                    + " public override IFileSystemReader CreateInstance(FileSystemReaderParams p) { return new Made { Params = p }; } }")));
        }
    }

    public class FileSystemReaderManagerTests : IClassFixture<FileSystemReaderPlugIns>
    {
        static FileSystemReaderParams Boot(string p_strText)
        {
            // The 512-byte sector is all zero apart from the text placed at byte 54, where the
            // manager must read the name for these tests to pass.
            byte[] btSector = new byte[512];
            Encoding.ASCII.GetBytes(p_strText).CopyTo(btSector, 54);
            return new FileSystemReaderParams { BootSectorBlock = btSector };
        }

        /// <summary>
        /// NTFS and FAT names are padded with spaces to eight characters, while the EXT names are
        /// four characters. FAT12 is expected to fall to the generic FATReaderFactory.
        /// </summary>
        [Theory]
        [InlineData("NTFS    ", "NTFSReader.dll", "NTFSReaderFactory")]
        [InlineData("FAT32   ", "FATReader.dll", "FAT32ReaderFactory")]
        [InlineData("FAT16   ", "FATReader.dll", "FAT16ReaderFactory")]
        [InlineData("FAT12   ", "FATReader.dll", "FATReaderFactory")]
        [InlineData("EXT2", "EXTReader.dll", "EXT2ReaderFactory")]
        [InlineData("EXT3", "EXTReader.dll", "EXT3ReaderFactory")]
        public void GetFileSystemReader_BootSectorPicksTheListedPlugIn(string p_strBootText, string p_strDll, string p_strFactory)
        {
            FileSystemReaderParams objParams = Boot(p_strBootText);
            IFileSystemReader objReader = new Manager().GetFileSystemReader(objParams);
            Assert.Equal(p_strDll, System.IO.Path.GetFileName(objReader.GetType().Assembly.Location));
            // Made is nested in its factory, so its DeclaringType names the factory that made it.
            Assert.Equal(p_strFactory, objReader.GetType().DeclaringType.Name);
            Assert.Same(objParams, objReader.GetType().GetField("Params").GetValue(objReader));
        }

        [Fact]
        public void GetFileSystemReader_UnknownFileSystem_GivesNull()
        {
            // No listed plug-in answers to HFS+, so the manager returns null.
            Assert.Null(new Manager().GetFileSystemReader(Boot("HFS+")));
        }
    }
}
