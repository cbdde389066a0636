using System;
using System.Diagnostics;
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
            }
        }
    }
}
