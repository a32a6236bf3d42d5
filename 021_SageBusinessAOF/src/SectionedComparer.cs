using System;
using System.Collections;
using System.Collections.Generic;

namespace Sage.Business.AOF
{
	/// <summary>
	/// Orders sectioned codes (such as 10-200-3) section by section: sections are split at any
	/// character that is no letter, digit or space, and two all-digit sections compare as numbers,
	/// others as text ignoring case. With a section length, a value without separators is cut into
	/// sections of that many characters.
	/// </summary>
	public class SectionedComparer : IComparer
	{
		private readonly int _sectionLength;

		public SectionedComparer()
		{
		}

		public SectionedComparer(int sectionLength)
		{
			_sectionLength = sectionLength;
		}

		public int Compare(object x, object y)
		{
			List<string> left = Sections(x);
			List<string> right = Sections(y);
			for (int i = 0; i < left.Count && i < right.Count; i++)
			{
				int result = CompareSection(left[i], right[i]);
				if (result != 0)
					return result;
			}
			return left.Count.CompareTo(right.Count);
		}

		private List<string> Sections(object value)
		{
			List<string> sections = new List<string>();
			string text = (value == null || value == DBNull.Value) ? "" : Convert.ToString(value);
			int start = 0;
			for (int i = 0; i <= text.Length; i++)
			{
				if (i == text.Length || !(char.IsLetterOrDigit(text[i]) || text[i] == ' '))
				{
					sections.Add(text.Substring(start, i - start).Trim());
					start = i + 1;
				}
			}
			if (sections.Count == 1 && _sectionLength > 0 && text.Length > _sectionLength)
			{
				sections.Clear();
				for (int i = 0; i < text.Length; i += _sectionLength)
					sections.Add(text.Substring(i, Math.Min(_sectionLength, text.Length - i)).Trim());
			}
			return sections;
		}

		private static int CompareSection(string left, string right)
		{
			if (IsNumber(left) && IsNumber(right))
			{
				left = left.TrimStart('0');
				right = right.TrimStart('0');
				if (left.Length != right.Length)
					return left.Length.CompareTo(right.Length);
				return string.CompareOrdinal(left, right);
			}
			return string.Compare(left, right, StringComparison.OrdinalIgnoreCase);
		}

		private static bool IsNumber(string text)
		{
			if (text.Length == 0)
				return false;
			foreach (char c in text)
			{
				if (!char.IsDigit(c))
					return false;
			}
			return true;
		}
	}
}
