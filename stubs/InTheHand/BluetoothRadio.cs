// Stand-in for 32feet.NET's InTheHand.Net.Bluetooth.BluetoothRadio and RadioMode. This machine
// has no Bluetooth radio, so PrimaryRadio is always null.
namespace InTheHand.Net.Bluetooth
{
    public enum RadioMode
    {
        PowerOff,
        Connectable
    }

    /// <summary>The local Bluetooth radio. There is none here: PrimaryRadio is null.</summary>
    public class BluetoothRadio
    {
        private BluetoothRadio()
        {
        }

        public static BluetoothRadio PrimaryRadio
        {
            get { return null; }
        }

        public RadioMode Mode { get; set; }
    }
}
