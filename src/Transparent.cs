using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SYTANO.Transparent
{
    /// <summary>
    /// Tells the imaging service how to free a buffer that it was handed.
    /// </summary>
    public enum DecodeOption
    {
        BufferDisposalFlagNone = 0,
        BufferDisposalFlagGlobalFree = 1,
        BufferDisposalFlagFree = 2
    }

    /// <summary>
    /// An image of the device's imaging service. The slots keep the service's order.
    /// </summary>
    [ComImport, Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImage
    {
        uint GetPhysicalDimension(out Size size);
        uint GetImageInfo(out FrameInfo info);
        uint SetImageFlags(uint flags);
        uint Draw(IntPtr hdc, ref Rectangle dstRect, IntPtr srcRect);
        uint PushIntoSink();
        uint GetThumbnail(uint thumbWidth, uint thumbHeight, out IImage thumbImage);
    }

    /// <summary>
    /// The device's imaging factory. The slots keep the service's order.
    /// </summary>
    [ComImport, Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImagingFactory
    {
        uint CreateImageFromStream();
        uint CreateImageFromFile(string filename, out IImage image);
        uint CreateImageFromBuffer(IntPtr buffer, uint size, DecodeOption disposalFlag, out IImage image);
    }

    public static class NativeMethods
    {
        [DllImport("coredll.dll")]
        public static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);

        [DllImport("coredll.dll")]
        public static extern bool AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int cxDest, int cyDest, IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, BlendFunction blendFunction);
    }
}
