using System.Runtime.InteropServices;

/// <summary>
/// A 16-byte identifier as native code lays it out.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct Identity
{
}
