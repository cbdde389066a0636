/*
 * A borderless dialog for a device whose USB link dropped: the constructor starts a Wi-Fi
 * broadcast search and a USB search in two BackgroundWorkers, and each reports found devices
 * through its ProgressChanged handler. A match by name (Wi-Fi) or serial number (USB) updates the
 * stored Device and publishes it as CurrentDevice on the shared Common singleton. When a search
 * completes, ToHomePage requests cancellation of both workers and closes the form with OK if
 * CurrentDevice is set, otherwise Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Framework.DeviceManager
{
    public partial class USBRemoved : Form
    {
        /// <summary>
        /// The device being reconnected; its name and serial number are matched against search
        /// results, and it is updated and published on a match.
        /// </summary>
        private Device device;
        public USBRemoved(Device device)
        {
            InitializeComponent();
            lblPrompt.Text = "The usb connection is lost, reconnect it again, please wait for a few seconds...";
            this.device = device;
            // The searches start before the form is shown, and their results arrive later through
            // the workers' events.
            LoadDevices();
        }

        private void LoadDevices()
        {
            // With both workers already running there is nothing new to start, so the form closes
            // at once with whatever outcome exists.
            if (bgwWifiLoad.IsBusy && bgwUSBLoad.IsBusy)
            {
                ToHomePage();
                return;
            }
            this.lpLoading.Start();
            if (!this.bgwWifiLoad.IsBusy)
            {
                this.bgwWifiLoad.RunWorkerAsync();
            }
            if (!this.bgwUSBLoad.IsBusy)
            {
                this.bgwUSBLoad.RunWorkerAsync();
            }
        }

        private void bgwWifiLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker is passed to the search, whose reports arrive in
            // bgwWifiLoad_ProgressChanged with a BaseDevice as UserState.
            Network.AndroidImpl.WifiNetworkConn.SearchDevicesByBroadcast(this.bgwWifiLoad);
        }

        private void bgwWifiLoad_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                try
                {
                    // A UserState that is not a BaseDevice throws here, and the empty catch
                    // discards that report.
                    BaseDevice dev = (BaseDevice)e.UserState;
                    // On a name match the device takes the found address, its Type becomes 1, and
                    // cancellation of the Wi-Fi search is requested.
                    if (this.device.DeviceName.Equals(dev.DeviceName))
                    {
                        this.bgwWifiLoad.CancelAsync();

                        this.device.Address = dev.Address;
                        this.device.SerialNumber = dev.Address;
                        this.device.Type = 1;

                        SingletonProvider<Common>.Instance.CurrentDevice = this.device;
                    }
                }
                catch { }
            }
        }

        private void bgwWifiLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If nothing is found yet and the USB search is still running, closing is left to
            // bgwUSBLoad_RunWorkerCompleted so a USB match can still succeed.
            if (SingletonProvider<Common>.Instance.CurrentDevice == null && this.bgwUSBLoad.IsBusy)
            {
                return;
            }
            ToHomePage();
        }


        private void LoadUSB()
        {
            this.lpLoading.Start();
            this.bgwUSBLoad.RunWorkerAsync();
        }

        private void bgwUSBLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            Network.AndroidImpl.USBNetworkConn.SearchDevices(this.bgwUSBLoad);
        }

        private void bgwUSBLoad_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                try
                {
                    Dictionary<string, Device> dicDevices = (Dictionary<string, Device>)e.UserState;
                    if (dicDevices != null && dicDevices.Count > 0)
                    {
                        foreach (var item in dicDevices)
                        {
                            // Every entry with a matching SerialNumber is handled, not only the
                            // first.
                            if (item.Value.SerialNumber.Equals(this.device.SerialNumber))
                            {
                                this.bgwUSBLoad.CancelAsync();

                                // Devices is keyed by the lost device's Address; if that key
                                // already exists, Add throws and the catch skips the next line, so
                                // this report leaves CurrentDevice unchanged.
                                SingletonProvider<Common>.Instance.Devices.Add(this.device.Address, item.Value);
                                SingletonProvider<Common>.Instance.CurrentDevice = this.device;
                            }
                        }
                    }
                }
                catch { }
            }
        }

        private void bgwUSBLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completion of the USB search always closes the form, even while the Wi-Fi search
            // still runs.
            ToHomePage();
        }

        private void ToHomePage()
        {
            try
            {
                if (this.bgwWifiLoad.IsBusy)
                {
                    this.bgwWifiLoad.CancelAsync();
                }
                if (this.bgwUSBLoad.IsBusy)
                {
                    this.bgwUSBLoad.CancelAsync();
                }
            }
            catch { }
            this.lpLoading.Stop();

            // Only the shared singleton is checked, so a CurrentDevice that was already set before
            // this dialog also yields OK.
            if (SingletonProvider<Common>.Instance.CurrentDevice == null)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
            this.Close();
        }
    }
}
