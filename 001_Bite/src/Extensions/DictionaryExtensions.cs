/*
 * Lookup that returns an empty string for a missing key, and a set that adds or overwrites; a null
 * key throws ArgumentNullException.
 */
using System.Collections.Generic;

namespace Bite.Extensions
{
    public static class DictionaryExtensions
    {
       public static string GetValueByKey(this Dictionary<string, string> dictionary, string key)
        {
            return dictionary.ContainsKey(key) ? dictionary[key] : string.Empty;
        }

        public static void AddOrChangeValue(this Dictionary<string, string> dictionary, string key, string value)
        {
            if (dictionary.ContainsKey(key))
                dictionary[key] = value;
            else
                dictionary.Add(key, value);
        }
    }
}
