/*
 * BGButton is an ImageButton subclass that adds nothing. ButtonClickEvent is mouse event data that
 * also carries the BGButton it came from and an index.
 */
using System;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Util
{
    public class BGButton : ImageButton
    {
        public BGButton()
		{
		}
	}

    public class ButtonClickEvent : MouseEventArgs
    {
        /// <summary>
        /// Mouse details go to MouseEventArgs; only the button and index are stored here, and they
        /// are read-only afterwards.
        /// </summary>
        public ButtonClickEvent(BGButton sender, int index, MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
            this.Sender = sender;
            this.Index = index;
        }

        public BGButton Sender { get; private set; }

        public int Index { get; private set; }
    }

}
