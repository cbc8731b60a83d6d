using System;
using System.ComponentModel;
using System.Reflection;

namespace Rallato.Common.eDexEntities
{
	public static class EnumHelpers
	{
		/// <summary>
		/// Returns the [Description] text when the member has one and the member name otherwise.
		/// The value must match a single named member. Otherwise GetField returns null and the
		/// attribute lookup throws.
		/// </summary>
		public static string GetDescription(this Enum currentEnum)
		{
			string desc = string.Empty;

			DescriptionAttribute descAttribute
				= (DescriptionAttribute)Attribute.GetCustomAttribute(currentEnum.GetType().GetField(currentEnum.ToString()), typeof(DescriptionAttribute));
			if (descAttribute != null)
			{
				desc = descAttribute.Description;
			}
			else
			{
				desc = currentEnum.ToString();
			}

			return desc;
		}
	}
}
