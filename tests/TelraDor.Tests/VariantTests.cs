/*
 * Checks, with xUnit facts, how VariantHelper turns variant values into text and booleans,
 * including unassigned and null variants.
 */
using Borland.Vcl;
using Xunit;

namespace TelraDor.Tests
{
    /// <summary>The variant conversions a CSV cell goes through when it is stored and read.</summary>
    public class VariantTests
    {
        [Fact]
        public void ToStringGivesTextOfEachKindAndEmptyForUnassigned()
        {
            Assert.Equal("Tip", VariantHelper.ToString("Tip"));
            // An unassigned variant reads as empty text, while a null variant throws instead.
            Assert.Equal("", VariantHelper.ToString(Borland.Vcl.Units.Variants.Unassigned()));
            Assert.Equal("42", VariantHelper.ToString(42));
            // The expected text is built from the current DecimalSeparator, so it holds under any
            // locale setting.
            Assert.Equal("2" + Borland.Vcl.Units.SysUtils.DecimalSeparator + "5", VariantHelper.ToString(2.5));
        }

        [Fact]
        public void ToBooleanParsesTextAndNumbers()
        {
            Assert.True(VariantHelper.ToBoolean("true"));
            Assert.False(VariantHelper.ToBoolean("False"));
            // Numeric text counts as a number here, so "-1" reads as true.
            Assert.True(VariantHelper.ToBoolean("-1"));
            Assert.False(VariantHelper.ToBoolean(0));
            Assert.False(VariantHelper.ToBoolean(Borland.Vcl.Units.Variants.Unassigned()));
        }

        [Fact]
        public void NullRaisesWhileNullStrictConvertIsOn()
        {
            // ThrowsAny passes for any exception type, whatever class the conversion raises.
            Assert.ThrowsAny<System.Exception>(() => VariantHelper.ToString(Borland.Vcl.Units.Variants.Null()));
            Assert.ThrowsAny<System.Exception>(() => VariantHelper.ToBoolean("maybe"));
        }
    }
}
