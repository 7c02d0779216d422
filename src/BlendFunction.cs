/// <summary>
/// Blend settings passed by value to NativeMethods.AlphaBlend; the field order sets the native
/// layout.
/// </summary>
public struct BlendFunction
{
    public byte BlendOp;
    public byte BlendFlags;
    public byte SourceConstantAlpha;
    public byte AlphaFormat;
}
