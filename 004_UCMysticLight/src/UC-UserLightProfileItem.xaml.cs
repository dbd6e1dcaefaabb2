/*
 * Holds one profile-list row and its index, and copies that index onto the row's delete, save and
 * load buttons and its name box.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace UC_Mystic_Light
{
    public partial class UserControl_ProfileItem : UserControl
    {
        public int index = -1;

        public UserControl_ProfileItem()
        {
            InitializeComponent();

            ProfileName.CaretBrush = new SolidColorBrush(Color.FromRgb(160, 160, 160));
        }

        public void SetIndex(int ind)
        {
            index = ind;
            // Each Tag receives the index as text, e.g. 3 becomes "3".
            Button_Delete.Tag = index.ToString();
            Button_Save.Tag = index.ToString();
            Button_Load.Tag = index.ToString();
            ProfileName.Tag = index.ToString();
        }
    }
}
