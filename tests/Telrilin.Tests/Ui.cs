using System;
using System.Diagnostics;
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
    }
}
