/*
 * A button that carries a drop-down list combo box, rebuilt from an item array and sized and
 * placed over the button.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace WindowsFormsApplication1
{
    class DropDownButton : Button
    {
        public object[] DropDownComboxArray
        {
            set
            {
                // Each assignment replaces the combo box with a new one, taking the button's
                // location and size at that moment, so later moves of the button don't carry over.
                dropDownCombox = new ComboBox();
                dropDownCombox.DropDownStyle = ComboBoxStyle.DropDownList;
                dropDownCombox.FormattingEnabled = true;
                dropDownCombox.Items.AddRange(value);
                dropDownCombox.Location = this.Location;
                dropDownCombox.Name = "dropDownCombox";
                dropDownCombox.Size = this.Size;
            }
        }

        /// <summary>
        /// Starts as an empty combo box, so reading it before the array is set gives no null.
        /// </summary>
        public ComboBox dropDownCombox = new ComboBox();
    }
}
