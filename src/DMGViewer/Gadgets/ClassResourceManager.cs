using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SYSLocalLibrary
{
    /// <summary>
    /// Looks up the localized strings of a class's resources.
    /// </summary>
    public class ClassResourceManager
    {
        private ResourceManager m_objResourceManager;

        /// <summary>
        /// Creates the manager over the resources of the given base name in the given assembly.
        /// </summary>
        public ClassResourceManager(string p_strBaseName, Assembly p_objAssembly)
        {
            m_objResourceManager = new ResourceManager(p_strBaseName, p_objAssembly);
        }

        /// <summary>
        /// Returns the string of a key in the given culture.
        /// </summary>
        public string GetString(string p_strKey, string p_strCulture)
        {
            return m_objResourceManager.GetString(p_strKey, new CultureInfo(p_strCulture));
        }
    }
}
