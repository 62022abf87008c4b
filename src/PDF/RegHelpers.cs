/*
 * Reads and writes one named value under a subkey of a given registry root; Coolv passes the
 * current-user hive.
 */
using System;
using Microsoft.Win32;

namespace PDF
{
   internal class RegHelpers
    {
        public static object GetRegistryData(RegistryKey root,string subkey, string name)
        {
            object returnValue = null;
            // Opened read-only; a missing subkey returns null, and so does a missing value from
            // GetValue.
            RegistryKey timeStampKey = root.OpenSubKey(subkey, false);
            if (timeStampKey != null)
            {
                returnValue = timeStampKey.GetValue(name);
            }
            return returnValue;
        }
        
        public static void SetRegistryData(RegistryKey root,string subkey, string name, Object value)
        { 
            // CreateSubKey opens the subkey for writing or creates the whole path, so the first
            // write needs no prior setup; a byte array value is stored as binary.
            root.CreateSubKey(subkey).SetValue(name, value);
        }
    }
}
