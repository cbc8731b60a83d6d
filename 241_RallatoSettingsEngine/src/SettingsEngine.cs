/*
 * Saves and restores settings for a tree of ISettingEngineAware objects. On save, the root
 * supplies its SettingsArray and the version is stamped into it. Reflection then walks the
 * object's fields and adds each child's array to the root array under a dotted key. Layout types
 * have their non-layout items stripped before the array is written as XML. On load, the file is
 * found, read and its version capped, then the root is applied first and the walk pulls each
 * child's array back by the same keys. Both directions build keys the same way, so a renamed field
 * loses its saved settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Brivino.Logging;

using Rallato.SettingsEngine.Serializers;

namespace Rallato.SettingsEngine
{
    public static class SettingsEngine  
    {
        private enum EWalkChildReason { GenerationOfFile, ApplicationOfSettings };
        private static readonly ILog log = Logging.MakeLogger("SettingsEngine");

        /// <summary>
        /// version number written into settings files and used to cap the version read back from them
        /// </summary>
        internal static int _assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.Major * 10 + Assembly.GetExecutingAssembly().GetName().Version.Minor % 10;

        public static bool GenerateSettingFile(ISettingEngineAware rootObject, string fileBaseName, ESettingFileType eType = ESettingFileType.User, string layoutName = "")
        {
            // A null root writes nothing and returns false.
            bool generated = false;
            if (rootObject != null)
            {
                try
                {
                    List<ISettingEngineAware> parsedElements = new List<ISettingEngineAware>();
                    // Version example: assembly 3.14 gives 3*10 + 14%10 = 34, and 2.5 gives 25.
                    SettingInfo custInfo = new SettingInfo(eType) { FileVersion = _assemblyVersion };

                    string baseFileName = fileBaseName;
                    // A root with nothing to save still gets an array, so the file always holds at
                    // least the version entry.
                    SettingsArray rootArray = rootObject.GetSaveSettings();
                    if (rootArray == null)
                        rootArray = new SettingsArray();

                    // AddVersion adds the entry directly, because AddItem(string, ...) refuses the
                    // reserved version key.
                    rootArray.AddVersion(_assemblyVersion);

                    // The walk starts from the file base name, so a field "grid" of the root is
                    // stored under "Main.grid".
                    WalkChildren(rootObject, rootArray, parsedElements, baseFileName, custInfo, EWalkChildReason.GenerationOfFile);

                    // Items not marked for layouts are removed recursively. Toolbar nodes are kept
                    // whole only for LayoutIncludeToolBarChanges and are converted to their layout
                    // form otherwise.
                    if (custInfo.ECustType.IsLayout())
                        rootArray.RemoveItemsInvalidForLayout(custInfo.ECustType == ESettingFileType.LayoutIncludeToolBarChanges);

                    // Always writes under the new file convention; ApplySettingFile falls back to
                    // the old one when reading.
                    generated = SettingsXMLWriter.Generate(custInfo.GetCustomizeFileName(fileBaseName, layoutName, false), rootArray);
                }
                catch (Exception ex) 
                {
                    // Any failure during collection or writing is logged and reported as false.
                    log.Error("There was an error generating the settings file : ", ex);
                    generated = false;
                }
            }

            return generated;
        }


        public static bool ApplySettingFile(ISettingEngineAware rootObject, string fileBaseName, ESettingFileType eType = ESettingFileType.User, string layoutName = "")
        {
            bool loaded = false;
            if (rootObject != null)
            {
                SettingInfo custInfo = new SettingInfo(eType);
                // Tries the new convention first, then the old one; the two paths differ only for
                // Startup files.
                string fullFilename = custInfo.GetCustomizeFileName(fileBaseName, layoutName, false);
                if (!File.Exists(fullFilename))
                    fullFilename = custInfo.GetCustomizeFileName(fileBaseName, layoutName, true);

                if (File.Exists(fullFilename))
                {
                    try
                    {
                        List<ISettingEngineAware> parsedElements = new List<ISettingEngineAware>();

                        SettingsXMLReader reader = new SettingsXMLReader();
                        var settingsArray = SettingsXMLReader.LoadSettingsFile(fullFilename);

                        // GetVersion yields 0 when the file has no version entry.
                        custInfo.FileVersion = settingsArray.GetVersion();
                        // Example: a file stamped 40 read by assembly version 34 is treated as 34.
                        if (custInfo.FileVersion > _assemblyVersion)
                            custInfo.FileVersion = _assemblyVersion;

                        reader.Close();

                        if (settingsArray != null)
                        {
                            // The root is applied before any child, so children see settings it
                            // has already restored.
                            rootObject.ApplySavedSettings(custInfo, settingsArray);
                            WalkChildren(rootObject, settingsArray, parsedElements, fileBaseName, custInfo, EWalkChildReason.ApplicationOfSettings);
                        }
                        // True even if a child failed, because WalkChildren logs child errors and
                        // carries on.
                        loaded = true;
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error applying settings file " + fullFilename + " : ", ex);
                    }
                }
            }

            return loaded;
        }

        /// <summary>
        /// Child arrays are always stored flat in the root array under dotted keys, as in
        /// "Base.child.grandchild". Each visited node is recorded in parsedElements, so the
        /// Contains check stops cycles.
        /// </summary>
        private static void WalkChildren(ISettingEngineAware node, SettingsArray parrentArray, List<ISettingEngineAware> parsedElements, string key, SettingInfo custInfo, EWalkChildReason eReason)
        {
            if (parsedElements.Contains(node))
                return;
            parsedElements.Add(node);

            // Only fields pass GetSubNodes, never properties, so a child reachable only through a
            // property is not saved.
            foreach (MemberInfo memberInfo in GetSubNodes(node.GetType()))
            {
                // Reads the field's current value; a null field is skipped along with its whole
                // subtree.
                ISettingEngineAware returnNode = (ISettingEngineAware)memberInfo.DeclaringType.InvokeMember(memberInfo.Name,
                    BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField, 
                    null, node, new object[] { });
                // Example: key "Main.grid" and field "toolbar" give "Main.grid.toolbar".
                string childKey = string.Format("{0}.{1}", key, memberInfo.Name);

                if (returnNode != null)
                {
                    switch(eReason)
                    {
                        case EWalkChildReason.GenerationOfFile:
                            // A child with nothing to save gets an empty array, so its key is
                            // still written. Marking it for layouts lets it survive layout
                            // stripping unless it ends up empty.
                            SettingsArray saveSettings = returnNode.GetSaveSettings();
                            if (saveSettings == null)
                                saveSettings = new SettingsArray();

                            if (saveSettings != null)
                                parrentArray.AddItem(childKey, saveSettings, true);

                            break;
                        case EWalkChildReason.ApplicationOfSettings:
                            SettingsArray saved = new SettingsArray();
                            // When the key is missing or its value cannot be cast, this child is
                            // not applied, but its own children are still walked below.
                            if (parrentArray.TryGetItem(childKey, ref saved))
                            {
                                try
                                {
                                    // A child that throws is logged so the remaining children are
                                    // still applied.
                                    returnNode.ApplySavedSettings(custInfo, saved);
                                }
                                catch (Exception ex)
                                {
                                    log.Error("Error applying customization to component : ", ex);
                                }
                            }
                            break;
                    }

                    // Descendants share the same flat root array and extend the dotted key.
                    WalkChildren(returnNode, parrentArray, parsedElements, childKey, custInfo, eReason);
                }
            }
        }

        /// <summary>
        /// finds the fields of the given type that are setting engine aware, these are walked by reflection so that child 
        /// components can save and restore their own settings
        /// </summary>
        /// <param name="t"></param>
        private static MemberInfo[] GetSubNodes(Type t)
        {
            // Instance fields, public and private, whose type passes FindSubNodeDelegate.
            return t.FindMembers(MemberTypes.Field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, FindSubNodeDelegate, null);
        }

        private static Boolean FindSubNodeDelegate(MemberInfo objMemberInfo, Object objSearch)
        {
            // The cast holds because GetSubNodes asks only for fields.
            Type foundType = (objMemberInfo as FieldInfo).FieldType;
            // Only field types whose name starts with "Rallato" are walked; the check is
            // case-insensitive, and framework types are excluded.
            if (typeof(ISettingEngineAware).IsAssignableFrom(foundType) && foundType.ToString().StartsWith("RALLATO", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }
    }
}
