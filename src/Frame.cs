/*
 * Pairs a frame number with its sample array, held by reference.
 */
using System;

namespace TPMSupport
{
	public class Frame
	{
		public UInt16 frameNumber;
		public Single[] data;

		public Frame(UInt16 inFrameNumber, Single[] inData)
		{
			frameNumber = inFrameNumber;
			data = inData;
		}
	}
}
