/*
 * Builds a control pair in code: a 100-by-100 toggle button styled by the resource named in
 * _ButtonStyle, and a 64-by-64 check box placed below it. The button name is parsed as
 * device|start|count into public fields. The toggle's Tag keeps style and name joined as
 * style|device|start|count, which ModifyTag later rewrites.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace UC_Mystic_Light
{
    public partial class UserControl_SyncBTN : UserControl
    {
        public CheckBox SyncCheck = new CheckBox();
        public ToggleButton stack_button = new ToggleButton();
        public string ButtonStyle = "";
        public int iStartIndex = -1;
        public int iCount;
        public int iKeepPartIndex;
        public bool bSelectAll;
        public string sMainDevice = "";
        public UserControl_SyncBTN(string _ButtonStyle,string _ButtonName)
        {
            InitializeComponent();

            ButtonStyle = _ButtonStyle;

            // _ButtonName needs at least three |-separated parts, the second and third numeric,
            // e.g. "D|2|5" gives start 2 and count 5. Fewer parts throw IndexOutOfRangeException,
            // and non-numeric ones throw FormatException.
            string[] tag_para_str = _ButtonName.Split('|');
            sMainDevice = tag_para_str[0];
            iStartIndex = Convert.ToInt32(tag_para_str[1]);
            iCount = Convert.ToInt32(tag_para_str[2]);

            // Clearing removes anything the markup placed on the canvas, so the canvas holds only
            // the two controls added here.
            main_canvas.Children.Clear();


            stack_button.MouseEnter += stack_button_MouseEnter;
            stack_button.MouseLeave += stack_button_MouseLeave;
            stack_button.Width = 100;
            stack_button.Height = 100;
            // FindResource throws if no style with this key can be found from this control.
            stack_button.Style = (Style)FindResource(_ButtonStyle);
            stack_button.Margin = new Thickness(0, 0, 0, 0);
            stack_button.Tag = _ButtonStyle+"|"+_ButtonName;
            stack_button.IsChecked = false;
            main_canvas.Children.Add(stack_button);

            SyncCheck.Width = 64;
            SyncCheck.Height = 64;
            // The AmbiMode toggle is paired with the AmbiConnect check-box style; every other
            // toggle style uses the Sync style.
            if (_ButtonStyle == "Style_Button_AmbiMode")
            {
                SyncCheck.Style = (Style)FindResource("Style_Button_AmbiConnect");
            }
            else
            {
                SyncCheck.Style = (Style)FindResource("Style_Button_Sync");
            }
            SyncCheck.Margin = new Thickness(18, 127, 0, 0);
            SyncCheck.IsChecked = false;
            main_canvas.Children.Add(SyncCheck);
        }
        public void ModifyTag()
        {
            string[] tag_para_str = ((string)stack_button.Tag).Split('|');
            // Decrements the start index and writes it into the third Tag part, e.g. "S|D|2|5"
            // becomes "S|D|1|5". Only the first four parts are rebuilt, so any further parts are
            // dropped.
            iStartIndex--;
            tag_para_str[2] = iStartIndex.ToString();
            stack_button.Tag = tag_para_str[0]+"|"+ tag_para_str[1] + "|" + tag_para_str[2] + "|" + tag_para_str[3];
        }
        private void stack_button_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void stack_button_MouseEnter(object sender, MouseEventArgs e)
        {
        }
    }
}
