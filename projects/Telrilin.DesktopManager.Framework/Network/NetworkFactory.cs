using Telrilin.DesktopManager.Framework.Network.AndroidImpl;

namespace Telrilin.DesktopManager.Framework.Network
{
    /// <summary>
    /// Hands out the connection to the current device for Common.ConnType, made and initialised
    /// on first use and kept until it is destroyed.
    /// </summary>
    public class NetworkFactory
    {
        private INetworkConn conn;

        public INetworkConn GetNetworkConn()
        {
            if (conn == null)
            {
                string connType = SingletonProvider<Common>.Instance.ConnType;
                if (Common.CONNTYPE_WIFI.Equals(connType))
                {
                    conn = new WifiNetworkConn();
                }
                else if (Common.CONNTYPE_BLUETOOTH.Equals(connType))
                {
                    conn = new BluetoothNetworkConn();
                }
                else
                {
                    conn = new USBNetworkConn();
                }
                conn.Init();
            }
            return conn;
        }

        public void DestoryConnection()
        {
            conn = null;
        }
    }
}
