/*
 * Attribute for properties only that names a theme property; the parameterless form leaves the
 * name null.
 */
using System;

namespace Report.Common.Services {
	[AttributeUsage(AttributeTargets.Property)]
	public class ThemePropertyAttribute : Attribute {
		public ThemePropertyAttribute() : this(null) {
		}

		public ThemePropertyAttribute(string themePropertyName) {
			ThemePropertyName = themePropertyName;
		}

		public string ThemePropertyName { get; set; }
	}
}
