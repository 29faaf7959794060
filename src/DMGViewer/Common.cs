/*
 * Holds shared, mostly static state for the file-system UI component as nested classes of Common:
 * icons loaded from the project resources, argument bundles for extract, export and search
 * operations, application settings, icon keys and localized message text. Message getters look up
 * their text each time they are read, using AppSettings.AppLanguage as the culture name, so the
 * language set at the moment of reading decides the result. ResourceIcons holds nothing until
 * InitializeResourceIcons has run, so that call has to come before any icon field is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System.Drawing;
using TORTEZA.FileSystemItems;
using TORTEZA.FileSystemUIComponent.Properties;
using SYSLocalLibrary;
using PrinoVex.UIFramework;
using PrinoVex.MessagingHelper;

namespace TORTEZA.FileSystemUIComponent
{
    internal partial class Common
    {
        #region Resource File Icons

        /// <summary>
        /// Static icon cache; every field stays null until InitializeResourceIcons assigns it, so
        /// code that reads an icon before that call gets null.
        /// </summary>
        internal class ResourceIcons
        {
            internal static Icon Access;
            internal static Icon Word;
            internal static Icon PowerPoint;
            internal static Icon Excel;
            internal static Icon PDF;
            internal static Icon Xml;
            internal static Icon Bat;
            internal static Icon Edb;
            internal static Icon Olm;
            internal static Icon Ost;
            internal static Icon Pst;
            internal static Icon Exe;
            internal static Icon Text;
            internal static Icon Eml;
            internal static Icon Msg;
            internal static Icon Images;
            internal static Icon Others;

            /// <summary>
            /// Copies each icon from the generated Resources class into its matching field; calling
            /// it again simply reassigns all seventeen fields from the resources.
            /// </summary>
            internal static void InitializeResourceIcons()
            {
                Access = Resources.access;
                Word = Resources.word;
                PowerPoint = Resources.powerpoint;
                Excel = Resources.excel;
                PDF = Resources.pdf;
                Xml = Resources.xml;
                Bat = Resources.bat;
                // The Edb, Ost and Pst fields take the resources whose names carry a 16_16 suffix,
                // while the other fields take plainly named resources.
                Edb = Resources.edb16_16;
                Olm = Resources.olm;
                Ost = Resources.ost16_16;
                Pst = Resources.pst16_16;
                Exe = Resources.executable;
                Text = Resources.text_document;
                Eml = Resources.eml;
                Msg = Resources.msg;
                Images = Resources.images;
                Others = Resources.other_file;
            }
        }
        #endregion

        #region EmailFileExt

        internal class EMailFileExtension
        {


        }
        #endregion

        #region FileProperty

        internal class FileProperty
        {
        }
        #endregion

        #region DateSearchFiltersType

        internal class DateSearchFiltersType
        {
        }
        #endregion

        #region ExtractFileParams

        /// <summary>
        /// Plain argument bundle with no logic; a new instance has null references and both flags
        /// false until the caller fills them in.
        /// </summary>
        internal class ExtractFileParams
        {
            internal FileID objFileID;
            internal string strFileName;
            internal string strReaderID;
            internal bool blExtractAndPreview;
            internal bool blIsPartial;
        }
        #endregion

        #region ExportParams

        /// <summary>
        /// Export argument bundle; the two ArrayLists are untyped, so whoever reads them must cast
        /// each element back to the ID type that was stored.
        /// </summary>
        internal class ExportParams
        {
            internal string strDestPath;
            /// <summary>
            /// File IDs and folder IDs are kept in separate lists, so a reader can handle each kind
            /// without checking element types.
            /// </summary>
            internal ArrayList arrListFileIds;
            internal ArrayList arrListFoldrIds;
        }
        #endregion

        #region SearchParams
        /// <summary>
        /// This is a property of the User Control, this class holds the parameter to be passed to the user control.
        /// </summary>
        internal class SearchParams
        {
            /// <summary>
            /// This property holds the mapping information of the ReaderID with the selected folders.
            /// </summary>
            internal Dictionary<string, List<object>> ReaderIDToSelectedFoldersMap;

            /// <summary>
            /// This property holds the active filter type.
            /// </summary>
            internal SearchFilterType FilterType;
            /// <summary>
            /// This property holds the date searching from.
            /// </summary>
            internal DateTime From;
            /// <summary>
            /// This property holds the date searching to.
            /// </summary>
            internal DateTime To;
            /// <summary>
            /// This property holds the conversation that needs to be searched.
            /// </summary>
            internal string TextToSearch;

        }
        #endregion
  
        /// <summary>
        /// Process-wide mutable settings: every member is a static field, not a constant, so any
        /// assignment is seen by every later reader in the process.
        /// </summary>
        internal class AppSettings
        {
            
            /// <summary>
            /// Passed as the culture name to every Message getter; assigning another culture name
            /// here changes which translation the next read returns.
            /// </summary>
            internal static string AppLanguage = "en-US";

            /// <summary>
            /// Company through SupportWebsite start as empty strings here and hold whatever a
            /// caller later assigns.
            /// </summary>
            internal static string Company = "";

            internal static string Product = "";

            internal static string Version = "";

            internal static string VersionSequence = "";

            internal static string ProductWebsite = "";

            internal static string BuyWebsite = "";

            internal static string ReleaseBuild = "";

            internal static string AppDirPath = "";

            internal static string ScanFileExt = "";

            internal static string ReaderName = "";

            internal static string SupportWebsite = "";

            /// <summary>
            /// The column of the file grid that marks a file as deleted.
            /// </summary>
            internal class DeletedField
            {
                /// <summary>
                /// A static field rather than a constant, so it can be reassigned at run time and
                /// later readers see the new name.
                /// </summary>
                internal static string Name = "Deleted";
            }

        }

        #region Icon Keys

        /// <summary>
        /// Each key's text equals its field name, for example FolderIcon holds "FolderIcon", so
        /// looking up by the literal string or by the field gives the same key.
        /// </summary>
        internal class IconKeys
        {
            internal static string FolderIcon = "FolderIcon";
            internal static string PartitionIcon = "PartitionIcon";
            internal static string FileNodeIcon = "FileNodeIcon";
        }

        #endregion

        #region Message Box Strings

        /// <summary>
        /// This class holds all the strings that are used in when a message box is displayed to the user.
        /// </summary>
        internal class Message
        {
            /// <summary>
            /// Resource manager used to look up the localized message strings.
            /// </summary>
            private static ClassResourceManager objResourceManager = new ClassResourceManager(typeof(Message).Namespace + ".FileSystemUIComponent", typeof(FileSystemUIComponent).Assembly);

            #region Properties
            /// <summary>
            /// Read once when the Message class is first initialized, after objResourceManager
            /// because static field initializers run in textual order; unlike the getters below,
            /// these two values do not follow later changes to the settings.
            /// </summary>
            internal static string PRODUCT_NAME = PrinoVex.UIFramework.Settings.GetSettingValue("Product");
            internal static string COMPANY_NAME = PrinoVex.UIFramework.Settings.GetSettingValue("Company");

            /// <summary>
            /// Each getter queries the resource manager on every read with a key spelled exactly
            /// like the property name and the current AppLanguage; nothing is cached, so a language
            /// change takes effect on the next read. The base name is the namespace plus
            /// ".FileSystemUIComponent", giving
            /// "TORTEZA.FileSystemUIComponent.FileSystemUIComponent", looked up in the assembly
            /// that defines FileSystemUIComponent.
            /// </summary>
            internal static string FILESYSTEMUICOMPONENT_EXPORT_SELECT_FOLDRS { get { return objResourceManager.GetString("FILESYSTEMUICOMPONENT_EXPORT_SELECT_FOLDRS", Common.AppSettings.AppLanguage); } }
            internal static string FILESYSTEMUICOMPONENT_EXPORT_SELECT_FILES { get { return objResourceManager.GetString("FILESYSTEMUICOMPONENT_EXPORT_SELECT_FILES", Common.AppSettings.AppLanguage); } }
            internal static string FILESYSTEMUICOMPONENT_EXPORT_COMPLETE { get { return objResourceManager.GetString("FILESYSTEMUICOMPONENT_EXPORT_COMPLETE", Common.AppSettings.AppLanguage); } }
            internal static string STOPPING_EXPORT { get { return objResourceManager.GetString("STOPPING_EXPORT", Common.AppSettings.AppLanguage); } }
            internal static string ASK_EXPORT_STOP { get { return objResourceManager.GetString("ASK_EXPORT_STOP", Common.AppSettings.AppLanguage); } }

            /// <summary>
            /// The key string must stay identical to the entry in the resource file, for example
            /// SEARCHUSRCNTRL_PROPER_DATE; renaming a property does not rename its key, so both
            /// have to be changed together.
            /// </summary>
            internal static string SELECT_INPUT_TYPE { get { return objResourceManager.GetString("SELECT_INPUT_TYPE", Common.AppSettings.AppLanguage); } }
            internal static string SELECT_FILTER { get { return objResourceManager.GetString("SELECT_FILTER", Common.AppSettings.AppLanguage); } }
            internal static string FILE_ALREADY_SELECTED { get { return objResourceManager.GetString("FILE_ALREADY_SELECTED", Common.AppSettings.AppLanguage); } }
            internal static string CLOSE_CONFIRMATION { get { return objResourceManager.GetString("CLOSE_CONFIRMATION", Common.AppSettings.AppLanguage); } }
            internal static string ANOTHER_APP_RUNNING { get { return objResourceManager.GetString("ANOTHER_APP_RUNNING", Common.AppSettings.AppLanguage); } }
            internal static string SCANNED_ALL_FILES_ALREADY { get { return objResourceManager.GetString("SCANNED_ALL_FILES_ALREADY", Common.AppSettings.AppLanguage); } }
            internal static string SEARCH_CRIETERIA_EMPTY { get { return objResourceManager.GetString("SEARCH_CRIETERIA_EMPTY", Common.AppSettings.AppLanguage); } }
            internal static string SEARCHUSRCNTRL_PROPER_DATE { get { return objResourceManager.GetString("SEARCHUSRCNTRL_PROPER_DATE", Common.AppSettings.AppLanguage); } }
            internal static string SEARCH_RESULT_EMPTY { get { return objResourceManager.GetString("SEARCH_RESULT_EMPTY", Common.AppSettings.AppLanguage); } }
            internal static string SEARCH_TEXT_EMPTY { get { return objResourceManager.GetString("SEARCH_TEXT_EMPTY", Common.AppSettings.AppLanguage); } }
            internal static string FOLDERS_NOT_SELECTED { get { return objResourceManager.GetString("FOLDERS_NOT_SELECTED", Common.AppSettings.AppLanguage); } }
            
            /// <summary>
            /// Scan, path and date-validation messages follow the same per-read lookup pattern as
            /// the export and search messages above.
            /// </summary>
            internal static string SCAN_SUCCESS{ get { return objResourceManager.GetString("SCAN_SUCCESS", Common.AppSettings.AppLanguage); } }
            internal static string SCAN_FAILED { get { return objResourceManager.GetString("SCAN_FAILED", Common.AppSettings.AppLanguage); } }
            internal static string SELECTED_WRONG_FILE_PATH { get { return objResourceManager.GetString("SELECTED_WRONG_FILE_PATH", Common.AppSettings.AppLanguage); } }
            internal static string SELECTED_WRONG_FOLDER_PATH { get { return objResourceManager.GetString("SELECTED_WRONG_FOLDER_PATH", Common.AppSettings.AppLanguage); } }
            internal static string NO_FILE_IN_FOLDER { get { return objResourceManager.GetString("NO_FILE_IN_FOLDER", Common.AppSettings.AppLanguage); } }
            internal static string INVALID_SEARCH_DATE { get { return objResourceManager.GetString("INVALID_SEARCH_DATE", Common.AppSettings.AppLanguage); } }
            internal static string SEARCH_DATE_GREATER_THAN_TODAY { get { return objResourceManager.GetString("SEARCH_DATE_GREATER_THAN_TODAY", Common.AppSettings.AppLanguage); } }

            #endregion

        }
        #endregion
    }
}
