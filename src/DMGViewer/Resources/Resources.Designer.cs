// The images and icons of the program; every one is a blank placeholder (Resources/blank.png, Resources/blank.ico).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace TORTEZA.FileSystemUIComponent.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up the images and icons of the program.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (null == resourceMan)
                    resourceMan = new ResourceManager("TORTEZA.FileSystemUIComponent.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap About { get { return (Bitmap)ResourceManager.GetObject("About", CultureInfo.InvariantCulture); } }
        internal static Bitmap Exit { get { return (Bitmap)ResourceManager.GetObject("Exit", CultureInfo.InvariantCulture); } }
        internal static Bitmap Help { get { return (Bitmap)ResourceManager.GetObject("Help", CultureInfo.InvariantCulture); } }
        internal static Bitmap keychain { get { return (Bitmap)ResourceManager.GetObject("keychain", CultureInfo.InvariantCulture); } }
        internal static Bitmap buy1 { get { return (Bitmap)ResourceManager.GetObject("buy1", CultureInfo.InvariantCulture); } }
        internal static Bitmap scan { get { return (Bitmap)ResourceManager.GetObject("scan", CultureInfo.InvariantCulture); } }
        internal static Bitmap extract_16 { get { return (Bitmap)ResourceManager.GetObject("extract_16", CultureInfo.InvariantCulture); } }
        internal static Bitmap extact_as_original_161 { get { return (Bitmap)ResourceManager.GetObject("extact_as_original_161", CultureInfo.InvariantCulture); } }
        internal static Bitmap close { get { return (Bitmap)ResourceManager.GetObject("close", CultureInfo.InvariantCulture); } }
        internal static Bitmap TitleBack { get { return (Bitmap)ResourceManager.GetObject("TitleBack", CultureInfo.InvariantCulture); } }
        internal static Bitmap back3 { get { return (Bitmap)ResourceManager.GetObject("back3", CultureInfo.InvariantCulture); } }
        internal static Bitmap _350__1_ { get { return (Bitmap)ResourceManager.GetObject("_350__1_", CultureInfo.InvariantCulture); } }
        internal static Bitmap attach_466 { get { return (Bitmap)ResourceManager.GetObject("attach_466", CultureInfo.InvariantCulture); } }
        internal static Bitmap prinovex { get { return (Bitmap)ResourceManager.GetObject("prinovex", CultureInfo.InvariantCulture); } }
        internal static Bitmap Search { get { return (Bitmap)ResourceManager.GetObject("Search", CultureInfo.InvariantCulture); } }
        internal static Bitmap explore { get { return (Bitmap)ResourceManager.GetObject("explore", CultureInfo.InvariantCulture); } }
        internal static Bitmap search_16 { get { return (Bitmap)ResourceManager.GetObject("search_16", CultureInfo.InvariantCulture); } }
        internal static Bitmap explore_16 { get { return (Bitmap)ResourceManager.GetObject("explore_16", CultureInfo.InvariantCulture); } }
        internal static Bitmap edb { get { return (Bitmap)ResourceManager.GetObject("edb", CultureInfo.InvariantCulture); } }
        internal static Bitmap pst { get { return (Bitmap)ResourceManager.GetObject("pst", CultureInfo.InvariantCulture); } }
        internal static Bitmap ost { get { return (Bitmap)ResourceManager.GetObject("ost", CultureInfo.InvariantCulture); } }
        internal static Bitmap Mailbox { get { return (Bitmap)ResourceManager.GetObject("Mailbox", CultureInfo.InvariantCulture); } }
        internal static Bitmap folder24 { get { return (Bitmap)ResourceManager.GetObject("folder24", CultureInfo.InvariantCulture); } }
        internal static Bitmap Drive { get { return (Bitmap)ResourceManager.GetObject("Drive", CultureInfo.InvariantCulture); } }

        internal static Icon access { get { return (Icon)ResourceManager.GetObject("access", CultureInfo.InvariantCulture); } }
        internal static Icon word { get { return (Icon)ResourceManager.GetObject("word", CultureInfo.InvariantCulture); } }
        internal static Icon powerpoint { get { return (Icon)ResourceManager.GetObject("powerpoint", CultureInfo.InvariantCulture); } }
        internal static Icon excel { get { return (Icon)ResourceManager.GetObject("excel", CultureInfo.InvariantCulture); } }
        internal static Icon pdf { get { return (Icon)ResourceManager.GetObject("pdf", CultureInfo.InvariantCulture); } }
        internal static Icon xml { get { return (Icon)ResourceManager.GetObject("xml", CultureInfo.InvariantCulture); } }
        internal static Icon bat { get { return (Icon)ResourceManager.GetObject("bat", CultureInfo.InvariantCulture); } }
        internal static Icon edb16_16 { get { return (Icon)ResourceManager.GetObject("edb16_16", CultureInfo.InvariantCulture); } }
        internal static Icon olm { get { return (Icon)ResourceManager.GetObject("olm", CultureInfo.InvariantCulture); } }
        internal static Icon ost16_16 { get { return (Icon)ResourceManager.GetObject("ost16_16", CultureInfo.InvariantCulture); } }
        internal static Icon pst16_16 { get { return (Icon)ResourceManager.GetObject("pst16_16", CultureInfo.InvariantCulture); } }
        internal static Icon executable { get { return (Icon)ResourceManager.GetObject("executable", CultureInfo.InvariantCulture); } }
        internal static Icon text_document { get { return (Icon)ResourceManager.GetObject("text_document", CultureInfo.InvariantCulture); } }
        internal static Icon eml { get { return (Icon)ResourceManager.GetObject("eml", CultureInfo.InvariantCulture); } }
        internal static Icon msg { get { return (Icon)ResourceManager.GetObject("msg", CultureInfo.InvariantCulture); } }
        internal static Icon images { get { return (Icon)ResourceManager.GetObject("images", CultureInfo.InvariantCulture); } }
        internal static Icon other_file { get { return (Icon)ResourceManager.GetObject("other_file", CultureInfo.InvariantCulture); } }
    }
}
