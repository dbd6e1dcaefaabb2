/*
 * Holds one lighting group: a name, a style number, a colour, two parameters, and a list of device
 * numbers in which AddDevice keeps each number at most once.
 */
using System.Collections.Generic;

namespace MysticLight_AllDevice
{
    class StyleGroup
    {
        //public
        public string GroupName = "";
        public int CurrentStyle = 0;

        public List<int> DeviceNumbers = new List<int>();

        public byte R = 0;
        public byte G = 0;
        public byte B = 0;

        //private
        private int Param1 = 0;
        private int Param2 = 0;

        public StyleGroup()
        {

        }

        public StyleGroup(List<int> _DeviceNumbers,string _GroupName="" ,int _CurrentStyle = 0, byte _R = 0, byte _G = 0, byte _B = 0,int _Param1=0,int _Param2=0)
        {
            GroupName = _GroupName;
            CurrentStyle = _CurrentStyle;
            // Stores the caller's list itself, not a copy, so a change made by either side is seen
            // by both. A null list makes AddDevice and RemoveDevice throw.
            DeviceNumbers = _DeviceNumbers;
            R = _R;
            G = _G;
            B = _B;
            Param1 = _Param1;
            Param2 = _Param2;
        }
        /// <summary>
        /// Returns true when the number was added and false when it was already present.
        /// </summary>
        public bool AddDevice(int DeviceNumber)
        {
            if (DeviceNumbers.IndexOf(DeviceNumber) < 0)
            {
                DeviceNumbers.Add(DeviceNumber);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns false when the number is absent. Otherwise it removes the first occurrence and
        /// returns true.
        /// </summary>
        public bool RemoveDevice(int DeviceNumber)
        {
            if (DeviceNumbers.IndexOf(DeviceNumber) >= 0)
            {
                DeviceNumbers.Remove(DeviceNumber);
                return true;
            }
            else
                return false;
        }
    }
}
