/*
 * Pairs prefix and suffix strings with a SwapDivs flag; first use forces the HmTranslatorUtils
 * unit's initialisation.
 */
using System.Runtime.InteropServices;

namespace HmTranslatorUtils
{
	[StructLayout(LayoutKind.Auto)]
	internal struct TPrefixSuffix
	{
		public string Prefix;
		public string Suffix;
		public bool SwapDivs;
		static TPrefixSuffix()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(HmTranslatorUtils.Units.HmTranslatorUtils).TypeHandle);
		}
	}
}
