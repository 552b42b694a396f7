/*
 * Splits text into lists of lines, one for search keywords and one for omit words; both methods do
 * the same work.
 */
using System;
using System.Collections.Generic;

namespace SentHenth
{
    internal class KeywordGet
    {
        public List<string> KeywordArray(string keyword_all)
        {
            string[] delimiter = new string[] { "\r\n" };
            // Only "\r\n" separates lines and empty lines are dropped, so "a\r\n\r\nb" gives "a"
            // and "b", while a lone "\n" stays inside an entry.
            string[] keywords = keyword_all.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            List<string> keyword_list = new List<string>();
            keyword_list.AddRange(keywords);
            return keyword_list;
        }

        public List<string> OmitWordArray(string word_all)
        {
            string[] delimiter = new string[] { "\r\n" };
            string[] words = word_all.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            List<string> word_list = new List<string>();
            word_list.AddRange(words);
            return word_list;
        }
    }
}
