using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Network;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.XML;
using Xunit;

namespace Telrilin.Tests
{
    public class FrameworkTests
    {
        private const string Declaration = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n";

        [Fact]
        public void RequestsCarryParametersByTypeAndObjectsByProperty()
        {
            string request = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_UPDATE_DMFILE,
                "/sdcard/a", 5, true, new DMFile { FullName = "/sdcard/b", ModifyTime = new DateTime(2026, 1, 2, 3, 4, 5) });

            Assert.StartsWith(Declaration + "<call method=\"com.telrilin.mobisynapse.service.FileService@updateDMFile\">", request);
            Assert.Contains("<String><![CDATA[/sdcard/a]]></String>", request);
            Assert.Contains("<Int32>5</Int32>", request);
            Assert.Contains("<Boolean>True</Boolean>", request);
            Assert.Contains("<DMFile>", request);
            Assert.Contains("<FullName><![CDATA[/sdcard/b]]></FullName>", request);
            Assert.Contains("<ModifyTime><![CDATA[2026-01-02 03:04:05]]></ModifyTime>", request);
            Assert.EndsWith("</call>", request);
        }

        [Fact]
        public void RepliesAreReadByKind()
        {
            Assert.True(DataUtil.XMLToBool(Declaration + "<Boolean>true</Boolean>"));
            Assert.False(DataUtil.XMLToBool(Declaration + "<r><Boolean>true</Boolean><Boolean>true</Boolean></r>"));
            Assert.Equal(42, DataUtil.XMLToInteger(Declaration + "<Integer>42</Integer>"));
            Assert.Equal(0, DataUtil.XMLToInteger("<Integer>42</Integer>"));
            Assert.Equal("Grüße", DataUtil.XMLToString(Declaration + "<String>" + Convert.ToBase64String(Encoding.UTF8.GetBytes("Grüße")) + "</String>"));

            string contacts = Declaration + "<List>\n<Contact>\n"
                + "<property name=\"id\" type=\"int\"><![CDATA[7]]></property>\n"
                + "<property name=\"name\" type=\"String\"><![CDATA[" + Convert.ToBase64String(Encoding.UTF8.GetBytes("Ann")) + "]]></property>\n"
                + "<property name=\"phoneNumber\" type=\"List\"><List><BasePaarung>\n"
                + "<property name=\"type\" type=\"int\"><![CDATA[2]]></property>\n"
                + "<property name=\"content\" type=\"String\"><![CDATA[555]]></property>\n"
                + "</BasePaarung><BasePaarung>\n"
                + "<property name=\"content\" type=\"String\"><![CDATA[666]]></property>\n"
                + "</BasePaarung></List></property>\n"
                + "</Contact>\n</List>";
            Contact contact = DataUtil.XMLToObjectList<Contact>(contacts, typeof(Contact).ToString()).Single();
            Assert.Equal(7, contact.Id);
            Assert.Equal("Ann", contact.Name);
            Assert.Equal(new[] { "555", "666" }, contact.PhoneNumber.Select(p => p.Content));

            string apps = Declaration + "<App>\n<property name=\"system\" type=\"boolean\"><![CDATA[true]]></property>\n</App>";
            Assert.True(DataUtil.XMLToObjectList<App>(apps, typeof(App).ToString()).Single().IsSystem);
            Assert.Throws<NullReferenceException>(() => DataUtil.XMLToObjectList<App>(apps.Replace("\"system\"", "\"unknown\""), typeof(App).ToString()));
        }

        [Fact]
        public void FilesArePushedAndPulledWithTheFraming()
        {
            SingletonProvider<Common>.Instance.ConnType = Common.CONNTYPE_WIFI;
            string local = Path.GetTempFileName();
            byte[] content = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(local, content);
            using (FakePhone phone = new FakePhone())
            {
                byte[] received = null;
                var push = phone.Answer(socket =>
                {
                    Assert.Equal("addFile:/sdcard/x.bin:20000::False", FakePhone.Read(socket));
                    FakePhone.Send(socket, "RECEIVE_READY\n");
                    received = FakePhone.ReadBytes(socket, content.Length);
                    FakePhone.Send(socket, Declaration + "<Boolean>true</Boolean>");
                });
                string reply = SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().PushFile(local, "/sdcard/x.bin", null, null);
                push.Wait();
                Assert.True(DataUtil.XMLToBool(reply));
                Assert.Equal(content, received);

                var pull = phone.Answer(socket =>
                {
                    Assert.Equal("getFile:/sdcard/x.bin", FakePhone.Read(socket));
                    FakePhone.Send(socket, content.Length + ":x.bin");
                    Assert.Equal("RECEIVE_READY", FakePhone.Read(socket));
                    socket.Send(content);
                });
                string copy = local + ".copy";
                Assert.True(SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().PullFile("/sdcard/x.bin", copy, null));
                pull.Wait();
                Assert.Equal(content, File.ReadAllBytes(copy));
            }
        }

