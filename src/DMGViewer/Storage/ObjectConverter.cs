using TORTEZA.FileSystemItems;

namespace TORTEZA.Storage
{
    /// <summary>
    /// Turns a file of a storage into the argument line of the external viewer that opens it.
    /// </summary>
    public class ObjectConverter
    {
        /// <summary>
        /// Returns the argument line: the quoted source path, then the quoted name of the file.
        /// </summary>
        /// <param name="p_strSourcePath">The path the viewer reads from.</param>
        /// <param name="p_objFile">The file to open.</param>
        public string ObjectToString(string p_strSourcePath, SysFile p_objFile)
        {
            return "\"" + p_strSourcePath + "\" \"" + p_objFile.Name + "\"";
        }
    }
}
