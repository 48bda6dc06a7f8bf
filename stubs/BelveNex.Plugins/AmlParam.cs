// Stand-in for the host's AmlParam: a step's named parameters, kept as strings.
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelveNex.Plugins
{
    public class AmlParam : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> mValues = new Dictionary<string, string>();

        public bool Has(string name)
        {
            return mValues.ContainsKey(name);
        }

        public string GetString(string name)
        {
            string value;
            return mValues.TryGetValue(name, out value) ? value : string.Empty;
        }

        public bool GetBoolean(string name)
        {
            return GetBoolean(name, false);
        }

        public bool GetBoolean(string name, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetString(name), out value) ? value : defaultValue;
        }

        /// <summary>The named enum value; a missing or unknown value reads as default(T).</summary>
        public T GetEnum<T>(string name, bool ignoreCase) where T : struct
        {
            T value;
            return Enum.TryParse(GetString(name), ignoreCase, out value) ? value : default(T);
        }

        public void Set(string name, string value)
        {
            mValues[name] = value ?? string.Empty;
        }

        public void Set(string name, bool value)
        {
            Set(name, value.ToString());
        }

        public void Set(string name, Enum value)
        {
            Set(name, value.GetParameter());
        }

        /// <summary>Writes the value; an empty one only when <paramref name="writeEmpty"/> is set.</summary>
        public void Set(string name, string value, bool writeEmpty)
        {
            if (writeEmpty || !string.IsNullOrEmpty(value))
                Set(name, value);
        }

        /// <summary>Writes the value; false only when <paramref name="writeFalse"/> is set.</summary>
        public void Set(string name, bool value, bool writeFalse)
        {
            if (writeFalse || value)
                Set(name, value);
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return mValues.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class AmlParamExtensions
    {
        public static string GetParameter(this Enum value)
        {
            return value.ToString();
        }

        /// <summary>The enum value a parameter names; an empty or unknown one reads as default(T).</summary>
        public static T GetFromParameter<T>(this string parameter) where T : struct
        {
            T value;
            return Enum.TryParse(parameter, true, out value) ? value : default(T);
        }
    }
}
