/*
 * Lists printers through the Win32 EnumPrinters call at level 2 and copies each returned record
 * into a managed PRINTER_INFO_2. The first call passes no buffer, only to learn the required size.
 * The second call fills a pinned byte array of that size. The records are then read field by field
 * by walking a raw pointer through the array.
 */
using System;
using System.Runtime.InteropServices;

namespace Bradanor.SA.Print
{
    public class NativePrint
    {
        public NativePrint()
        {
        }

        /// <summary>
        /// Returns an empty array when the needed size is zero or the second call fails. Otherwise
        /// it returns one entry per returned record, in the order the call reports them.
        /// </summary>
        public static PRINTER_INFO_2[] EnumPrinters(PrinterEnumFlags Flags)
        {
            uint cbNeeded = 0;
            uint cReturned = 0;
            // This is a size query only: with a null buffer of length 0 the call sets cbNeeded,
            // and its result is ignored.
            bool ret = Winspool.EnumPrinters(Flags, null, 2, IntPtr.Zero, 0, ref cbNeeded, ref cReturned);

            if (cbNeeded == 0)
            {
                return new PRINTER_INFO_2[0];
            }

            byte[] buf = new byte[cbNeeded];
            unsafe
            {
                // Pinning keeps buf at a fixed address, so the native call can write into it and
                // every field can be read through the raw pointer before the block ends.
                fixed (byte* b = &buf[0])
                {
                    ret = Winspool.EnumPrinters(Flags, null, 2, (IntPtr)b, (uint)buf.Length, ref cbNeeded, ref cReturned);
                    if (ret)
                    {
                        PRINTER_INFO_2[] rslt = new PRINTER_INFO_2[cReturned];
                        byte* offset = b;
                        // The records lie back to back: thirteen pointer-sized fields, then eight
                        // 4-byte values. So offset advances 13*8+32 = 136 bytes per record in a
                        // 64-bit process and 13*4+32 = 84 in a 32-bit one.
                        for (int i = 0; i < cReturned; i++)
                        {
                            // Each string field is stored as a pointer. The pointer is read first,
                            // and then PtrToStringAuto copies the text into a managed string.
                            rslt[i].pServerName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pPrinterName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pShareName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pPortName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pDriverName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pComment = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pLocation = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            // pDevMode is kept as a raw pointer rather than being copied into a
                            // structure.
                            rslt[i].pDevMode = Marshal.ReadIntPtr((IntPtr)offset);
                            offset += IntPtr.Size;
                            rslt[i].pSepFile = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pPrintProcessor = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pDatatype = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pParameters = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr)offset));
                            offset += IntPtr.Size;
                            rslt[i].pSecurityDescriptor = Marshal.ReadIntPtr((IntPtr)offset);
                            offset += IntPtr.Size;
                            // The DWORD fields are read as Int32 and cast to uint, so values above
                            // Int32.MaxValue keep their bits.
                            rslt[i].Attributes = (uint)Marshal.ReadInt32((IntPtr)offset);
                            offset += 4;
                            rslt[i].Priority = (uint)Marshal.ReadInt32((IntPtr)offset);
                            offset += 4;
                            rslt[i].DefaultPriority = (uint)Marshal.ReadInt32((IntPtr)offset);
                            offset += 4;
                            rslt[i].StartTime = (uint)Marshal.ReadInt32((IntPtr)offset);
                            offset += 4;
                            rslt[i].UntilTime = (uint)Marshal.ReadInt32((IntPtr)offset);
                            offset += 4;
                            rslt[i].Status = (uint)Marshal.ReadInt32((IntPtr)offset);
                            offset += 4;
                            rslt[i].cJobs = (uint)Marshal.ReadInt32((IntPtr)offset);
                            offset += 4;
                            rslt[i].AveragePPM = (uint)Marshal.ReadInt32((IntPtr)offset);
                            offset += 4;
                        }
                        return rslt;
                    }
                    else
                    {
                        return new PRINTER_INFO_2[0];
                    }
                }
            }
        }

    }
}
