using System;
using System.Collections.Generic;
using System.Reflection;

namespace MILELOR.Common
{
    public class ReflectionHelper
    {
        /// <summary>
        /// The public properties' names and values as strings; a null value stays null.
        /// </summary>
        public static Dictionary<String, String> ToDictionary(object obj)
        {
            var dictionary = new Dictionary<String, String>();
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = property.GetValue(obj, null);
                dictionary.Add(property.Name, value == null ? null : value.ToString());
            }
            return dictionary;
        }
    }
}
