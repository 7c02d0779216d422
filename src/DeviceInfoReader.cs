/*
 * Reads a device identifier through the KernelIoControl HAL call and returns it as hex text.
 * ReadDeviceId sends the control code with a buffer whose first DWORD holds the buffer length.
 * When the kernel reports the buffer too small, it grows the buffer and retries. On success it
 * reads two offset/size pairs from the header and hex-formats the bytes each pair points to,
 * joined by a dash.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.ComponentModel;
 
public sealed class DeviceInfoReader
{
    #region P/Invoke declaration
    [DllImport("coredll.dll", EntryPoint = "KernelIoControl", SetLastError = true)]
    static extern bool KernelIoControl(int dwIoControlCode,
        IntPtr lpInBuf,
        int nInBufSize,
        byte[] lpOutBuf,
        int nOutBufSize,
        ref int lpBytesReturned);
    #endregion

    static int METHOD_BUFFERED = 0;
    static int FILE_ANY_ACCESS = 0;
    static int FILE_DEVICE_HAL = 0x00000101;
    /// <summary>
    /// Packs device type into bits 16 and up, access into bits 14-15, function 21 into bits 2 and
    /// up, and the method into bits 0-1: 0x101 &lt;&lt; 16 = 0x01010000, plus 21 &lt;&lt; 2 = 0x54,
    /// gives 0x01010054.
    /// </summary>
    static int IOCTL_HAL_GET_DEVICEID = (FILE_DEVICE_HAL << 16) |
        (FILE_ANY_ACCESS << 14) |
        (21 << 2) |
        (METHOD_BUFFERED);

    /// <summary>
    /// Gets the Win32 DeviceID
    /// </summary>
    public static string ReadDeviceId()
    {
        // Twenty bytes hold five DWORDs: the length field plus the four offset/size fields read
        // after success.
        byte[] outbuff = new byte[20];
        int lpBytesReturned;
        bool status = false;
        int cbOutBuffLen = outbuff.Length;
        // The first DWORD tells the kernel how large the output buffer is.
        BitConverter.GetBytes(cbOutBuffLen).CopyTo(outbuff, 0);
        lpBytesReturned = 0;
        int err;
        // Only the insufficient-buffer case loops back; every other failure throws.
        while (status == false)
        {
            if (KernelIoControl(IOCTL_HAL_GET_DEVICEID,
                IntPtr.Zero,
                0,
                outbuff,
                cbOutBuffLen,
                ref lpBytesReturned))
            {
                // Success!  Break out of the loop
                status = true;
            }
            else
            {
                // Valid because the import sets SetLastError = true.
                err = Marshal.GetLastWin32Error();
                switch (err)
                {
                    case 50: // ERROR_NOT_SUPPORTED 
                        throw new NotSupportedException(
                            "IOCTL_HAL_GET_DEVICEID is not supported on this platform", new Win32Exception(err));
                    case 122: // ERROR_INSUFFICIENT_BUFFER
                        // The byte[] was too small, and needs to be the size
                        // specified in the first 4 bytes (Dword)
                        cbOutBuffLen = BitConverter.ToInt32(outbuff, 0);
                        outbuff = new byte[cbOutBuffLen];
                        BitConverter.GetBytes(cbOutBuffLen).CopyTo(outbuff, 0);
                        break;
                    default:
                        throw new Win32Exception(err,
                            "Unable to determine DeviceID");
                }
            }
        }
        // Success so format the outbuffer into the deviceid structure
        int dwPresetIDOffset = BitConverter.ToInt32(outbuff, 4);
        int dwPresetIDSize = BitConverter.ToInt32(outbuff, 8);
        int dwPlatformIDOffset = BitConverter.ToInt32(outbuff, 12);
        int dwPlatformIDSize = BitConverter.ToInt32(outbuff, 16);
        StringBuilder deviceid = new StringBuilder();
        // Offsets count from the start of the buffer. Each byte becomes two uppercase hex digits,
        // so bytes 0x0A, 0xFF give "0AFF".
        for (int i = dwPresetIDOffset; i < dwPresetIDOffset + dwPresetIDSize; i++)
        {
            deviceid.Append(string.Format("{0:X2}", outbuff[i]));
        }
        deviceid.Append("-");
        // The result has the form preset-hex, a dash, then platform-hex.
        for (int i = dwPlatformIDOffset; i < dwPlatformIDOffset + dwPlatformIDSize; i++)
        {
            deviceid.Append(string.Format("{0:X2}", outbuff[i]));
        }
        return deviceid.ToString();
    }

    
}
