/*
 * Value type holding two unsigned coordinates, a depth, a Guid and two native handles.
 */
using System;

public struct BlockInfo
{
	public uint PosX;
	public uint PosY;
	public int Depth;
	public Guid Info;
	public IntPtr HandleA;
	public IntPtr HandleB;
}
