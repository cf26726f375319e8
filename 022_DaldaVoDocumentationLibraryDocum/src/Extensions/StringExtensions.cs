/*
 * Adds invisible line-break points to text so that rendered text can wrap: soft hyphens inside
 * long words and zero-width spaces after slashes.
 */
namespace DaldaVo.Documentation.Library.Extensions
{
    internal static class StringExtensions
    {
        /// <summary>
        /// Splits only on single spaces. A word longer than maxWordSize gets a soft hyphen between
        /// every pair of characters, so 'Reinforcement' (13 characters) gains 12, while a word of
        /// exactly 8 is left unchanged.
        /// </summary>
        internal static string InsertSoftHyphensSmart(this string input, int maxWordSize = 8)
        {
            // Split into words
            string[] words = input.Split(' ');

            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Length > maxWordSize)
                {
                    // Rebuild the word with soft hyphens
                    System.Text.StringBuilder sb = new();
                    for (int j = 0; j < words[i].Length; j++)
                    {
                        sb.Append(words[i][j]);
                        if (j + 1 < words[i].Length) // don't add after last char
                        {
                            sb.Append('\u00AD');
                        }
                    }
                    words[i] = sb.ToString();
                }
            }

            return string.Join(" ", words);
        }



        /// <summary>
        /// For example, 'kN/m' becomes 'kN/' followed by a zero-width space and then 'm'.
        /// </summary>
        internal static string InsertBreaksAfterSlash(this string input)
        {
            return input.Replace("/", "/\u200B"); // replace / with / plus a zero-width space
        }
    }
}
