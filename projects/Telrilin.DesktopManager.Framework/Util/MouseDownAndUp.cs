/*
 * Two static handlers meant for a button's MouseDown and MouseUp events. They swap the button's
 * background image between a pressed resource and a normal resource, so the button looks pushed
 * while the mouse is held down.
 */
using Telrilin.DesktopManager.Framework.Properties;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Util
{
    public class MouseDownAndUp
    {
       public static void btn_MouseDown(object sender, MouseEventArgs e)
        {
            //TextEditor中的功能按钮背景图片变化
            Button btn = (Button)sender;

            btn.BackgroundImage = Telrilin.DesktopManager.Framework.Properties.Resources.Button_bg_down;
        }

       public static void btn_MouseUp(object sender, MouseEventArgs e)
       {
           //TextEditor中的功能按钮背景图片变化
           Button btn = (Button)sender;

           btn.BackgroundImage = Telrilin.DesktopManager.Framework.Properties.Resources.Button_bg;
       }
    }
}
