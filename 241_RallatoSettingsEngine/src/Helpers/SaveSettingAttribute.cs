using System;

namespace Rallato.SettingsEngine.Helpers
{
	/// <summary>
	/// <para>Attribute to use on properties when you wish to
	/// save values. Properties can be Read and not saved, or saved</para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class SaveSettingAttribute:Attribute
	{
		/// <summary>
		/// A marker with no members; only its presence on a property matters.
		/// </summary>
		public SaveSettingAttribute()		{	}
	}
}
