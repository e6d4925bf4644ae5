/*
 * Adds a typed GetFormat<T> that casts the provider's result.
 */
namespace System
{
	internal static class IFormatProviderExtensions
	{
		internal static T GetFormat<T>(this IFormatProvider formatProvider)
		{
			return (T)formatProvider.GetFormat(typeof(T));
		}
	}
}
