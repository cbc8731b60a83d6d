using System;
namespace Rallato.Persist
{
	// persist custom attributes for formatting
	public sealed class FormatAsZipAttribute : Attribute
	{
		public FormatAsZipAttribute( )
		{
		}
	}


	// persist custom attributes for formatting
	public sealed class FormatAsSsnAttribute : Attribute
	{
		public FormatAsSsnAttribute( )
		{
		}
	}
}
