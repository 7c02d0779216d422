/*
 * Value type grouping unsigned size and layout fields, a format Guid, two doubles and a count.
 */
using System;

public struct FrameInfo
{
	public uint Flags;
	public uint Width;
	public uint Height;
	public uint Stride;
	public Guid Format;
	public uint Pitch;
	public uint Reserved;
	public uint Offset;
	public uint Length;
	public double Scale;
	public double Ratio;
	public uint Count;
}
