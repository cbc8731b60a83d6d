/*
 * Loads an object from a XAML resource dictionary, either by explicit path and key or by icon
 * name. It returns null rather than throwing when nothing is found. The string overloads reject
 * blank input and then defer to the Uri overload, which does the loading and lookup.
 */
using System;
using System.Collections;
using System.Windows;

namespace UpdateManager.Shell.Utils
{
    public static class ImageHelper
    {
        public static object GetIconFromResources(string key)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                // Example: key "Home" loads .../Resources/Icons/Home.xaml and looks up the entry
                // "HomeIcon".
                return FromResources("pack://application:,,,/Resources/Icons/" + key + ".xaml", key + "Icon");
            }

            return null;
        }

        public static object FromResources(string path, string key)
        {

            if (!string.IsNullOrWhiteSpace(path))
            {

                return FromResources(new Uri(path), key);
            }

            return null;
        }

        public static object FromResources(Uri path, string key)
        {

            try
            {

                // Setting Source loads the dictionary immediately. A missing or malformed file
                // throws and lands in the catch, which logs the error and returns null.
                var rd = new ResourceDictionary { Source = path };

                if (!string.IsNullOrWhiteSpace(key))
                {

                    // A key absent from the dictionary yields null instead of an exception.
                    return rd.Contains(key) ? rd[key] : null;
                }

                // load the first resource from dictionary 
                foreach (DictionaryEntry i in rd)
                {

                    // With a blank key, the first entry the dictionary enumerates is returned. An
                    // empty dictionary falls through to null.
                    return i.Value;
                }
            }
            catch (Exception ex)
            {
                Core.Logging.LogExt.ErrorLog(Core.Logging.LogManager.Inst, "Image Helper:can not find resources - " + ex.Message);
                return null;
            }

            return null;
        }
    }
}
