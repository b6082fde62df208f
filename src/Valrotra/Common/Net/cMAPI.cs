/*
 * Builds a Simple MAPI message from the recipients and attachment paths queued by AddRecipientTo
 * and AddAttachment, and hands it to MAPISendMail so the mail client opens it in its compose
 * dialog. ToArray copies the recipient and file arrays into unmanaged blocks, and SendMailPopup's
 * finally frees every one of them whether the call succeeded or threw. The queued lists are kept
 * after sending, so a second call sends them again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Valrotra.Common.Net {

    /// <summary>Opens a new message in the user's mail client through Simple MAPI.</summary>
    public class cMAPI {

        /// <summary>
        /// MAPI_LOGON_UI lets the client ask for a logon, and MAPI_DIALOG shows the compose window
        /// instead of sending at once; the two are ORed at the call.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        private const int MAPI_TO = 1;

        private readonly List<string> vAttachments = new List<string>();
        private readonly List<string> vRecipients = new List<string>();

        public void AddAttachment(string path) {
            vAttachments.Add(path);
        }

        public void AddRecipientTo(string address) {
            vRecipients.Add(address);
        }

        /// <summary>Shows the message in the mail client's dialog; a MAPI error throws.</summary>
        public void SendMailPopup(string subject, string body) {
            MapiMessage msg = new MapiMessage();
            msg.subject = subject;
            msg.noteText = body;
            List<IntPtr> allocated = new List<IntPtr>();
            try {
                MapiRecipDesc[] recips = new MapiRecipDesc[vRecipients.Count];
                for (int i = 0; i < recips.Length; i++) {
                    recips[i] = new MapiRecipDesc();
                    recips[i].recipClass = MAPI_TO;
                    recips[i].name = vRecipients[i];
                    // The name is the bare address, and the address carries the SMTP: prefix that
                    // tells MAPI its type.
                    recips[i].address = "SMTP:" + vRecipients[i];
                }
                msg.recipCount = recips.Length;
                msg.recips = ToArray(recips, allocated);

                MapiFileDesc[] files = new MapiFileDesc[vAttachments.Count];
                for (int i = 0; i < files.Length; i++) {
                    files[i] = new MapiFileDesc();
                    // A value of -1 gives the attachment no position in the note text.
                    files[i].position = -1;
                    files[i].path = vAttachments[i];
                    // The path points at the file, while the name is what the message shows:
                    // C:\temp\report.xml appears as report.xml.
                    files[i].name = Path.GetFileName(vAttachments[i]);
                }
                msg.fileCount = files.Length;
                msg.files = ToArray(files, allocated);

                // Zero session and window handles let MAPI log on by itself with no parent window,
                // and the last argument must be zero.
                int error = MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                // 0 is success and 1 is the user closing the dialog unsent, so neither throws; for
                // example, 11 throws "MAPISendMail failed: attachment not found".
                if (error > 1)
                    throw new Exception("MAPISendMail failed: " + GetError(error));
            }
            finally {
                foreach (IntPtr p in allocated) Marshal.FreeHGlobal(p);
            }
        }

        /// <summary>
        /// Lays the structures back to back in one HGlobal block: with a size of 24, item 2 starts
        /// at array+48. An empty array gives IntPtr.Zero, matching a count of 0. The block is
        /// listed in allocated before it is filled, so it is freed even if marshalling fails.
        /// </summary>
        private static IntPtr ToArray<T>(T[] items, List<IntPtr> allocated) {
            if (items.Length == 0) return IntPtr.Zero;
            int size = Marshal.SizeOf(typeof(T));
            IntPtr array = Marshal.AllocHGlobal(size * items.Length);
            allocated.Add(array);
            for (int i = 0; i < items.Length; i++)
                Marshal.StructureToPtr(items[i], new IntPtr(array.ToInt64() + i * size), false);
            return array;
        }

        /// <summary>
        /// Turns MAPISendMail codes into text; unlisted codes come out as, for example, "error 9".
        /// </summary>
        private static string GetError(int code) {
            switch (code) {
                case 2: return "general failure";
                case 3: return "login failure";
                case 5: return "insufficient memory";
                case 11: return "attachment not found";
                case 12: return "attachment open failure";
                case 14: return "unknown recipient";
                case 15: return "bad recipient type";
                case 25: return "invalid recipients";
                default: return "error " + code;
            }
        }

        [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Field order and types mirror the native structure, and being a class, it is passed to
        /// MAPISendMail as a pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr fileType;
        }
    }
}
