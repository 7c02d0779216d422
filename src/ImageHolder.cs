/*
 * Wraps a native imaging image so that it can be loaded from a file, an embedded resource or a
 * memory stream, and then drawn onto a Graphics surface. Loaders obtain a factory through a CLSID
 * and fill the private image field directly. Draw paints opaquely when the alpha value is 0.
 * Otherwise it composites through a cached 32-bit bitmap. SetImage and Dispose discard that cache.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using SYTANO.Transparent;

public sealed class ImageHolder : IDisposable
{
    private const uint SRCCOPY = 0x00CC0020;

    private IImage m_image = null;
    private Bitmap m_image_for_alpha = null;
    /// <summary>
    /// A value of 0 selects opaque drawing, and any other value is the constant alpha, where 255 is
    /// fully opaque.
    /// </summary>
    private uint m_transparent_alpha = 0;
    
    public ImageHolder() {}
    public ImageHolder(IImage img) { SetImage(img); }
    public IImage GetImage() { return m_image; }
    public void SetImage(IImage img)
    {
        if (m_image == img) { return; }
        m_image = img;
        // The cached bitmap was sized for the previous image, so it is released and rebuilt on the
        // next blended Draw.
        if (m_image_for_alpha != null) { m_image_for_alpha.Dispose(); m_image_for_alpha = null; }
    }
    public uint GetAlpha() { return m_transparent_alpha; }
    public void SetAlpha(uint t) { m_transparent_alpha = t; }
    
    public static ImageHolder LoadFromFile(string path)
    {
        IImagingFactory imaging_factory = CreateImagingFactoryInstance();
        ImageHolder png = new ImageHolder();
        imaging_factory.CreateImageFromFile(path, out png.m_image);
        return png;
    }
    public static ImageHolder LoadFromResource(string path)
    {
        // The resource is looked up in the assembly that called this method, not in this class's
        // own assembly.
        MemoryStream res_stream = (MemoryStream)Assembly.GetCallingAssembly().GetManifestResourceStream(path);
        return LoadFromStream(res_stream);
    }
    public static ImageHolder LoadFromStream(MemoryStream ms)
    {
        IImagingFactory imaging_factory = CreateImagingFactoryInstance();
        ImageHolder png = new ImageHolder();
        // GetBuffer can return more bytes than the stream holds, so only Length bytes are copied.
        byte[] data = ms.GetBuffer();
        uint size = (uint)ms.Length;
        IntPtr ptr = Marshal.AllocHGlobal((int)size);
        Marshal.Copy(data, 0, ptr, (int)size);
        // The disposal flag hands the unmanaged copy to the factory to free, so it is not freed
        // here.
        imaging_factory.CreateImageFromBuffer(ptr, size, DecodeOption.BufferDisposalFlagGlobalFree, out png.m_image);
        return png;
    }
    
    private static IImagingFactory CreateImagingFactoryInstance()
    {
        // imaging.dllからの動的ファクトリ生成
        IImagingFactory imaging_factory = (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(StringTable.nl(-955844567))));
        return imaging_factory;
    }
    
    public void Dispose()
    {
        if (m_image_for_alpha != null) { m_image_for_alpha.Dispose(); }
        m_image_for_alpha = null;
        m_image = null;
    }
    
    public ImageHolder CreateThumbnail(int width, int height)
    {
        IImage thumb;
        this.GetImage().GetThumbnail((uint)width, (uint)height, out thumb);
        return new ImageHolder(thumb);
    }
    public void Draw(System.Drawing.Graphics g, Rectangle dest)
    {
        if (m_image == null) { return; }
        FrameInfo info;
        m_image.GetImageInfo(out info);
        if (m_transparent_alpha == 0)
        {
            IntPtr hdc = g.GetHdc();
            // The last two fields carry edge coordinates rather than sizes: with X=10 and
            // Pitch=100, the third field is 110.
            Rectangle dest2 = new Rectangle(dest.X, dest.Y, (int)info.Pitch + dest.X, (int)info.Reserved + dest.Y);
            m_image.Draw(hdc, ref dest2, IntPtr.Zero);
            g.ReleaseHdc(hdc);
        }
        else
        {
            if (m_image_for_alpha == null) { m_image_for_alpha = new Bitmap((int)info.Pitch, (int)info.Reserved, System.Drawing.Imaging.PixelFormat.Format32bppArgb); }
            using (System.Drawing.Graphics g2 = System.Drawing.Graphics.FromImage(m_image_for_alpha))
            {
                IntPtr hdc2 = g2.GetHdc();
                IntPtr hdc3 = g.GetHdc();
                // The pixels already at the destination are copied into the cache first, so the
                // image is drawn over the real background.
                NativeMethods.BitBlt(hdc2, 0, 0, (int)info.Pitch, (int)info.Reserved, hdc3, dest.X, dest.Y, SRCCOPY);
                Rectangle dest2 = new Rectangle(0, 0, (int)info.Pitch, (int)info.Reserved);
                m_image.Draw(hdc2, ref dest2, IntPtr.Zero);
                BlendFunction blend_func = new BlendFunction();
                blend_func.BlendOp = 0;
                blend_func.BlendFlags = 0;
                // The cast keeps only the low byte, so 300 becomes 44.
                blend_func.SourceConstantAlpha = (byte)this.m_transparent_alpha;
                blend_func.AlphaFormat = 0;
                // The composite is stretched from the image's size to dest.Width by dest.Height.
                NativeMethods.AlphaBlend(hdc3, dest.X, dest.Y, dest.Width, dest.Height, hdc2, 0, 0, (int)info.Pitch, (int)info.Reserved, blend_func);
                g.ReleaseHdc(hdc3);
                g2.ReleaseHdc(hdc2);
            }
        }
    }
}
