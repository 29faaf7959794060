namespace TORTEZA.FileSystemUIComponent
{
    internal partial class Common
    {

        #region MyRegion

        /// <summary>
        /// This class contains the constant strings related to XML and its tags.
        /// </summary>
        internal class XMLTags
        {
        }
        #endregion
    }
}
