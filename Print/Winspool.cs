/*
 * Declares the winspool.drv EnumPrinters entry point. CharSet.Auto matches the PtrToStringAuto
 * reads, and SetLastError keeps the native error code available.
 */
using System;
using System.Runtime.InteropServices;

namespace Bradanor.SA.Print
{
    internal class Winspool
    {
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool EnumPrinters(PrinterEnumFlags Flags, string Name,
        uint Level, IntPtr pPrinterEnum, uint cbBuf,
        ref uint pcbNeeded, ref uint pcReturned);
    }
}
