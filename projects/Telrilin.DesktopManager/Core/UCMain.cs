using System;
using System.Drawing;
using System.Windows.Forms;
using Telrilin.DesktopManager.Core.Properties;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;

namespace Telrilin.DesktopManager.Core
{
    /// <summary>
    /// The home page: the connected phone's name, Android version and memory, and its counts,
    /// each of which MainForm opens as a page; the link goes to the device chooser.
    /// </summary>
    public class UCMain : UserControl
    {
        public delegate void OpenChangeDevicePage();

        public event OpenChangeDevicePage OpenChangeDevicePage_Click;

        public Label lbContactCount;
        public PictureBox pbContactCount;
        public Label lbSMSCount;
        public PictureBox pbSMSCount;
        public Label lbAppCount;
        public PictureBox pbAppCount;
        public Label lbImageCount;
        public PictureBox pbImageCount;
        public Label lbMusicCount;
        public PictureBox pbMusicCount;
        public Label lbVideoCount;
        public PictureBox pbVideoCount;

        private Label lbDeviceName;
        private Label lbOsVersion;
        private Label lbMemory;
        private LinkLabel llChangeDevice;

        public UCMain()
        {
            lbDeviceName = new Label { Location = new Point(40, 30), Size = new Size(600, 30), Font = new Font(Font.FontFamily, 16f) };
            lbOsVersion = new Label { Location = new Point(40, 70), Size = new Size(600, 20) };
            lbMemory = new Label { Location = new Point(40, 95), Size = new Size(600, 40) };
            llChangeDevice = new LinkLabel { Location = new Point(40, 140), Size = new Size(200, 20), Text = "Change device" };
            llChangeDevice.LinkClicked += new LinkLabelLinkClickedEventHandler(llChangeDevice_LinkClicked);
            Controls.AddRange(new Control[] { lbDeviceName, lbOsVersion, lbMemory, llChangeDevice });

            AddCount(0, Resources.contact_icon, out pbContactCount, out lbContactCount);
            AddCount(1, Resources.Message_icon, out pbSMSCount, out lbSMSCount);
            AddCount(2, Resources.app_icon, out pbAppCount, out lbAppCount);
            AddCount(3, Resources.Picture_icon1, out pbImageCount, out lbImageCount);
            AddCount(4, Resources.music_icon1, out pbMusicCount, out lbMusicCount);
            AddCount(5, Resources.medio_icon, out pbVideoCount, out lbVideoCount);
            load();
        }

        private void AddCount(int index, Image image, out PictureBox picture, out Label label)
        {
            picture = new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(64, 64), Location = new Point(40 + index * 150, 200), Cursor = Cursors.Hand };
            label = new Label { Size = new Size(140, 40), Location = new Point(40 + index * 150, 270), Cursor = Cursors.Hand };
            Controls.Add(picture);
            Controls.Add(label);
        }

        /// <summary>
        /// Shows the current device's facts again.
        /// </summary>
        public void load()
        {
            Device device = SingletonProvider<Common>.Instance.CurrentDevice;
            if (device == null)
            {
                lbDeviceName.Text = "No phone connected";
                lbOsVersion.Text = lbMemory.Text = "";
                foreach (Label label in new Label[] { lbContactCount, lbSMSCount, lbAppCount, lbImageCount, lbMusicCount, lbVideoCount })
                {
                    label.Text = "";
                }
                return;
            }
            lbDeviceName.Text = device.DeviceName;
            lbOsVersion.Text = "Android " + device.OsVersion;
            lbMemory.Text = "Phone memory: " + Memory(device.AvailableInternalMemorySize, device.InternalMemorySize)
                + "\nSD card: " + Memory(device.AvailableExternalMemorySize, device.ExternalMemorySize);
            lbContactCount.Text = "Contacts (" + device.ContactCount + ")";
            lbSMSCount.Text = "Messages (" + device.SmsCount + ")";
            lbAppCount.Text = "Applications (" + device.ApplicationCount + ")";
            lbImageCount.Text = "Pictures (" + device.ImageCount + ")";
            lbMusicCount.Text = "Music (" + device.MusicCount + ")";
            lbVideoCount.Text = "Videos (" + device.VideoCount + ")";
        }

        private static string Memory(long available, long total)
        {
            return FileService.GetFormatSize(available).SizeDisplay + " free of " + FileService.GetFormatSize(total).SizeDisplay;
        }

        private void llChangeDevice_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (OpenChangeDevicePage_Click != null)
            {
                OpenChangeDevicePage_Click();
            }
        }
    }
}
