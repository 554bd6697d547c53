using System;
using NumberUtils;
using Xunit;

namespace eInvoiceViewer.Tests
{
    /// <summary>
    /// The print writes the VAT, the total, the number of places and the weight in words through
    /// DoInt and DoFloat, which spell each three-digit group through NumberToWord.
    /// </summary>
    public class NumberTests
    {
        [Theory]
        [InlineData("1234567", "один миллион двести тридцать четыре тысячи пятьсот шестьдесят семь рублей ")]
        [InlineData("0", "ноль рублей ")]
        [InlineData("5000", "пять тысяч рублей ")]
        [InlineData("1000000", "один миллион рублей ")]
        [InlineData("11", "одиннадцать рублей ")]
        [InlineData("12", "двенадцать рублей ")]
        [InlineData("14", "четырнадцать рублей ")]
        [InlineData("21", "двадцать один рубль ")]
        [InlineData("22", "двадцать два рубля ")]
        [InlineData("24", "двадцать четыре рубля ")]
        [InlineData("2001", "две тысячи один рубль ")]
        public void DoIntSpellsEachGroupWithTheFittingUnit(string value, string expected)
        {
            Assert.Equal(expected, NumberConverions.DoInt(value, true, "рубль", "рубля", "рублей"));
        }

        [Fact]
        public void DoIntSpellsOneAndTwoFemaleWhenAsked()
        {
            Assert.Equal("две тысячи одна тонна ", NumberConverions.DoInt("2001", false, "тонна", "тонны", "тонн"));
            Assert.Equal("триста две тонны ", NumberConverions.DoInt("302", false, "тонна", "тонны", "тонн"));
        }

        [Theory]
        [InlineData("1.5", false, "", "одна целая пять десятых ")]
        [InlineData("2.05", false, "т", "две целые пять сотых т")]
        [InlineData("3", false, "", "три целые ")]
        // The print asks for the weight with male set; the whole part still agrees with "целая".
        [InlineData("21.5", true, "т", "двадцать одна целая пять десятых т")]
        public void DoFloatSpellsTheWholeAndTheFraction(string value, bool male, string unit, string expected)
        {
            Assert.Equal(expected, NumberConverions.DoFloat(value, male, unit));
        }

        [Fact]
        public void DoFloatTakesOnlyADotAsSeparator()
        {
            Assert.Throws<FormatException>(() => NumberConverions.DoFloat("1,5"));
        }
    }
}
