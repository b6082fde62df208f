using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SupportTool
{
    /// <summary>
    /// The ListView of FMain; FMain sets the status icons of its last column natively through
    /// SendMessage.
    /// </summary>
    public class OAKListView : ListView
    {
        /// <summary>The Win32 LVITEM structure.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct LV_ITEM
        {
            public uint mask;
            public int iItem;
            public int iSubItem;
            public uint state;
            public uint stateMask;
            public string pszText;
            public int cchTextMax;
            public int iImage;
            public IntPtr lParam;
            public int iIndent;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref LV_ITEM lParam);
    }
}
