/// <summary>
/// Field order is the byte order native code sees; keep it.
/// </summary>
public struct Rgba
{
    public byte Red;
    public byte Green;
    public byte Blue;
    public byte Alpha;
}
