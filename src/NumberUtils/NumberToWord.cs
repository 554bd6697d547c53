using System;
using System.Text;

namespace NumberUtils
{
	/// <summary>
	/// Spells one three-digit group of a number in Russian words, with the unit form that fits it.
	/// </summary>
	public class NumberToWord
	{
		private static string[] hundreds = { "", "сто ", "двести ", "триста ", "четыреста ", "пятьсот ", "шестьсот ", "семьсот ", "восемьсот ", "девятьсот " };
		private static string[] tens = { "", "", "двадцать ", "тридцать ", "сорок ", "пятьдесят ", "шестьдесят ", "семьдесят ", "восемьдесят ", "девяносто " };
		private static string[] teens = { "десять ", "одиннадцать ", "двенадцать ", "тринадцать ", "четырнадцать ", "пятнадцать ", "шестнадцать ", "семнадцать ", "восемнадцать ", "девятнадцать " };
		private static string[] units = { "", "один ", "два ", "три ", "четыре ", "пять ", "шесть ", "семь ", "восемь ", "девять " };

		/// <summary>
		/// Only the lowest three digits of val are spelled, and a group of 0 gives "". The unit is
		/// one for a group ending in 1 but not 11, two for one ending in 2 to 4 but not 12 to 14,
		/// else five. male picks один and два over одна and две. Example: 234 with "тысяча",
		/// "тысячи", "тысяч" and male false gives "двести тридцать четыре тысячи ".
		/// </summary>
		public static string Convert(int val, bool male, string one, string two, string five)
		{
			int group = val % 1000;
			if (group == 0) return "";

			StringBuilder sbVal = new StringBuilder(hundreds[group / 100]);
			int rest = group % 100;
			string unit = five;
			// 10 to 19 are one word and always take the "five" form
			if (rest >= 10 && rest <= 19)
			{
				sbVal.Append(teens[rest - 10]);
			}
			else
			{
				sbVal.Append(tens[rest / 10]);
				int digit = rest % 10;
				if (!male && digit == 1) sbVal.Append("одна ");
				else if (!male && digit == 2) sbVal.Append("две ");
				else sbVal.Append(units[digit]);

				if (digit == 1) unit = one;
				else if (digit >= 2 && digit <= 4) unit = two;
			}
			sbVal.Append(unit + " ");

			return sbVal.ToString();
		}
	}
}
