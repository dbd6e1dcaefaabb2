using System.Collections.Generic;
using System.Web.Script.Serialization;
using Microsoft.Win32;

namespace MLModule
{
    /// <summary>
    /// The LED parts. The LED service that fills List_PartItem is not here, so the list starts
    /// empty; SaveData and LoadData keep it as JSON in the value LED\List_PartItem under the
    /// AmbientLink root (CRegistry).
    /// </summary>
    public static class CLEDParser
    {
        private const string Data_Key = "LED";
        private const string Data_Value = "List_PartItem";

        public static List<PartItem> List_PartItem = new List<PartItem>();

        /// <summary>
        /// Writes List_PartItem as JSON. Every caller passes true; the LED service that acted on
        /// the flag is not here, so the list is written either way.
        /// </summary>
        public static void SaveData(bool bNotify)
        {
            CRegistry.SetKeyValue(Data_Key, Data_Value, new JavaScriptSerializer().Serialize(List_PartItem), RegistryValueKind.String);
        }

        /// <summary>Replaces the parts with the saved ones; with nothing saved the list stays as it is.</summary>
        public static void LoadData()
        {
            string json = CRegistry.GetKeyValue(Data_Key, Data_Value);
            if (json == "")
                return;

            List<PartItem> parts = new JavaScriptSerializer().Deserialize<List<PartItem>>(json);
            List_PartItem.Clear();
            List_PartItem.AddRange(parts);
        }

        /// <summary>Sets the sync status of the part with this MainDevice and Index, and saves the list.</summary>
        public static void SetSubSyncStatus(string mainDevice, int status, int index)
        {
            PartItem part = List_PartItem.Find(x => x.MainDevice == mainDevice && x.Index == index);
            if (part == null)
                return;

            part.SyncStatus = status;
            SaveData(true);
        }

        /// <summary>
        /// The position in List_PartItem of the first part whose MainDevice is this PnP id
        /// ("VID_xxxx&amp;PID_xxxx"), or -1. Every action only looks the id up.
        /// </summary>
        public static int VerifySupportDevice(EnumDeviceAction action, string pnpDeviceID)
        {
            return List_PartItem.FindIndex(x => x.MainDevice == pnpDeviceID);
        }
    }
}
