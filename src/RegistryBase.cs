/*
 * Keeps an application's settings as registry values under one key, BaseKeyPath, or under
 * BaseKeyPath\subKey; in HKEY_CURRENT_USER when IsSpecificToUser, else in HKEY_LOCAL_MACHINE.
 * The getters return their default where the key or the value is missing. SetValue stores an int
 * as a number and other values as their text, so a bool reads back from "True" or "False".
 */
using System;
using Microsoft.Win32;

namespace CsLib
{
    public abstract class RegistryBase
    {
        public abstract string BaseKeyPath { get; }

        public bool IsSpecificToUser { get; set; }

        private RegistryKey Hive
        {
            get { return IsSpecificToUser ? Registry.CurrentUser : Registry.LocalMachine; }
        }

        private string PathOf(string subKey)
        {
            return string.IsNullOrEmpty(subKey) ? BaseKeyPath : BaseKeyPath + @"\" + subKey;
        }

        public void EnsureBaseKeyPathExists()
        {
            EnsureExists(null);
        }

        public void EnsureExists(string subKey)
        {
            Hive.CreateSubKey(PathOf(subKey)).Close();
        }

        /// <summary>
        /// A null subKey asks about the base key itself.
        /// </summary>
        public bool IsKeyPresentUnderBasePath(string subKey)
        {
            using (RegistryKey key = Hive.OpenSubKey(PathOf(subKey)))
            {
                return key != null;
            }
        }

        private object GetValue(string name, string subKey)
        {
            using (RegistryKey key = Hive.OpenSubKey(PathOf(subKey)))
            {
                return key == null ? null : key.GetValue(name);
            }
        }

        public string GetString(string name, string defaultValue, string subKey = null)
        {
            object value = GetValue(name, subKey);
            return value == null ? defaultValue : value.ToString();
        }

        public int GetInteger(string name, int defaultValue, string subKey = null)
        {
            object value = GetValue(name, subKey);
            return value == null ? defaultValue : Convert.ToInt32(value);
        }

        public long GetInt64(string name, long defaultValue, string subKey)
        {
            object value = GetValue(name, subKey);
            return value == null ? defaultValue : Convert.ToInt64(value);
        }

        public bool GetBoolean(string name, bool defaultValue = false, string subKey = null)
        {
            object value = GetValue(name, subKey);
            return value == null ? defaultValue : Convert.ToBoolean(value);
        }

        /// <summary>
        /// Where the value is missing or not an integer, writes the default as an integer.
        /// </summary>
        public int GetAndEnsureIsInteger(string name, int defaultValue, string subKey)
        {
            object value = GetValue(name, subKey);
            if (value is int)
            {
                return (int)value;
            }
            SetValue(name, defaultValue, subKey);
            return defaultValue;
        }

        public void SetValue(string name, object value, string subKey = null)
        {
            using (RegistryKey key = Hive.CreateSubKey(PathOf(subKey)))
            {
                key.SetValue(name, value);
            }
        }

        public void DeleteValue(string name, string subKey)
        {
            using (RegistryKey key = Hive.OpenSubKey(PathOf(subKey), true))
            {
                if (key != null)
                {
                    key.DeleteValue(name, false);
                }
            }
        }
    }
}
