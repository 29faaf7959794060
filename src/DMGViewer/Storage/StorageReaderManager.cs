using System;
using System.Reflection;
using TORTEZA.FileSystemItems;
using TORTEZA.Storage;

namespace TORTEZA.StorageReaderManager
{
    /// <summary>
    /// Loads the storage reader plug-in that the reader XML names.
    /// </summary>
    public class StorageReaderManager
    {
        private static readonly log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("DMGViewer");

        /// <summary>
        /// Loads the assembly at DllPath and creates its class FactoryClassName with the file-system reader parameters of the storage parameters in Parameters[0].
        /// </summary>
        /// <param name="p_objParams">The reader's assembly, class and parameters.</param>
        /// <returns>The reader, or null when it cannot be created.</returns>
        public IStorageReader GetStorageReader(StorageReaderParams p_objParams)
        {
            try
            {
                Assembly l_objAssembly = Assembly.LoadFrom(p_objParams.DllPath);
                foreach (Type l_objType in l_objAssembly.GetTypes())
                {
                    if (l_objType.Name == p_objParams.FactoryClassName && typeof(IStorageReader).IsAssignableFrom(l_objType))
                    {
                        FileSystemReaderParams l_objFSParams = ((StorageParams)p_objParams.Parameters[0]).FileSystemReaderParams;
                        return (IStorageReader)Activator.CreateInstance(l_objType, l_objFSParams);
                    }
                }
            }
            catch (Exception l_objException)
            {
                m_objLogFile.Error(l_objException.Message);
                m_objLogFile.Error(l_objException.StackTrace);
            }
            return null;
        }
    }
}
