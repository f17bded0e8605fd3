// Stand-in for Legalsoft.Truffer's FileComparer: cosine similarity of two texts.
using System;
using System.Collections.Generic;
using System.Text;

namespace Legalsoft.Truffer
{
    public static class FileComparer
    {
        /// <summary>
        /// Cosine similarity (0..1) of the two texts' character frequency vectors. Chinese has no spaces between
        /// words and each character carries meaning, so single characters (letters, digits, CJK ideographs) are
        /// the terms; whitespace and punctuation are left out. Returns 0 when either text has no such character.
        /// </summary>
        public static double SimilarityCos(string text1, string text2)
        {
            Dictionary<Rune, int> a = Frequencies(text1);
            Dictionary<Rune, int> b = Frequencies(text2);
            double dot = 0;
            foreach (KeyValuePair<Rune, int> pair in a)
            {
                int count;
                if (b.TryGetValue(pair.Key, out count))
                {
                    dot += (double)pair.Value * count;
                }
            }
            double norms = Norm(a) * Norm(b);
            return norms == 0 ? 0 : dot / norms;
        }

        private static Dictionary<Rune, int> Frequencies(string text)
        {
            Dictionary<Rune, int> counts = new Dictionary<Rune, int>();
            foreach (Rune rune in text.EnumerateRunes())
            {
                if (!Rune.IsLetterOrDigit(rune))
                {
                    continue;
                }
                Rune term = Rune.ToLowerInvariant(rune);
                int count;
                counts.TryGetValue(term, out count);
                counts[term] = count + 1;
            }
            return counts;
        }

        private static double Norm(Dictionary<Rune, int> counts)
        {
            double sum = 0;
            foreach (int count in counts.Values)
            {
                sum += (double)count * count;
            }
            return Math.Sqrt(sum);
        }
    }
}
