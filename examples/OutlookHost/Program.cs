// Does Outlook's part for the Outlook add-ins: creates the stand-in Outlook application, with its
// Contacts folder seeded from the file named on the command line (one contact a line: full name,
// e-mail, mobile phone, tab-separated) or empty, starts each add-in through its startup class as
// Office's add-in runtime would, and waits for Enter, the end of its input, SIGINT or SIGTERM.
// Then it shuts the add-ins down.
using System;
using System.IO;
using System.Threading;
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Mono.Unix;
using Mono.Unix.Native;

namespace OutlookHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            Application outlook = new Application();
            if (args.Length > 0)
            {
                Seed(outlook, args[0]);
            }
            AddInRuntime runtime = new AddInRuntime(outlook);
            runtime.Load(typeof(CyveNix.ThisAddIn));
            runtime.Load(typeof(braraRex.WifiSync.ThisAddIn));
            Console.WriteLine("Outlook is running with its add-ins; Enter, end of input or Ctrl-C stops it.");

            ManualResetEvent stop = new ManualResetEvent(false);
            new Thread(() => { Console.ReadLine(); stop.Set(); }) { IsBackground = true }.Start();
            UnixSignal[] signals = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
            new Thread(() => { UnixSignal.WaitAny(signals); stop.Set(); }) { IsBackground = true }.Start();
            stop.WaitOne();

            runtime.Unload();
            return 0;
        }

        private static void Seed(Application outlook, string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split('\t');
                if (fields[0].Trim().Length == 0)
                {
                    continue;
                }
                ContactItem contact = (ContactItem)outlook.CreateItem(OlItemType.olContactItem);
                contact.FullName = contact.Subject = fields[0].Trim();
                int last = contact.FullName.LastIndexOf(' ');
                contact.FirstName = last < 0 ? contact.FullName : contact.FullName.Substring(0, last);
                contact.LastName = last < 0 ? "" : contact.FullName.Substring(last + 1);
                contact.Email1Address = fields.Length > 1 ? fields[1].Trim() : "";
                contact.MobileTelephoneNumber = fields.Length > 2 ? fields[2].Trim() : "";
                contact.Save();
            }
        }
    }
}
