using System;
using Microsoft.Win32;

namespace MLModule
{
    /// <summary>
    /// Values under HKLM\SOFTWARE[\Wow6432Node]\PELRAVEL\AmbientLink\&lt;subKey&gt;, the root that the
    /// back end's registry watchers watch.
    /// </summary>
    public static class CRegistry
    {
        private static string Project_Name = "AmbientLink";

        public static string PELRAVEL_Project_Path => Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\PELRAVEL\" + Project_Name : @"SOFTWARE\PELRAVEL\" + Project_Name;

        private static string KeyPath(string subKey)
        {
            return string.IsNullOrEmpty(subKey) ? PELRAVEL_Project_Path : PELRAVEL_Project_Path + @"\" + subKey;
        }

        /// <summary>Creates the key when missing. False when the registry refuses.</summary>
        public static bool SetKeyValue(string subKey, string valueName, object value, RegistryValueKind kind)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath(subKey)))
                {
                    key.SetValue(valueName, value, kind);
                    // Saved at once: on Mono, closing the key can drop values not yet saved.
                    key.Flush();
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>The value as text; "" when the key or value is absent or cannot be read.</summary>
        public static string GetKeyValue(string subKey, string valueName)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath(subKey)))
                    return key == null ? "" : key.GetValue(valueName, "").ToString();
            }
            catch
            {
                return "";
            }
        }
    }
}
