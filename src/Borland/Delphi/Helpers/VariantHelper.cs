namespace Borland.Delphi.Helpers
{
	/// <summary>
	/// Extension helpers for code that holds a variant as a plain object.
	/// </summary>
	public static class VariantHelper
	{
		/// <summary>
		/// Unboxes the variant as T. The caller has already checked the variant's type code, so
		/// the value is exactly a T; anything else raises InvalidCastException.
		/// </summary>
		public static T As<T>(this object AValue)
		{
			return (T)AValue;
		}
	}
}
