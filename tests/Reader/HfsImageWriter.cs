/*
 * Writes a minimal HFS+ volume into a byte array and wraps it in two .dmg layouts for the
 * DMGReader tests. Volume assigns catalog IDs and packs file data into blocks after the catalog.
 * It then builds the allocation bitmap, the header and leaf nodes of the catalog B-tree, and the
 * volume header with its copy. RawImage and Udif each take that finished array and place it inside
 * their own structures. Every multi-byte field goes through BigEndian, while Record, Thread,
 * FolderRecord, FileRecord, Fork and Node assemble the catalog pieces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Tests.Reader
{
    /// <summary>
    /// Test helper: writes a small HFS+ volume (4 KiB blocks, one catalog leaf node with folder,
    /// file and thread records) and the .dmg layouts around it: the raw read-write layout of hdiutil
    /// (driver descriptor "ER", 63-sector Apple partition map, "disk image"/"Apple_HFS" at sector 64)
    /// and a UDIF image (raw chunks, blkx plist, koly trailer).
    /// </summary>
    internal static class HfsImageWriter
    {
        internal const int Block = 4096;
        /// <summary>
        /// Block 0 holds the volume header at byte 1024 and block 1 the allocation bitmap. The
        /// catalog takes blocks 2 to 9, so file data begins at block 10.
        /// </summary>
        const int CatalogBlock = 2, CatalogNodes = 8;
        /// <summary>
        /// This is added to seconds since the Unix epoch to give HFS+ timestamps.
        /// </summary>
        static readonly long HfsEpoch = 2082844800;

        /// <summary>A folder (Data null) or file of the volume; Path uses '/'.</summary>
        internal class Item
        {
            public string Path;
            public byte[] Data;
            public DateTime Created, Modified, Accessed;
            /// <summary>Store the data in two extents with a free block between them.</summary>
            public bool Fragmented;
        }

        /// <summary>Writes the HFS+ volume holding the items under the root folder p_strName.</summary>
        internal static byte[] Volume(string p_strName, IList<Item> p_lstItems)
        {
            // Each tuple holds the parent ID, the name and the full record bytes; the first two
            // serve as the sort key.
            var lstRecords = new List<Tuple<uint, string, byte[]>>();
            // Paths map to catalog IDs, and the root path "" has ID 2.
            var objIDs = new Dictionary<string, uint> { { "", 2 } };
            var lstData = new List<byte[]>();
            int intNext = CatalogBlock + CatalogNodes;
            // The root folder and the volume header take all their dates from the first item's
            // creation date.
            DateTime dtVol = p_lstItems[0].Created;
            // The root folder record is keyed under parent 1, and its valence counts the top-level
            // items. Its thread record follows, keyed by ID 2.
            lstRecords.Add(Record(1, p_strName, FolderRecord(2, p_lstItems.Count(i => !i.Path.Contains('/')), dtVol, dtVol, dtVol)));
            lstRecords.Add(Record(2, "", Thread(3, 1, p_strName)));
            foreach (Item objItem in p_lstItems)
            {
                int intSlash = objItem.Path.LastIndexOf('/');
                // A parent must appear earlier in the list than its children; otherwise this
                // lookup throws KeyNotFoundException.
                uint intParent = objIDs[intSlash < 0 ? "" : objItem.Path.Substring(0, intSlash)];
                string strName = objItem.Path.Substring(intSlash + 1);
                // IDs are handed out from 16. With only "" in the map, Count is 1 and the first
                // item gets 16; after Docs, Count is 2 and the next item gets 17.
                uint intID = (uint)(16 + objIDs.Count - 1);
                objIDs[objItem.Path] = intID;
                byte[] btRecord;
                // The valence counts direct children only: paths that start with the folder's path
                // plus "/" and contain no further slash. For Docs that is Archive, b.eml and
                // d.txt, giving 3.
                if (null == objItem.Data)
                    btRecord = FolderRecord(intID, p_lstItems.Count(i => i.Path.StartsWith(objItem.Path + "/") && !i.Path.Substring(objItem.Path.Length + 1).Contains('/')), objItem.Created, objItem.Modified, objItem.Accessed);
                else
                {
                    // This rounds up to whole blocks, so 6000 bytes take 2 blocks and 5 bytes take
                    // 1.
                    int intBlocks = (objItem.Data.Length + Block - 1) / Block;
                    var lstExtents = new List<uint[]>();
                    // A fragmented file keeps one block in its first extent. Its second extent
                    // starts one block later, which leaves a free block between the two. For c.pst
                    // starting at block N, the extents are (N, 1) and (N+2, 1).
                    int intFirst = objItem.Fragmented ? 1 : intBlocks;
                    lstExtents.Add(new uint[] { (uint)intNext, (uint)intFirst });
                    if (objItem.Fragmented)
                        lstExtents.Add(new uint[] { (uint)(intNext + intFirst + 1), (uint)(intBlocks - intFirst) });
                    // The padded array includes the gap block, so c.pst takes 3 blocks here.
                    byte[] btPadded = new byte[(intBlocks + (objItem.Fragmented ? 1 : 0)) * Block];
                    Array.Copy(objItem.Data, 0, btPadded, 0, Math.Min(Block * intFirst, objItem.Data.Length));
                    // The bytes past the first block go after the empty gap block; for c.pst, 1904
                    // bytes land at offset 8192.
                    if (objItem.Fragmented)
                        Array.Copy(objItem.Data, Block, btPadded, 2 * Block, objItem.Data.Length - Block);
                    lstData.Add(btPadded);
                    intNext += btPadded.Length / Block;
                    btRecord = FileRecord(intID, objItem, (uint)intBlocks, lstExtents);
                }
                lstRecords.Add(Record(intParent, strName, btRecord));
                // Each item also gets a thread record keyed by its own ID with an empty name. The
                // record type is 3 for folders and 4 for files.
                lstRecords.Add(Record(intID, "", Thread(null == objItem.Data ? (short)3 : (short)4, intParent, strName)));
            }
            // The leaf records must be stored in key order: by parent ID, then by name without
            // regard to case.
            lstRecords = lstRecords.OrderBy(r => r.Item1).ThenBy(r => r.Item2, StringComparer.OrdinalIgnoreCase).ToList();

            // One extra block at the end holds the copy of the volume header.
            int intTotal = intNext + 1;
            byte[] btVolume = new byte[intTotal * Block];
            // allocation bitmap: every block but the free gaps of fragmented files
            byte[] btBitmap = new byte[Block];
            // Blocks 0 to 9 (header, bitmap and catalog) are marked in use.
            for (int i = 0; i < CatalogBlock + CatalogNodes; i++) SetBit(btBitmap, i);
            int intBlk = CatalogBlock + CatalogNodes;
            for (int i = 0; i < lstData.Count; i++)
            {
                for (int j = 0; j < lstData[i].Length / Block; j++, intBlk++)
                    if (!(p_lstItems.Where(x => null != x.Data).ElementAt(i).Fragmented && 1 == j)) SetBit(btBitmap, intBlk);
                // After the inner loop, intBlk is one past the array's last block, so subtracting
                // the array's length gives its start offset.
                Put(btVolume, (intBlk * Block) - lstData[i].Length, lstData[i]);
            }
            SetBit(btBitmap, intTotal - 1);
            Put(btVolume, Block, btBitmap);
            // catalog: header node 0, leaf node 1, free nodes after
            byte[] btLeaf = Node(-1, 1, lstRecords.Select(r => r.Item3).ToArray());
            var objHead = new BigEndian();
            // The header record states a tree depth of 1 and names node 1 as root, first leaf and
            // last leaf. It also gives the leaf record count and a node size of 4096. Of the 8
            // nodes, 6 are marked free, since only the header and the leaf are used. The fields
            // add up to 106 bytes.
            objHead.U16(1).U32(1).U32((uint)lstRecords.Count).U32(1).U32(1).U16(Block).U16(516)
                .U32(CatalogNodes).U32(CatalogNodes - 2).U16(0).U32(CatalogNodes * Block).U8(0).U8(0).U32(6).Zero(64);
            // The map record fills the rest of the header node. That is 4096 bytes minus the
            // 14-byte descriptor, the 106-byte header record, the 128-byte user record and four
            // 2-byte offsets, which leaves 3840 bytes.
            byte[] btMap = new byte[Block - 14 - 106 - 128 - 8];
            // 0xC0 sets the two top bits, marking catalog nodes 0 and 1 as used.
            btMap[0] = 0xC0;
            Put(btVolume, CatalogBlock * Block, Node(1, 0, objHead.ToArray(), new byte[128], btMap));
            Put(btVolume, (CatalogBlock + 1) * Block, btLeaf);
            // volume header and its alternate copy 1024 bytes before the end
            var objVH = new BigEndian();
            uint intFiles = (uint)p_lstItems.Count(i => null != i.Data);
            uint intDate = (uint)(HfsEpoch + (long)(dtVol - new DateTime(1970, 1, 1)).TotalSeconds);
            // Among the header fields are the file count (items with data), the folder count (all
            // other items), the block size and the total block count. The free block count is the
            // total minus the bitmap's set bits, the next allocation is intNext, and the next
            // catalog ID is 16 plus the item count.
            objVH.U16(0x482B).U16(4).U32(0x100).U32(0x31302E30).U32(0).U32(intDate).U32(intDate).U32(0).U32(intDate)
                .U32(intFiles).U32((uint)p_lstItems.Count - intFiles).U32(Block).U32((uint)intTotal)
                .U32((uint)(intTotal - BitCount(btBitmap))).U32((uint)intNext).U32(Block).U32(Block)
                .U32((uint)(16 + p_lstItems.Count)).U32(1).U32(1).U32(0).Zero(32);
            // The forks follow in header order: the allocation file (block 1, one block), the
            // extents file (empty), the catalog (blocks 2 to 9), then two empty forks.
            Fork(objVH, Block, 1, new uint[] { 1, 1 });
            Fork(objVH, 0, 0);
            Fork(objVH, CatalogNodes * Block, CatalogNodes, new uint[] { CatalogBlock, CatalogNodes });
            Fork(objVH, 0, 0);
            Fork(objVH, 0, 0);
            Put(btVolume, 1024, objVH.ToArray());
            // The copy written 1024 bytes before the end lands in the extra last block, which the
            // bitmap marks as used.
            Put(btVolume, btVolume.Length - 1024, objVH.ToArray());
            return btVolume;
        }

        /// <summary>The raw read-write layout: DDM, partition map, HFS+ partition at sector 64, free space.</summary>
        internal static byte[] RawImage(byte[] p_btVolume)
        {
            // The volume is a whole number of 4096-byte blocks, so it always divides into 512-byte
            // sectors.
            uint intSectors = (uint)p_btVolume.Length / 512;
            // Sector 0 holds the driver descriptor and sectors 1 to 63 the map. The volume starts
            // at sector 64 and is followed by 10 free sectors.
            byte[] btImage = new byte[(64 + intSectors + 10) * 512];
            // The descriptor gives a sector size of 512 and the image's total sector count.
            Put(btImage, 0, new BigEndian().U16(0x4552).U16(512).U32(64 + intSectors + 10).ToArray());
            string[,] arrParts = { { "Apple", "Apple_partition_map" }, { "disk image", "Apple_HFS" }, { "", "Apple_Free" } };
            uint[,] arrRange = { { 1, 63 }, { 64, intSectors }, { 64 + intSectors, 10 } };
            // The three map entries go in sectors 1 to 3, and each one states that the map has 3
            // entries. Each entry gives its start sector and length, its name and type padded to
            // 32 bytes, and a data area equal to the whole partition.
            for (int i = 0; i < 3; i++)
                Put(btImage, 512 * (i + 1), new BigEndian().U16(0x504D).U16(0).U32(3).U32(arrRange[i, 0]).U32(arrRange[i, 1])
                    .Text(arrParts[i, 0], 32).Text(arrParts[i, 1], 32).U32(0).U32(arrRange[i, 1]).U32(0x37).ToArray());
            Put(btImage, 64 * 512, p_btVolume);
            return btImage;
        }

        /// <summary>A UDIF image: the volume as one raw chunk of a blkx "disk image (Apple_HFS : 0)", plist, koly.</summary>
        internal static byte[] Udif(byte[] p_btVolume)
        {
            ulong intSectors = (ulong)p_btVolume.Length / 512;
            var objMish = new BigEndian();
            // The table covers sectors 0 up to intSectors. The trailing U32(2) states that two
            // entries follow.
            objMish.Text("mish", 4).U32(1).U64(0).U64(intSectors).U64(0).U32(0).U32(0).Zero(24).Zero(136).U32(2);
            // The first entry is of type 1 and spans every sector, with the volume's bytes taken
            // from offset 0.
            objMish.U32(1).U32(0).U64(0).U64(intSectors).U64(0).U64((ulong)p_btVolume.Length);
            // The closing entry sits at the end sector and has no length.
            objMish.U32(0xFFFFFFFF).U32(0).U64(intSectors).U64(0).U64((ulong)p_btVolume.Length).U64(0);
            // The base64 table is stored under resource-fork/blkx in an entry whose name matches
            // the one the summary gives.
            string strPlist = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n<key>resource-fork</key>\n<dict>\n<key>blkx</key>\n<array>\n<dict>\n"
                + "<key>Attributes</key>\n<string>0x0050</string>\n<key>CFName</key>\n<string>disk image (Apple_HFS : 0)</string>\n"
                + "<key>Data</key>\n<data>" + Convert.ToBase64String(objMish.ToArray()) + "</data>\n<key>ID</key>\n<string>0</string>\n"
                + "<key>Name</key>\n<string>disk image (Apple_HFS : 0)</string>\n</dict>\n</array>\n</dict>\n</dict>\n</plist>\n";
            byte[] btPlist = Encoding.UTF8.GetBytes(strPlist);
            var objKoly = new BigEndian();
            // The trailer describes a data fork at offset 0 whose length is the volume's, an XML
            // part that starts right after the volume with the plist's length, and the sector
            // count.
            objKoly.Text("koly", 4).U32(4).U32(512).U32(1).U64(0).U64(0).U64((ulong)p_btVolume.Length).U64(0).U64(0).U32(1).U32(1).Zero(16)
                .Zero(136).U64((ulong)p_btVolume.Length).U64((ulong)btPlist.Length).Zero(120).Zero(136).U32(1).U64(intSectors).Zero(12);
            // The layout is the volume, then the plist, then the trailer, which matches the
            // offsets written into the trailer.
            return p_btVolume.Concat(btPlist).Concat(objKoly.ToArray()).ToArray();
        }

        #region Records

        static Tuple<uint, string, byte[]> Record(uint p_intParent, string p_strName, byte[] p_btData)
        {
            // The key length leaves out its own two bytes: 4 for the parent ID, 2 for the name
            // length and 2 per UTF-16 unit. For "Docs" that is 6 + 8 = 14.
            var objKey = new BigEndian().U16((ushort)(6 + 2 * p_strName.Length)).U32(p_intParent).Name(p_strName);
            return Tuple.Create(p_intParent, p_strName, objKey.ToArray().Concat(p_btData).ToArray());
        }

        static byte[] Thread(short p_intType, uint p_intParent, string p_strName)
        {
            // A thread record holds its type, two reserved bytes, the parent ID and the name.
            return new BigEndian().U16((ushort)p_intType).U16(0).U32(p_intParent).Name(p_strName).ToArray();
        }

        static BigEndian Dates(BigEndian p_objOut, DateTime p_dtCreated, DateTime p_dtModified, DateTime p_dtAccessed)
        {
            Func<DateTime, uint> fnHfs = dt => (uint)(HfsEpoch + (long)(dt - new DateTime(1970, 1, 1)).TotalSeconds);
            // create, content mod, attribute mod, access, backup
            return p_objOut.U32(fnHfs(p_dtCreated)).U32(fnHfs(p_dtModified)).U32(fnHfs(p_dtModified)).U32(fnHfs(p_dtAccessed)).U32(0);
        }

        static byte[] FolderRecord(uint p_intID, int p_intValence, DateTime p_dtCreated, DateTime p_dtModified, DateTime p_dtAccessed)
        {
            var objOut = new BigEndian().U16(1).U16(0).U32((uint)p_intValence).U32(p_intID);
            // The zero run after the dates fills the rest of the record with 56 bytes.
            return Dates(objOut, p_dtCreated, p_dtModified, p_dtAccessed).Zero(16 + 16 + 16 + 4 + 4).ToArray();
        }

        static byte[] FileRecord(uint p_intID, Item p_objItem, uint p_intBlocks, List<uint[]> p_lstExtents)
        {
            var objOut = new BigEndian().U16(2).U16(2).U32(0).U32(p_intID);
            Dates(objOut, p_objItem.Created, p_objItem.Modified, p_objItem.Accessed).Zero(16 + 16 + 16 + 4 + 4);
            Fork(objOut, (ulong)p_objItem.Data.Length, p_intBlocks, p_lstExtents.ToArray());
            // The data fork comes first, followed by an empty resource fork.
            return Fork(objOut, 0, 0).ToArray();
        }

        static BigEndian Fork(BigEndian p_objOut, ulong p_intSize, uint p_intBlocks, params uint[][] p_arrExtents)
        {
            // Each fork holds its logical size, a zero clump size, its block count and exactly
            // eight extent slots. Unused slots are zeros, and extents beyond the eighth are not
            // written.
            p_objOut.U64(p_intSize).U32(0).U32(p_intBlocks);
            for (int i = 0; i < 8; i++)
                p_objOut.U32(i < p_arrExtents.Length ? p_arrExtents[i][0] : 0).U32(i < p_arrExtents.Length ? p_arrExtents[i][1] : 0);
            return p_objOut;
        }

        /// <summary>A B-tree node: descriptor, records, offset table at the end.</summary>
        static byte[] Node(sbyte p_intKind, byte p_intHeight, params byte[][] p_arrRecords)
        {
            byte[] btNode = new byte[Block];
            // The descriptor is 14 bytes: zero forward and back links, the node kind, the height,
            // the record count and two reserved bytes.
            Put(btNode, 0, new BigEndian().U32(0).U32(0).U8((byte)p_intKind).U8(p_intHeight).U16((ushort)p_arrRecords.Length).U16(0).ToArray());
            int intOffset = 14;
            // The loop writes one offset more than there are records, marking where free space
            // starts. Offsets run backwards from the end of the node, so record 0's offset sits in
            // the last two bytes; with 3 records, 4 offsets fill the last 8 bytes.
            for (int i = 0; i <= p_arrRecords.Length; i++)
            {
                Put(btNode, Block - 2 * (i + 1), new BigEndian().U16((ushort)intOffset).ToArray());
                if (i < p_arrRecords.Length)
                {
                    Put(btNode, intOffset, p_arrRecords[i]);
                    intOffset += p_arrRecords[i].Length;
                }
            }
            return btNode;
        }

        #endregion

        /// <summary>
        /// Bit 0 is the top bit of byte 0, so bit 9 sets 0x40 in byte 1.
        /// </summary>
        static void SetBit(byte[] p_btMap, int p_intBit) { p_btMap[p_intBit / 8] |= (byte)(0x80 >> (p_intBit % 8)); }

        static int BitCount(byte[] p_btMap) { return p_btMap.Sum(b => Enumerable.Range(0, 8).Count(i => (b >> i & 1) == 1)); }

        static void Put(byte[] p_btTarget, int p_intOffset, byte[] p_btData) { Array.Copy(p_btData, 0, p_btTarget, p_intOffset, p_btData.Length); }

        /// <summary>Big-endian byte builder.</summary>
        class BigEndian
        {
            readonly List<byte> m_lstBytes = new List<byte>();
            BigEndian Add(ulong p_intValue, int p_intSize)
            {
                // The most significant byte comes first, so U16(0x1234) adds 0x12 and then 0x34.
                for (int i = p_intSize - 1; i >= 0; i--) m_lstBytes.Add((byte)(p_intValue >> (8 * i)));
                return this;
            }
            public BigEndian U8(byte v) { return Add(v, 1); }
            public BigEndian U16(ushort v) { return Add(v, 2); }
            public BigEndian U32(uint v) { return Add(v, 4); }
            public BigEndian U64(ulong v) { return Add(v, 8); }
            public BigEndian Zero(int n) { m_lstBytes.AddRange(new byte[n]); return this; }
            /// <summary>
            /// The text is padded with NUL characters; a string longer than n is written whole, not
            /// cut.
            /// </summary>
            public BigEndian Text(string s, int n) { m_lstBytes.AddRange(Encoding.ASCII.GetBytes(s.PadRight(n, '\0'))); return this; }
            /// <summary>
            /// A name is written as its length followed by big-endian UTF-16 code units.
            /// </summary>
            public BigEndian Name(string s) { U16((ushort)s.Length); foreach (char c in s) U16(c); return this; }
            public byte[] ToArray() { return m_lstBytes.ToArray(); }
        }
    }
}
