/*
 * Loads XAML resource dictionaries by URI and returns one entry from them, as used for the
 * severity icons. Load failures are logged and return null.
 */
using System;
using System.Windows;
using UpdateManager.Core.Logging;

namespace UpdateManager.Notification.Shell.Utils
{
  public static class ImageHelper
  {
    public static object FromResources(string path, string key)
    {
      if (string.IsNullOrWhiteSpace(path))
      {
        return null;
      }
      // The Uri constructor runs before the try below, so a malformed path throws to the caller
      // instead of returning null.
      return FromResources(new Uri(path), key);
    }

    public static object GetIconFromResources(string key)
    {
      if (string.IsNullOrWhiteSpace(key))
      {
        return null;
      }
      // Example: key "Critical" loads /Resources/Icons/Critical.xaml from the application package
      // and returns its "CriticalIcon" entry.
      return FromResources(new Uri("pack://application:,,,/Resources/Icons/" + key + ".xaml"), key + "Icon");
    }

    public static object FromResources(Uri path, string key)
    {
      try
      {
        ResourceDictionary resourceDictionary = new ResourceDictionary
        {
          Source = path
        };
        if (!string.IsNullOrWhiteSpace(key))
        {
          if (!resourceDictionary.Contains(key))
          {
            return null;
          }
          return resourceDictionary[key];
        }
        // With no key, returns the first entry the dictionary enumerates, or null when the
        // dictionary is empty.
        foreach (System.Collections.DictionaryEntry entry in resourceDictionary)
        {
          return entry.Value;
        }
      }
      catch (Exception ex)
      {
        LogExt.ErrorLog(LogManager.Inst, "Image Helper:can not find resources - " + ex.Message);
        return null;
      }
      return null;
    }
  }
}
