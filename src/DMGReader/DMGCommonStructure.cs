namespace DMGReader
{
    /// <summary>
    /// On-disk structures of a raw .dmg image read by DMGReader: the Apple partition map entry and
    /// the HFS+ volume header with its fork data.
    /// </summary>
    public class DMGCommonStructure
    {
        #region Nested Types

        /// <summary>
        /// HFS+ volume header (HFSPlusVolumeHeader).
        /// </summary>
        public struct HFSStruct
        {
            /// <summary>
            /// ReadHFSHeader reads every field big-endian in the order declared here. It assigns
            /// them by name, so reordering these declarations does not change parsing.
            /// </summary>
            public ushort m_intHFSSig;
            public ushort m_intHFSVersion;
            public uint m_intAttributes;
            public uint m_intLastMountedVer;
            public uint m_intJournalInfoBlk;
            /// <summary>
            /// These come from 32-bit on-disk values through FromHFSTime, so they carry
            /// DateTimeKind.Utc.
            /// </summary>
            public System.DateTime m_dtCreated;
            public System.DateTime m_dtModified;
            public System.DateTime m_dtBackup;
            public System.DateTime m_dtChecked;
            public uint m_intFileCnt;
            public uint m_intFoldrCnt;
            public uint m_intBlkSize;
            public uint m_intTotalBlk;
            public uint m_intFreeBlks;
            public uint m_intNextAlloc;
            public uint m_intSrcClmpSize;
            public uint m_intDataClmpSize;
            public uint m_intNextCatID;
            public uint m_intWriteCnt;
            public ulong m_intEncdngBtMp;
            /// <summary>
            /// ReadHFSHeader fills eight words.
            /// </summary>
            public uint[] m_intFinderInfo;
            /// <summary>Allocation, extents, catalog, attributes and startup forks.</summary>
            public HFSPlusForkData[] m_BlkDataInfo;
        }

        /// <summary>
        /// HFS+ fork data: logical size, clump size, total blocks and the first eight extents.
        /// </summary>
        public struct HFSPlusForkData
        {
            public ulong m_lngLogicalSize;
            public uint m_intClmpSize;
            public uint m_intTotalBlk;
            /// <summary>
            /// ReadHFSHeader fills eight extent descriptors. ReadRWDmg uses only the first one, and
            /// only from the catalog fork.
            /// </summary>
            public BlkInfo[] m_DataBlks;
        }

        /// <summary>
        /// HFS+ extent descriptor.
        /// </summary>
        public struct BlkInfo
        {
            public uint m_intStartBlk;
            public uint m_intBlkCnt;
        }

        /// <summary>
        /// Apple partition map entry.
        /// </summary>
        public class PartitionMapInfo
        {
            public ushort m_intSig;
            public ushort m_intReserved1;
            /// <summary>Number of entries in the partition map.</summary>
            public uint m_intNoOfPart;
            public uint m_intStartSect;
            /// <summary>
            /// ProcessHeader multiplies this by 512 to get a byte position.
            /// </summary>
            public uint m_intSizeOfPart;
            /// <summary>
            /// Name and type both come from 32-byte UTF-8 fields with trailing NULs trimmed.
            /// ReadRWDmg compares them by exact, case-sensitive equality.
            /// </summary>
            public string m_strName;
            public string m_strType;
        }

        #endregion
    }
}
