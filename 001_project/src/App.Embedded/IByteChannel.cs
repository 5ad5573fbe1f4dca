/*
 * Declares a two-way byte channel: Receive returns bytes, Send transmits an array.
 */
using Arendi.BleLibrary;
using Java.Security;

namespace App.Embedded
{
	internal interface IByteChannel
	{
		byte[] Receive();

		void Send(byte[] data);
	}
}
