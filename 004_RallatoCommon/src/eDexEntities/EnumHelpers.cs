using System;
using System.ComponentModel;
using System.Reflection;

namespace Rallato.Common.eDexEntities
{
	public static class EnumHelpers
	{
		/// <summary>
		/// Returns the [Description] text when the member has one and the member name otherwise.
		/// A value with no single named member, such as a combined flags value, has no field and
		/// also gives its name.
		/// </summary>
		public static string GetDescription(this Enum currentEnum)
		{
			string desc = string.Empty;

			FieldInfo field = currentEnum.GetType().GetField(currentEnum.ToString());
			DescriptionAttribute descAttribute
				= field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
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
