using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Telrilin.Tests
{
    public static class Ui
    {
        /// <summary>
        /// Runs the message loop until done holds or the time is up; tells whether it held.
        /// </summary>
        public static bool PumpUntil(Func<bool> done, int milliseconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Answers the next modal window of type T (other than the test's own hosts) once it shows.
        /// </summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal && f.Visible);
                if (form != null)
                {
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Runs act, closing each message box it shows; returns the boxes' texts.
        /// </summary>
        public static List<string> Messages(Action act)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.DialogResult == DialogResult.None).ToList())
                {
                    string text = MessageText(box);
                    if (text != null)
                    {
                        shown.Add(text);
                        box.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
            act();
            timer.Dispose();
            return shown;
        }

        /// <summary>
        /// The text of a message box (Mono's message box form); null for any other window.
        /// </summary>
        public static string MessageText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? null : (string)text.GetValue(form);
        }
    }
}
