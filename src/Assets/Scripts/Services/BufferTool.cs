/*
 * Copies count bytes between arrays; the destination comes first, unlike Buffer.BlockCopy.
 */
using System;

public class BufferTool
{
	public static void CopyMemory(byte[] dst, int dstOffset, byte[] src, int srcOffset, int count)
	{
		Buffer.BlockCopy(src, srcOffset, dst, dstOffset, count);
	}
}
