using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using CalleDor.User;
using Microsoft.Win32;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Telrilin.DesktopManager.Framework.Setting;
using Xunit;

namespace Telrilin.Tests
{
    public class EvsaRelTests
    {
        [Fact]
        public void RelayAnswersDiscoveryAndTellsThePhoneSyncIsPremiumOnly()
        {
            // The relay reads the desktop manager's settings for the Wi-Fi security code.
            Settings.WifiPassword = "1234";
            Settings.IsCheckSecurityCode = true;
            Process relay = Process.Start(new ProcessStartInfo("mono", "EvsaRel.exe") { UseShellExecute = false });
            try
            {
                using (UdpClient answers = new UdpClient(new IPEndPoint(IPAddress.Loopback, 11777)))
                using (UdpClient discovery = new UdpClient())
                {
                    answers.Client.ReceiveTimeout = 1000;
                    byte[] hello = Encoding.ASCII.GetBytes("Brinovan");
                    string answer = null;
                    for (int i = 0; i < 30 && answer == null; i++)
                    {
                        discovery.Send(hello, hello.Length, "127.0.0.1", 9053);
                        try
                        {
                            IPEndPoint from = null;
                            answer = Encoding.UTF8.GetString(answers.Receive(ref from));
                        }
                        catch (SocketException)
                        {
                        }
                    }
                    Assert.Equal("1234|" + Dns.GetHostName(), answer);
                }
                // The sync listener's accept gives up every 30 seconds and starts again; a packet
                // after the first time-out is still taken.
                System.Threading.Thread.Sleep(35000);

                using (FakePhone phone = new FakePhone())
                {
                    string status = null;
                    var statusReceived = phone.Answer(socket =>
                    {
                        status = FakePhone.Read(socket);
                        FakePhone.Send(socket, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Boolean>true</Boolean>");
                    });
                    // Sync id, device id, phone password, app version, phone address and token.
                    string body = "abc" + "dev01" + "" + "1.1" + "" + "T1";
                    using (TcpClient packet = new TcpClient("127.0.0.1", 11071))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes("mbforissst#:0030050000300002\n" + body);
                        packet.GetStream().Write(bytes, 0, bytes.Length);
                        packet.Client.Shutdown(SocketShutdown.Send);
                        Assert.True(statusReceived.Wait(60000));
                    }
                    Assert.StartsWith("braraRex:0:-1:The feature is only available in Brinovan premium.", status);
                    Assert.EndsWith(":T1", status);
                }
            }
            finally
            {
                relay.Kill();
                Settings.IsCheckSecurityCode = false;
                Settings.WifiPassword = "";
            }
        }
    
        [Fact]
        public void RelaySyncChecksOutlookThenAsksTheAddinForTheHostPassword()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE"))
            {
                key.SetValue("Path", @"C:\Program Files\Microsoft Office\Office14\");
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Outlook\AddIns\MB4Outlook"))
            {
                key.SetValue("LoadBehavior", 3);
            }
            string outlook = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "OUTLOOK");
            Directory.CreateDirectory(Path.GetDirectoryName(outlook));
            File.Copy("/bin/sleep", outlook);
            Process outlookProcess = Process.Start(outlook, "60");
            TcpListener addin = new TcpListener(IPAddress.Loopback, 12010);
            addin.Start();
            try
            {
                using (new StandInPhone())
                {
                    string version = null;
                    var addinSide = Task.Run(() =>
                    {
                        using (Socket socket = addin.AcceptSocket())
                        {
                            version = FakePhone.Read(socket);
                            FakePhone.Send(socket, "S");
                        }
                    });
                    BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    string message = "";

                    bool done = CalleDor.Sync.SyncService.StartSync("user@example.org", worker, "T1", null, "127.0.0.1", "dev01", "1.1",
                        false, ActivatedUser.GetMD5(""), "", ref message);

                    Assert.True(addinSide.Wait(10000));
                    Assert.Equal("1.1", version);
                    Assert.False(done);
                    Assert.Equal("The host password does not match.", message);
                }
            }
            finally
            {
                addin.Stop();
                outlookProcess.Kill();
            }
        }
}
}