        [Fact]
        public void PushFailsWhenThePhoneClosesWithoutAnAnswer()
        {
            SingletonProvider<Common>.Instance.ConnType = Common.CONNTYPE_WIFI;
            string local = Path.GetTempFileName();
            File.WriteAllBytes(local, new byte[100]);
            using (FakePhone phone = new FakePhone())
            {
                var answer = phone.Answer(socket =>
                {
                    FakePhone.Read(socket);
                    FakePhone.Send(socket, "RECEIVE_READY\n");
                    FakePhone.ReadBytes(socket, 100);
                });
                Task<string> push = Task.Run(() => SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().PushFile(local, "/sdcard/x.bin", null, null));
                answer.Wait();
                Assert.True(((IAsyncResult)push).AsyncWaitHandle.WaitOne(10000));
                Assert.IsType<SocketException>(push.Exception.InnerException);
            }
        }

        [Fact]
        public void MusicLibraryKeepsNonAsciiTitlesPastTheFirst40960BytesOnDelete()
        {
            Func<int, string> title = i => new string('音', 100) + i;
            List<BaseMedia> songs = Enumerable.Range(1, 100).Select(i => new BaseMedia(i.ToString(), "/music/" + i + ".mp3", title(i), i + ".mp3",
                "2026-01-02 03:04:05", 1234, 180000, "Album", "Artist", "audio/mpeg", false, "")).ToList();
            // The library's head grows a byte a time until a title's character straddles byte 40960.
            for (int pad = 0; ; pad++)
            {
                File.WriteAllText(Constant.MUSIC_LIB_PATH, Declaration + "<Dict>\n<DefaultLibPath>" + new string('x', pad) + "</DefaultLibPath>\n"
                    + "<Tracks>\n</Tracks>\n<PlayLists>\n</PlayLists>\n<MaxTrack>0</MaxTrack>\n<MaxPlayList>0</MaxPlayList>\n</Dict>\n");
                Assert.True(WriteXml.AppendBaseMusicMediaToXml(songs, 100));
                if ((File.ReadAllBytes(Constant.MUSIC_LIB_PATH)[40960] & 0xC0) == 0x80)
                {
                    break;
                }
            }
            Assert.True(WriteXml.DeleteMusic(1));

            List<BaseMedia> tracks = new List<BaseMedia>();
            List<AudioPlaylistMembers> playlists = new List<AudioPlaylistMembers>();
            int maxTrack = 0, maxPlayList = 0;
            ReadXml.ReadXmlFromMusicFile(ref tracks, ref playlists, ref maxTrack, ref maxPlayList);
            Assert.Equal(Enumerable.Range(2, 99).Select(title), tracks.Select(t => t.Title));
        }

        [Fact]
        public void MusicLibraryIsReadBackAsWritten()
        {
            File.Delete(Constant.MUSIC_LIB_PATH);
            Assert.True(WriteXml.WriteBlackXmlToMusicFile());
            BaseMedia track = new BaseMedia("1", "/music/a.mp3", "Song & Co", "a.mp3", "2026-01-02 03:04:05", 1234, 180000, "Album", "Artist", "audio/mpeg", false, "");
            Assert.True(WriteXml.AppendBaseMusicMediaToXml(new List<BaseMedia> { track }, 1));
            AudioPlaylistMembers playlist = new AudioPlaylistMembers(new AudioPlayList(1, "Mix #1", "2026-01-02 03:04:05"),
                new List<AudioPlaylistMember> { new AudioPlaylistMember(0, 1, 1) });
            Assert.True(WriteXml.AppendPlaylistToXml(playlist, 1));

            List<BaseMedia> tracks = new List<BaseMedia>();
            List<AudioPlaylistMembers> playlists = new List<AudioPlaylistMembers>();
            int maxTrack = 0, maxPlayList = 0;
            ReadXml.ReadXmlFromMusicFile(ref tracks, ref playlists, ref maxTrack, ref maxPlayList);

            BaseMedia read = tracks.Single();
            Assert.Equal(new object[] { "1", "/music/a.mp3", "Song & Co", 1234L, 180000L, "Artist" },
                new object[] { read.Id, read.Path, read.Title, read.Size, read.Duration, read.Artist });
            Assert.Equal("Mix #1", playlists.Single().PlayList.Name);
            Assert.Equal(1, playlists.Single().Members.Single().AudioId);
            Assert.Equal(1, maxTrack);
        }
    }
}
