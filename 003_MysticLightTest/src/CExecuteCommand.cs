/*
 * Maps command names passed in by the main control to actions; "Reboot" is matched but does
 * nothing, and any other name is ignored.
 */
using System.Windows;
using System.Windows.Controls;


namespace MysticLight_Test
{
    public class CExecuteCommand
    {
        internal void Command(string _ExecuteCommand)
        {
            switch (_ExecuteCommand)
            {
                case "Reboot":

                    break;
            }
        }
    }
}
