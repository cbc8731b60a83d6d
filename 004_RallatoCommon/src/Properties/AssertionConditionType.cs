namespace Rallato.Common.Properties
{
	/// <summary>
	/// Describes dependency between method input and output.
	/// </summary>
	public enum AssertionConditionType
	{
		/// <summary>Output = TRUE if condition TRUE, otherwise null</summary>
		IS_TRUE = 0,
		/// <summary>Output = FALSE if condition TRUE, otherwise null</summary>
		IS_FALSE = 1,
		/// <summary>Output = TRUE if condition is null, otherwise null</summary>
		IS_NULL = 2,
		/// <summary>Output = TRUE if condition is not null, otherwise null</summary>
		IS_NOT_NULL = 3
	}
}
