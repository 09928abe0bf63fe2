// Stand-in for the outside PC/SC library that the code calls as SpringCardPCSC, which cannot be
// had here: only SCARD.Readers, which asks the PC/SC service (pcsc-lite, through libpcsclite.so.1) for the readers it knows.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SpringCardPCSC
{
    public static class SCARD
    {
        private const string Library = "libpcsclite.so.1";
        private static readonly IntPtr ScopeSystem = (IntPtr)2;

        // pcsc-lite's DWORD, LONG and SCARDCONTEXT are as wide as a pointer on 64-bit Linux.
        [DllImport(Library)]
        private static extern IntPtr SCardEstablishContext(IntPtr scope, IntPtr reserved1, IntPtr reserved2, out IntPtr context);

        [DllImport(Library)]
        private static extern IntPtr SCardListReaders(IntPtr context, byte[] groups, byte[] readers, ref IntPtr length);

        [DllImport(Library)]
        private static extern IntPtr SCardReleaseContext(IntPtr context);

        /// <summary>
        /// The readers connected now; empty when the service does not answer or knows none.
        /// </summary>
        public static string[] Readers
        {
            get
            {
                IntPtr context;
                if (SCardEstablishContext(ScopeSystem, IntPtr.Zero, IntPtr.Zero, out context) != IntPtr.Zero)
                {
                    return new string[0];
                }
                try
                {
                    IntPtr length = IntPtr.Zero;
                    if (SCardListReaders(context, null, null, ref length) != IntPtr.Zero)
                    {
                        return new string[0];
                    }
                    byte[] names = new byte[length.ToInt64()];
                    if (SCardListReaders(context, null, names, ref length) != IntPtr.Zero)
                    {
                        return new string[0];
                    }
                    // Each name ends with a NUL, and the list with one more.
                    return Encoding.UTF8.GetString(names, 0, (int)length.ToInt64()).Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
                }
                finally
                {
                    SCardReleaseContext(context);
                }
            }
        }
    }
}
