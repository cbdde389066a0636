using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CallHistory.Export;
using Telrilin.DesktopManager.CallHistory;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Xunit;

namespace Telrilin.Tests
{
    /// <summary>The Call history page and its export against the stand-in phone.</summary>
    public class CallHistoryPageTests : IDisposable
    {
        private readonly StandInPhone phone = new StandInPhone();
        private readonly UCCallLog page = new UCCallLog();
        private readonly DataGridView grid;
        private readonly TreeView tree;

        public CallHistoryPageTests()
        {
            Assert.True(StandInPhone.ConnectOverWifi());
            grid = Ui.Find<DataGridView>(page, "dgvCallLog");
            tree = Ui.Find<TreeView>(page, "tvCallLog");
            page.ReLoad(true);
            WaitForList();
        }

        public void Dispose()
        {
            page.Dispose();
            phone.Dispose();
        }

        private void WaitForList()
        {
            BackgroundWorker worker = (BackgroundWorker)typeof(UCCallLog).GetField("bgwRefresh", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            Assert.True(Ui.PumpUntil(() => !worker.IsBusy, 20000));
        }

        private void ClickNode(int index, MouseButtons button)
        {
            typeof(UCCallLog).GetMethod("tvCallLog_NodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(page, new object[] { tree, new TreeNodeMouseClickEventArgs(tree.Nodes[index], button, 1, 0, 0) });
        }

        private string[] Numbers()
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).ToArray();
        }

        private DataGridViewRow Row(string number)
        {
            return grid.Rows.Cast<DataGridViewRow>().First(r => number.Equals(r.Cells[2].Value));
        }

        /// <summary>Answers Yes to the page's question as soon as it shows.</summary>
        private static void AnswerYes()
        {
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    answer.Stop();
                    box.DialogResult = DialogResult.Yes;
                }
            };
            answer.Start();
        }

        private void DeleteType(int index)
        {
            ClickNode(index, MouseButtons.Right);
            AnswerYes();
            ((ContextMenuStrip)typeof(UCCallLog).GetField("cmsTvMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Items[0].PerformClick();
            WaitForList();
        }

        [Fact]
        public void ListsTheCallsByTypeAndTheSearchJumpsToAMatch()
        {
            Assert.Equal(new[] { "5559999", "+8613800138000", "5550101", "+46701234567" }, Numbers());
            Assert.Equal(new[] { "All(4)", "Incoming(2)", "Outgoing(1)", "Missed(1)" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            DataGridViewRow anna = Row("+46701234567");
            Assert.Equal("Anna Berg", anna.Cells[1].Value);
            Assert.Equal("Incoming", anna.Cells[3].Value);
            Assert.Equal(new DateTime(2024, 3, 4, 20, 1, 0), anna.Cells[4].Value);
            Assert.Equal("00:02:05", anna.Cells[5].Value);

            ClickNode(1, MouseButtons.Left);
            Assert.Equal(new[] { "5559999", "+46701234567" }, Numbers());
            ClickNode(2, MouseButtons.Left);
            Assert.Equal(new[] { "5550101" }, Numbers());
            ClickNode(3, MouseButtons.Left);
            Assert.Equal(new[] { "+8613800138000" }, Numbers());
            Assert.Equal("Missed", Row("+8613800138000").Cells[3].Value);

            ClickNode(0, MouseButtons.Left);
            page.filter("carlos");
            Assert.Same(Row("5550101"), grid.CurrentRow);
            page.filter("+86");
            Assert.Same(Row("+8613800138000"), grid.CurrentRow);
        }

        [Fact]
        public void DeleteRemovesTheTickedCallsAfterTheQuestion()
        {
            Row("5550101").Cells[0].Value = "1";
            Row("5559999").Cells[0].Value = "1";
            AnswerYes();

            Ui.Find<Button>(page, "btnDelete").PerformClick();
            WaitForList();

            Assert.Equal(new[] { "+8613800138000", "+46701234567" }, Numbers());
            Assert.Equal(2, CallLogService.GetAllCallLog().Count);
        }

        [Fact]
        public void TheTreesDeleteRemovesAllCallsOfItsTypeAndTheAllNodeEveryCall()
        {
            DeleteType(1);
            Assert.Equal(new[] { "+8613800138000", "5550101" }, Numbers());
            Assert.Equal("Incoming(0)", tree.Nodes[1].Text);

            DeleteType(0);
            Assert.Empty(Numbers());
            Assert.Empty(CallLogService.GetAllCallLog());
        }

        [Fact]
        public void TheExportedWorkbookHoldsEachCall()
        {
            string folder = Path.Combine(phone.State, "export");
            Directory.CreateDirectory(folder);
            ExportForm form = new ExportForm(folder, grid.Rows.Cast<DataGridViewRow>().Select(r => (CallLog)r.Tag).ToList());
            form.Show();
            Assert.True(Ui.PumpUntil(() => form.IsDisposed, 20000));

            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            string file = Directory.GetFiles(folder, "callLog_*.xls").Single();
            List<string[]> rows = XDocument.Load(file).Descendants(ss + "Row")
                .Select(r => r.Elements(ss + "Cell").Select(c => c.Element(ss + "Data").Value).ToArray()).ToList();
            Assert.Equal(new[] { "Name", "Number", "Type", "Date", "Duration" }, rows[0]);
            Assert.Equal(5, rows.Count);
            Assert.Contains(new[] { "Anna Berg", "+46701234567", "Incoming", "2024-03-04T20:01:00.000", "00:02:05" }, rows);
            Assert.Contains(new[] { "Carlos Diaz", "5550101", "Outgoing", "2024-03-05T09:10:00.000", "00:00:42" }, rows);
            Assert.Contains(new[] { "Mei Lin", "+8613800138000", "Missed", "2024-03-05T17:55:00.000", "00:00:00" }, rows);
            Assert.Contains(new[] { "", "5559999", "Incoming", "2024-03-06T11:20:00.000", "00:05:00" }, rows);
        }

        [Fact]
        public void AnExportIntoAMissingFolderIsReported()
        {
            ExportForm form = new ExportForm(Path.Combine(phone.State, "missing"), grid.Rows.Cast<DataGridViewRow>().Select(r => (CallLog)r.Tag).ToList());
            List<string> shown = Ui.Messages(() =>
            {
                form.Show();
                Assert.True(Ui.PumpUntil(() => form.IsDisposed, 20000));
            });

            Assert.Single(shown);
        }

        [Fact]
        public void SendGivesEachTickedCallerAsAContactWithItsNumber()
        {
            List<Contact> sent = null;
            page.OpenSendMessageWindow += contacts => sent = contacts;
            Row("5550101").Cells[0].Value = "1";
            Row("5559999").Cells[0].Value = "1";

            Ui.Find<Button>(page, "btnSend").PerformClick();

            Assert.Equal(new[] { "5559999", "5550101" }, sent.Select(c => c.PhoneNumber.Single().Content));
            Assert.Equal(new[] { "", "Carlos Diaz" }, sent.Select(c => c.Name));
        }
    }
}
