/*
 * Declares FileImages, a three-value enumeration, and SHFILEINFO, a managed layout of the Windows
 * shell file-info structure for passing to native code.
 */
using System;
using System.Windows.Forms;
using TORTEZA.FileSystemItems;
using System.Runtime.InteropServices;
using SysMVPCommon;
using SysFrameworkUtils;
using PrinoVex;
using UIComponent.CustomControls;
using UIGadgets;
using SYSLocalLibrary;
using PrinoVex.MessagingHelper;

namespace TORTEZA.FileSystemUIComponent
{
    public enum FileImages
    {
        EDB,
        OST,
        PST
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// Inline 260- and 80-character buffers match the native structure's field sizes, so
        /// marshalling copies the strings in place rather than passing pointers.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
