/*
 * Appends timestamped trace messages to a comma-separated log file next to the executing assembly.
 * The static constructor builds that path and adds the listener to Trace, so logging starts the
 * first time TraceLog is used. Every write override takes one shared lock, prefixes the local long
 * time, appends the category when given, then flushes.
 */
using System;
using System.Reflection;
using System.Diagnostics;


namespace Rallato._3DMemMap.MemMap
{
	public sealed class CustomTextWriterTraceListener:TextWriterTraceListener
	{
		/// <summary>
		/// Static, so all listener instances share one lock and concurrent writes stay whole.
		/// </summary>
		private static object _object = new object();
		public
			CustomTextWriterTraceListener(string file) : base(file) {}
		public
			CustomTextWriterTraceListener(string file, string name) :
			base(file, name) {}
		public override void Write(string message)
		{
			lock(_object)
			{
				message = DateTime.Now.ToLongTimeString()
					+ "," + message;
				base.Write(message);    
				base.Flush();
			}
		}
		public override void WriteLine(string message, string category)
		{
			lock(_object)
			{
				message = DateTime.Now.ToLongTimeString()
					+ "," + message + ","
					+ category;
				base.WriteLine(message);    
				base.Flush();
			}
		}
		public override void Write(string message, string category)
		{
			lock(_object)
			{
				message = DateTime.Now.ToLongTimeString()
					+ "," + message + ","
					+ category;
				base.Write(message);    
				base.Flush();
			}
		}
		public override void WriteLine(string message)
		{
			lock(_object)
			{
				message = DateTime.Now.ToLongTimeString()
					+ "," + message;
				base.WriteLine(message);    
				base.Flush();
			}
		}
	}
	public sealed class TraceLog
	{
		public static CustomTextWriterTraceListener myWriter;
		public TraceLog(){}
		//static ctor to initiate logging
		//used to write to a set debug/retail log
		static TraceLog()
		{
			string exe=Assembly.GetExecutingAssembly().CodeBase;
			exe=exe.Substring(0,exe.LastIndexOf("/")+1)+"log.csv";
			// Removing the scheme leaves a plain path such as "C:/App/log.csv" for the listener to
			// open.
			exe=exe.Replace("file:///","");
			myWriter = new CustomTextWriterTraceListener(exe);
			Trace.Listeners.Add(myWriter);
		}
	}
}
