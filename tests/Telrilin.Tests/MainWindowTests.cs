using System.Linq;
using System.Windows.Forms;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Core;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Setting;
using Xunit;

namespace Telrilin.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowAsksForTheAccountAndLoadsNoDeviceWhenActivationIsRefused()
        {
            Settings.CustomerEmail = "";
            SingletonProvider<Common>.Instance.CurrentDevice = null;
            bool asked = false, deviceDialog = false;
            Timer watch = new Timer { Interval = 100 };
            watch.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    deviceDialog |= open is LoadDeviceForm;
                    if (open is AccountForm)
                    {
                        asked = true;
                        open.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            watch.Start();
            using (MainForm main = new MainForm())
            {
                main.Show();
                Assert.True(Ui.PumpUntil(() => asked, 30000));
                Ui.PumpUntil(() => false, 1000);
                Assert.True(main.Visible);
                Assert.False(deviceDialog);
                Assert.Null(SingletonProvider<Common>.Instance.CurrentDevice);
            }
            watch.Stop();
        }

        [Fact]
        public void AccountFormChecksItsFieldsAndStaysOpenWhenActivationIsRefused()
        {
            using (new StandInWeb("V2.1.1.11"))
            using (AccountForm form = new AccountForm("", "", "", "", "V2.1.1.11"))
            {
                form.Show();
                Label message = Ui.Find<Label>(form, "lblMessage");
                Button activate = Ui.Find<Button>(form, "btnActivate");

                activate.PerformClick();
                Assert.Equal("The e-mail address and the password are required.", message.Text);

                Ui.Find<TextBox>(form, "tbEMail").Text = "not-an-address";
                Ui.Find<TextBox>(form, "tbPassword").Text = "secret";
                activate.PerformClick();
                Assert.Equal("Please type a valid e-mail address, such as name@example.com.", message.Text);

                Ui.Find<TextBox>(form, "tbEMail").Text = "user@example.org";
                activate.PerformClick();
                Assert.True(Ui.PumpUntil(() => activate.Enabled, 60000));
                Assert.Equal("The activation server refused this account.", message.Text);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void LoadDeviceFormEndsOkWithAPhoneAndCancelWithout()
        {
            SingletonProvider<Common>.Instance.CurrentDevice = null;
            Settings.WifiIPAddress = "127.0.0.1;";
            Settings.IsCheckSecurityCode = false;
            using (LoadDeviceForm empty = new LoadDeviceForm(true))
            {
                Assert.Equal(DialogResult.Cancel, empty.ShowDialog());
            }
            using (new StandInPhone())
            using (LoadDeviceForm form = new LoadDeviceForm(true))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal("Stand-in Phone", SingletonProvider<Common>.Instance.CurrentDevice.DeviceName);
            }
        }
    }
}
