using TORTEZA.FileSystemItems;

namespace TORTEZA.FileSystemReader
{
    /// <summary>
    /// A file-system reader plug-in, as returned by FileSystemReaderManager.GetFileSystemReader.
    /// </summary>
    public interface IFileSystemReader
    {
    }

    /// <summary>
    /// Base class of a plug-in's factory. FileSystemReaderManager finds the factory class named in
    /// XML/FileSystemReader.xml by this base type's name, creates it with its parameterless
    /// constructor and calls CreateInstance.
    /// </summary>
    public abstract class IFileSystemReaderFactory
    {
        #region Methods

        /// <summary>
        /// Creates the plug-in's reader for the given source.
        /// </summary>
        /// <param name="p_objFSReaderParams">Source parameters (boot sector, drive/file path).</param>
        /// <returns>The reader.</returns>
        public abstract IFileSystemReader CreateInstance(FileSystemReaderParams p_objFSReaderParams);

        #endregion
    }
}
