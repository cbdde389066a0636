// Stand-in for 32feet.NET's InTheHand.Net.BluetoothAddress and BluetoothEndPoint: a Bluetooth
// device address held as a 64-bit number, and an address paired with a service UUID.
using System;

namespace InTheHand.Net
{
    /// <summary>A Bluetooth device address; the code writes it as a decimal 64-bit number.</summary>
    public sealed class BluetoothAddress
    {
        private readonly long address;

        public BluetoothAddress(long address)
        {
            this.address = address;
        }

        public long ToInt64()
        {
            return address;
        }
    }

    /// <summary>A device address and the service (RFCOMM UUID) to reach on it.</summary>
    public class BluetoothEndPoint
    {
        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            if (address == null)
                throw new ArgumentNullException("address");
            Address = address;
            Service = service;
        }

        public BluetoothAddress Address { get; private set; }

        public Guid Service { get; private set; }
    }
}
