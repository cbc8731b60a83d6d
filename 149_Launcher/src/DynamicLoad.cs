/*
 * Runs static methods from helper assemblies in the launcher's folder, creating a temporary
 * AppDomain for each call and unloading it afterwards. Each public wrapper passes an assembly file
 * name, class name, method name, arguments and, in most cases, parameter types to the private
 * dispatcher. The dispatcher builds the full path, creates the domain, finds the method by
 * reflection and invokes it. Failures do not propagate: the dispatcher returns null, and the
 * wrappers turn that into a default, null or false result.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.Policy;
using System.Reflection;
using System.Security;
using System.Security.Permissions;

namespace Launcher
{
    class DynamicLoad
    {

        /// <summary>
        /// Returns the invoked method's result, or null when anything fails. When functionTypes is
        /// given it picks an overload; when it is null the method is looked up by name alone.
        /// Errors after the domain exists are written to the console and the domain is still
        /// unloaded. Earlier errors, such as an unreadable assembly file, are shown in an error
        /// dialog.
        /// </summary>
        private static object DynamicLoadAndCallStaticMethod(String loadAssemblyName, String fullyQualifiedClassName, String functionName, Object[] functionArgs, Type[] functionTypes = null)
        {
            object retval = null;
            try
            {

                // The assembly name must be a bare file name, because it is appended to the folder
                // path, which already ends in a backslash.
                loadAssemblyName = GetPelneroDirectory() + loadAssemblyName;

                AppDomain dynoDomain = LoadDomain(loadAssemblyName);

                if (dynoDomain != null)
                {
                    try
                    {
                        // The assembly's name is read from the file's metadata, and the class is
                        // instantiated inside the new domain. The resulting object's type is then
                        // used only to find the method.
                        Object desc = dynoDomain.CreateInstanceAndUnwrap(AssemblyName.GetAssemblyName(loadAssemblyName).Name,
                              fullyQualifiedClassName);

                       MethodInfo funcCall = (functionTypes == null) ? desc.GetType().GetMethod(functionName) : desc.GetType().GetMethod(functionName, functionTypes);
                        
                        if (funcCall.ReturnType != null)
                        {
                            retval = funcCall.Invoke(null, functionArgs);
                        }
                        else
                        {
                            funcCall.Invoke(null, functionArgs);
                        }

                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error implementing dynamic call : " + e.Message);
                    }
                    // Runs after both a successful call and a caught failure, so each dispatched
                    // call tears down its own domain.
                    UnloadDomain(dynoDomain);
                }

            }
            catch (Exception eME)
            {
                MessageBox.Show(eME.Message, "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            return retval;
        }

        /// <summary>
        /// Returns null when domain creation throws, and the dispatcher then skips the call.
        /// </summary>
        private static AppDomain LoadDomain(string assemblyFileName)
        {
            AppDomain domain = null;

            try
            {
                AppDomainSetup domainSetup = new AppDomainSetup();
                domainSetup.ApplicationBase = GetPelneroDirectory();
                domainSetup.PrivateBinPath = GetPelneroDirectory();
                // The new domain receives the current domain's trust, and its base and probing
                // path point at the launcher's folder.
                // Mono does not implement reading ApplicationTrust; the domain then keeps its default trust.
                try { domainSetup.ApplicationTrust = AppDomain.CurrentDomain.ApplicationTrust; } catch (NotImplementedException) { }

                // The domain takes the file name without its extension, so
                // "Rallato.Shared.NonDB.dll" gives a domain named "Rallato.Shared.NonDB".
                domain = AppDomain.CreateDomain(Path.GetFileNameWithoutExtension(assemblyFileName), null, domainSetup);
            }
            catch
            {
                UnloadDomain(domain);
            }

            return domain;
        }

        private static void UnloadDomain(AppDomain domain)
        {
            if (domain != null)
				System.AppDomain.Unload(domain); 
            domain = null;
        }



        /// <summary>
        /// Returns the executing assembly's folder with a trailing backslash, adding one when it is
        /// missing, so file names can be appended directly.
        /// </summary>
        private static String GetPelneroDirectory()
        {
            String retPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (retPath[retPath.Length - 1] !=  '\\')
            {
                retPath = retPath + "\\";
            }
            return retPath;
        }


        /**
        /// ***********************************************************************************************
        ///  NOTE:  All Functions defined below are only for GUI access to Nondb and Legacy Every Function 
        ///         needs routed and accessed like this non NDB one below.  
        /// ***********************************************************************************************
        **/
        public static int GetAppSettingsInt(String category, String key, uint defaultValue)
        {
            // A failed call yields null, which falls back to defaultValue. The uint is then cast
            // to int unchecked, so values above int.MaxValue wrap to negatives; for example,
            // 4294967295 gives -1.
            int retVal = (int)((uint?)DynamicLoadAndCallStaticMethod("Rallato.Shared.NonDB.dll", "Rallato.Shared.Nondb.RegFuncs", "GetAppSettingsInt",
                new Object[] { category, key, defaultValue }, new System.Type[] {typeof(String), typeof(String), typeof(uint) }) ?? defaultValue);

            return retVal;
        }


        public static String GetAppSettingsString(String category, String key, String defaultValue)
        {
            // Returns null, not defaultValue, when the call fails.
            String retVal = (String)DynamicLoadAndCallStaticMethod("Rallato.Shared.NonDB.dll", "Rallato.Shared.Nondb.RegFuncs", "GetAppSettingsString",
                new Object[] { category, key, defaultValue }, new Type[] { typeof(String), typeof(String), typeof(String)});

            return retVal;

        }


        public static void WriteAppSettings(String category, String key, Object value)
        {
           DynamicLoadAndCallStaticMethod("Rallato.Shared.NonDB.dll", "Rallato.Shared.Nondb.RegFuncs", "WriteAppSettings",
                new Object[] { category, key, value }, new Type[] {typeof(String), typeof(String), typeof(Object)});
        }


        public static String GetPelneroExePath()
        {
            // With no arguments and no parameter types, the method is found by name alone.
            String retVal = (String)DynamicLoadAndCallStaticMethod("Rallato.Shared.NonDB.dll", "Rallato.Shared.Nondb.RegFuncs", "GetPelneroExePath", null);

            return retVal;

        }


        public static void LaunchPelneroApp(String appName, String args)
        {
            DynamicLoadAndCallStaticMethod("Rallato.Shared.NonDB.dll", "Rallato.Shared.Nondb.RallatoLauncherFuncs", "LaunchPelneroApp",
                new Object[] { appName, args }, new Type[] {typeof(String), typeof(String)});
        }

        /// <summary>
        /// Launches the app with an empty argument string.
        /// </summary>
        public static void LaunchPelneroApp(String appName)
        {
            DynamicLoad.LaunchPelneroApp(appName, "");
        }

			
			public static void CreateRecallDisplay(IntPtr thisHandle)
        {
            // The second argument is always passed as zero.
            DynamicLoadAndCallStaticMethod("Rallato.Shared.Legacy.dll", "Rallato.Shared.Legacy.LegacyFuncs", "CreateRecallDisplay", new Object[] { thisHandle, 0 }, new System.Type[] { typeof(IntPtr), typeof(int) });
        }

        public static bool InitRallato32StandardCalling()
        {
            // A failed call or a null result is treated as false.
            return ((bool?)DynamicLoadAndCallStaticMethod("Rallato.Shared.Legacy.dll", "Rallato.Shared.Legacy.LegacyFuncs", "InitRallato32StandardCalling", null, null)) ?? false;
        }
       
    }
}
