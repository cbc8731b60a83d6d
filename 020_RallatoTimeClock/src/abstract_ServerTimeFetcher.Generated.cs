using System;
using Rallato.Shared.Legacy;

namespace Rallato.TimeClock
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("GenerateAbstractClasses.xsl", "1.0")]
	public abstract class ServerTimeFetcher
	{
		public static DateTime ServerTime
		{
			get
			{
				var time = DateTime.Now;
				try
				{
					time = new Persist.Core.Manager().CreateConnection().GetServerTime();
				}
				catch (Exception ex)
				{
					Console.WriteLine("Error getting server time defaulting to workstation time :{0}", ex.Message);
				}
				return time;
			}
		}
	}
}
