/*
 * Swaps the two bytes of each unsigned 16-bit read before BitConverter decodes them; other reads
 * are unchanged.
 */
using System;
using System.IO;
using UnityEngine;

public class BinaryReaderMac : BinaryReader
{
	public BinaryReaderMac(Stream stream) : base(stream) { }

	public override UInt16 ReadUInt16()
	{
		byte[] bytes = ReadBytes(2);
		Array.Reverse(bytes);

		return System.BitConverter.ToUInt16(bytes, 0);
	}
}
