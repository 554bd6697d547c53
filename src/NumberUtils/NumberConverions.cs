using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Interop;

namespace NumberUtils
{
	public class NumberConverions
	{
		/// <summary>
		/// Spells an integer string in words, with unit1/unit2/unit5 as the forms for one, a few
		/// and many. Throws FormatException on non-numeric input and OverflowException past int
		/// range.
		/// </summary>
		public static string DoInt(string val, bool male, string unit1 = "", string unit2 = "", string unit5 = "")
		{
			// конвертируем целочисленное значение
			int nVal = int.Parse(val);

			StringBuilder sbVal = new StringBuilder();
			// Zero gets the word up front; the 1000 test below then still appends the unit5 form.
			if (nVal == 0) sbVal.Append("ноль ");

			// A value whose lowest three digits are zero, such as 5000, gets only the unit word
			// here and its number words come from the thousands group.
			if (nVal % 1000 != 0)
			{
				sbVal.Append(NumberToWord.Convert(nVal, male, unit1, unit2, unit5));
			}
			else
			{
				// выводим меру количества из параметра для целых тысяч
				sbVal.Append(unit5 + " ");
			}

			// заполняем число тысяч
			nVal /= 1000;
			// Each division drops one three-digit group, and the words are prepended so groups
			// come out from largest to smallest. For 1234567: "один миллион", then "двести
			// тридцать четыре тысячи", then the last group with its unit.
			sbVal.Insert(0, NumberToWord.Convert(nVal, false, "тысяча", "тысячи", "тысяч"));

			// заполняем число миллионов
			nVal /= 1000;
			sbVal.Insert(0, NumberToWord.Convert(nVal, true, "миллион", "миллиона", "миллионов"));

			// заполняем число миллиардов
			nVal /= 1000;
			sbVal.Insert(0, NumberToWord.Convert(nVal, true, "миллиард", "миллиарда", "миллиардов"));

			// заполняем число триллионов
			nVal /= 1000;
			// With int input the value is already zero by this point, so this group adds nothing.
			sbVal.Insert(0, NumberToWord.Convert(nVal, true, "триллион", "триллиона", "триллионов"));

			return sbVal.ToString();
		}

		/// <summary>
		/// Splits on '.' only, so a comma as decimal separator makes int.Parse throw. The fraction
		/// is named by its digit count: "05" is read as five hundredths. male changes nothing: the
		/// whole part always agrees with the feminine "целая".
		/// </summary>
		public static string DoFloat(string val, bool male = false, string unit = "")
		{
			// определяем положение десятичной точки (обычно, точка)
			string[] parts = val.Split('.');

			string subVal = parts.Length > 1 ? parts[1] : "";

			StringBuilder sbVal = new StringBuilder();
			// конвертируем целую часть в сумму прописью
			sbVal.Append(DoInt(parts[0], false, "целая", "целые", "целых"));

			// Fractions longer than six digits get no words at all.
			switch (subVal.Length)
			{
				case 1: sbVal.Append(DoInt(subVal, false, "десятая", "десятых", "десятых")); break;
				case 2: sbVal.Append(DoInt(subVal, false, "сотая", "сотых", "сотых")); break; // Не корректен для целой части, имеющей одну значащую цифру: 1.10 рублей, рубля, рублей и т.д.
				case 3: sbVal.Append(DoInt(subVal, false, "тысячная", "тысячных", "тысячных")); break;
				case 4: sbVal.Append(DoInt(subVal, false, "десятитысячная", "десятитысячных", "десятитысячных")); break;
				case 5: sbVal.Append(DoInt(subVal, false, "стотысячная", "стотысячных", "стотысячных")); break;
				case 6: sbVal.Append(DoInt(subVal, false, "миллионная", "миллионных", "миллионных")); break;
			}

			// выводим меры количества
			sbVal.Append(unit);

			return sbVal.ToString();
		}
	}
}
