// Stand-in for the ArabicSupport plug-in (no package serves it): joins Arabic letters into their
// contextual presentation forms (lam-alef ligatures too) and lays each line out right to left for
// a left-to-right renderer, keeping numbers and Latin runs in reading order.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		// Forms per letter from U+0621 to U+064A (0: not a joining letter); presentation forms follow
		// one another from U+FE80 in this order: isolated, final, initial, medial.
		const string Forms = "122224242444442222444444440000004444444224";
		static readonly Dictionary<char, int> first = new Dictionary<char, int>();

		static ArabicFixer()
		{
			int form = 0xFE80;
			for (int i = 0; i < Forms.Length; i++)
			{
				first[(char)(0x0621 + i)] = form;
				form += Forms[i] - '0';
			}
		}

		static int Count(char c) { return c == '\u0640' ? 4 : first.ContainsKey(c) ? Forms[c - 0x0621] - '0' : 0; }
		static bool Tashkeel(char c) { return (c >= '\u064B' && c <= '\u0652') || c == '\u0670'; }

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			string[] lines = str.Split('\n');
			for (int i = 0; i < lines.Length; i++) lines[i] = FixLine(lines[i], showTashkeel, useHinduNumbers);
			return string.Join("\n", lines);
		}

		static string FixLine(string line, bool showTashkeel, bool useHinduNumbers)
		{
			List<char> letters = new List<char>();
			foreach (char c in line)
				if (showTashkeel || !Tashkeel(c)) letters.Add(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x0660) : c);

			StringBuilder shaped = new StringBuilder();
			for (int i = 0; i < letters.Count; i++)
			{
				char c = letters[i];
				int count = Count(c);
				if (count == 0 || c == '\u0640') { shaped.Append(c); continue; }
				char before = Neighbour(letters, i, -1);
				char after = Neighbour(letters, i, 1);
				bool joinsBefore = Count(before) == 4;
				int next = letters.IndexOf(after, i + 1);
				if (c == '\u0644' && "\u0622\u0623\u0625\u0627".IndexOf(after) >= 0)
				{
					letters[i] = (char)(0xFEF5 + 2 * "\u0622\u0623\u0625\u0627".IndexOf(after) + (joinsBefore ? 1 : 0));
					letters.RemoveAt(next);
					shaped.Append(letters[i]);
					continue;
				}
				bool joinsAfter = count == 4 && Count(after) >= 2;
				int offset = joinsBefore && joinsAfter ? 3 : joinsBefore ? 1 : joinsAfter ? 2 : 0;
				shaped.Append((char)(first[c] + (count == 1 ? 0 : offset)));
			}
			return RightToLeft(shaped.ToString());
		}

		static char Neighbour(List<char> letters, int i, int step)
		{
			for (i += step; i >= 0 && i < letters.Count; i += step)
				if (!Tashkeel(letters[i])) return letters[i];
			return ' ';
		}

		/// <summary>Reverses the line, then turns runs of digits and Latin letters back round.</summary>
		static string RightToLeft(string line)
		{
			char[] chars = line.ToCharArray();
			System.Array.Reverse(chars);
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < chars.Length; i++)
			{
				int end = i;
				while (end < chars.Length && LeftToRight(chars[end])) end++;
				if (end == i) { result.Append(chars[i]); continue; }
				for (int j = end - 1; j >= i; j--) result.Append(chars[j]);
				i = end - 1;
			}
			return result.ToString();
		}

		static bool LeftToRight(char c) { return c < 128 ? char.IsLetterOrDigit(c) : c >= '\u0660' && c <= '\u0669'; }
	}
}
