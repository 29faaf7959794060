namespace TORTEZA.FileSystemUIComponent
{
    internal partial class Common
    {

        #region XML Tags

        /// <summary>
        /// This class contains the constant strings related to XML and its tags.
        /// </summary>
        internal class XMLTags
        {
        }
        #endregion
    }
}
