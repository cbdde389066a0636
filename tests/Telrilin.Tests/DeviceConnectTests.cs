using System.Linq;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Core;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.DeviceManager;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Network.AndroidImpl;
using Telrilin.DesktopManager.Framework.Setting;
using Xunit;

namespace Telrilin.Tests
{
    public class DeviceConnectTests
    {
        [Fact]
        public void UsbPhoneFoundByAdbIsBroughtUpWithItsRecord()
        {
            StandInPhone.PutAdbFirstOnPath();
            using (new StandInPhone())
            {
                string serial = DeviceUtil.GetAllUSBDevices().Keys.Single();
                SingletonProvider<Common>.Instance.CurrentDevice = new Device(serial, serial, Device.DEVICE_TYPE_ANDROID, "", BaseDevice.USB);

                Device device = SingletonProvider<Common>.Instance.CurrentDevice;
                Assert.Equal(Common.CONNTYPE_USB, SingletonProvider<Common>.Instance.ConnType);
                Assert.Equal(new object[] { "Stand-in Phone", 3, 6 }, new object[] { device.DeviceName, device.ContactCount, device.SmsCount });
            }
        }

        [Fact]
        public void WifiPhoneIsBroughtUpWithItsRecordAndShownOnTheHomePage()
        {
            using (new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                Assert.Equal(Common.CONNTYPE_WIFI, SingletonProvider<Common>.Instance.ConnType);

                UCMain home = new UCMain();
                home.load();
                Assert.Equal("Contacts (3)", home.lbContactCount.Text);
                Assert.Equal("Applications (3)", home.lbAppCount.Text);
            }
        }

        [Fact]
        public void WrongSecurityCodeIsRefused()
        {
            using (new StandInPhone())
            {
                Settings.IsCheckSecurityCode = true;
                Settings.WifiPassword = "wrong";
                Assert.False(WifiNetworkConn.VerifySecurityCode("127.0.0.1"));
                Settings.IsCheckSecurityCode = false;
                Assert.True(WifiNetworkConn.VerifySecurityCode("127.0.0.1"));
            }
        }
    }
}
