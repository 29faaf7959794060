/*
 * Holds one mailbox folder's identity, names, parent ID, path, type, system flag and item count as
 * a serializable record. Equality looks only at the folder ID: two folders match when this
 * folder's ID is non-null and equals the other's, whatever their names or counts. Clone copies
 * every field from another Folder into this existing instance and reports success as a bool.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Represents the folder item for SysMessaging
    /// </summary>
    [Serializable]
    public class Folder
    {
        #region Constructors and Overrides

        /// <summary>
        /// Initializes an instance of Folder
        /// </summary>
        public Folder() 
        {
            m_isSystemFolder = false;

            // -1 means the item count has not been set yet; callers fill it in through
            // FolderItemCount.
            m_FolderItemCount = -1;

            m_strMailboxName = string.Empty;
            m_strFolderName = string.Empty;
            m_parentFolderID = string.Empty;
        }

        /// <summary>
        /// Initializes an instance of Folder
        /// </summary>
        public Folder(FolderID p_objFolderID, string p_strMailboxName, string p_parentFolderID,
                       string p_strFolderName)
        {
            // Folder type and path are not set here, so they keep their default values.
            m_isSystemFolder = false;

            m_FolderItemCount = -1;
            m_objFolderID = p_objFolderID;
            m_strMailboxName = p_strMailboxName;
            m_parentFolderID = p_parentFolderID;
            m_strFolderName = p_strFolderName;
        }

        /// <summary>
        /// Initializes an instance of Folder
        /// </summary>
        public Folder(FolderID p_objFolderID, string p_strMailboxName, string p_parentFolderID,
                       string p_strFolderName, bool p_isSystemFolder)
        {
            m_isSystemFolder = false;
            m_FolderItemCount = -1;

            m_objFolderID = p_objFolderID;
            m_strMailboxName = p_strMailboxName;
            m_parentFolderID = p_parentFolderID;
            m_strFolderName = p_strFolderName;
            m_isSystemFolder = p_isSystemFolder;
        }

        #endregion

        #region Member Variables

        public string m_strMailboxName;

        public string m_strFolderName;
        public string m_parentFolderID;
        public string m_folderPath;
        public FolderID m_objFolderID;

        public FolderType m_FolderType;

        public bool m_isSystemFolder;

        /// <summary>
        /// Private, unlike the other fields, so outside code reads and writes it only through
        /// FolderItemCount.
        /// </summary>
        private int m_FolderItemCount;

        #endregion

        #region Properties

        public int FolderItemCount
        {
            get
            {
                return m_FolderItemCount;
            }
            set
            {
                m_FolderItemCount = value;
            }
        }

        #endregion

        #region override funcs


        /// <summary>
        /// A folder whose ID is null equals nothing, not even the same instance, because the check
        /// below needs this.m_objFolderID to be non-null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj !=null && obj is Folder)
            {
                Folder objFolder = obj as Folder;

                // The comparison uses FolderID's own Equals, so names, path and count play no
                // part.
                if (null != this.m_objFolderID && this.m_objFolderID.Equals(objFolder.m_objFolderID))
                    return true;
            }

            return false;
        }

        #endregion

        #region Clone

        /// <summary>
        /// Overwrites this instance in place and returns true, or returns false for a null source;
        /// a source that is not a Folder makes the cast throw, and the catch rethrows it.
        /// </summary>
        public bool Clone(object source)
        {
            try
            {
                Folder objFolder = (Folder)source;

                if (objFolder == null)
                    return false;

                m_strMailboxName = objFolder.m_strMailboxName;
                m_strFolderName = objFolder.m_strFolderName;
                m_parentFolderID = objFolder.m_parentFolderID;
                m_folderPath = objFolder.m_folderPath;
                // After this copy, Equals treats the two folders as equal whenever the ID is
                // non-null.
                m_objFolderID = objFolder.m_objFolderID;
                m_FolderType = objFolder.m_FolderType;
                m_isSystemFolder = objFolder.m_isSystemFolder;
                m_FolderItemCount = objFolder.m_FolderItemCount;

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
