using System;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// A panel holding a group of BGButtons; adding to or removing from Buttons adds or removes
    /// the button on the panel.
    /// </summary>
    public class ButtonGroup : Panel
    {
        private ButtonCollection buttons;

        public ButtonGroup()
        {
            buttons = new ButtonCollection(this);
        }

        public ButtonCollection Buttons
        {
            get { return buttons; }
        }

        internal void AddButton(BGButton button)
        {
            this.Controls.Add(button);
        }

        internal void RemoveButton(BGButton button)
        {
            this.Controls.Remove(button);
        }

        internal void Clear()
        {
            this.Controls.Clear();
        }
    }
}
