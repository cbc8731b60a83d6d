using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Rallato.Chart
{
	/// <summary>
	/// Makes an object of a type that an assembly file holds, found by the interface it implements
	/// (as the chart loads its 3D engine from Rallato.Chart.Engine3D.dll beside it).
	/// </summary>
	internal static class InstanceCreator
	{
		/// <summary>
		/// A new object of the first public class of the assembly that implements the interface named
		/// (its full name), made with the constructor that takes the arguments; null when the file or
		/// such a class is not there.
		/// </summary>
		public static object CreateObjectInstance(string interfaceName, string assemblyPath, object[] args)
		{
			if (!File.Exists(assemblyPath))
				return null;
			Assembly assembly = Assembly.LoadFrom(assemblyPath);
			Type type = assembly.GetExportedTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.GetInterfaces().Any(i => i.FullName == interfaceName));
			return type == null ? null : Activator.CreateInstance(type, args);
		}
	}
}
