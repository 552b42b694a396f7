/*
 * Turns scraped titles and descriptions into lists of short sentences and filters them with a user
 * word list. TitleClean and DescriptionClean each trim leading or trailing labels, split at
 * sentence-ending marks, and hand the pieces to GarbageClean. GarbageClean applies the "@" and "-"
 * omit entries, drops very short pieces and removes duplicates. Both public methods overwrite
 * entries of the list passed in, while the list they return is a new one.
 */
using System.Collections.Generic;
using System.Linq;

namespace SentHenth
{
    internal class GarbageFilter
    {
        public static List<string> TitleClean(List<string> title, List<string> omit_list)
        {
            // Each delimiter in turn cuts every title at its first occurrence and keeps only the
            // text before it, e.g. "Page - Site" becomes "Page". A delimiter at index 0 is
            // ignored, since IndexOf must return more than 0.
            string[] delimiter = new string[] { " - ", " – ", " ー ", " | ", "|", "｜", " : ", ":", "：", "[", "@"};
            foreach (var partical in delimiter)
            {
                for (int n = 0; n < title.Count; n++)
                {
                    if (title[n].IndexOf(partical) > 0)
                    {
                        title[n] = title[n].Substring(0, title[n].IndexOf(partical));
                    }
                }
            }

            List<string> title_split = new List<string>();
            char[] period = { '。', '!', '?', '！', '？' };
            for (int n = 0; n < title.Count; n++)
            {
                int start_num = 0;
                // Splits at 。 ! ? ！ ？ and keeps the mark with its piece, e.g. "AB！CD？EF" gives
                // "AB！" and "CD？", with start_num ending at 6. A mark at index 0 of a title stops
                // the split before it starts.
                while (title[n].IndexOfAny(period, start_num) > 0)
                {
                    var index = title[n].IndexOfAny(period, start_num) + 1;
                    if(index > start_num)
                    {
                        title_split.Add(title[n].Substring(start_num, index - start_num));
                    }
                    start_num = index;
                }

                // The tail after the last mark is kept only if it has at least two characters;
                // "EF" above passes because 6 < 7, and any "..." in it is removed.
                if(start_num < title[n].Length - 1)
                {
                    title_split.Add(title[n].Substring(start_num).Replace("...", ""));
                }
            }
            title_split = GarbageClean(title_split, omit_list);
            return title_split;
        }

        public static List<string> DescriptionClean(List<string> description, List<string> omit_list)
        {
            //不要な記事名を削除する
            for (int n = 0; n < description.Count; n++)
            {
                // Only descriptions longer than 14 characters are checked, and " - " must start
                // between index 1 and 11 so that it lies fully in the first 14. Everything up to
                // and including it is dropped, e.g. "abc - body。" becomes "body。".
                if (description[n].Length > 14)
                {
                    if (description[n].Substring(0, 14).IndexOf(" - ") > 0)
                    {
                        var start_point = description[n].Substring(0, 14).IndexOf(" - ") + 3;
                        var length = description[n].Length - start_point;
                        description[n] = description[n].Substring(start_point, length);
                    }
                }
            }

            List<string> description_split = new List<string>();
            char[] period = { '。', '!', '?', '！', '？' };
            for (int n = 0; n < description.Count; n++)
            {
                int start_num = 0;
                // Unlike titles, text after the last sentence mark is discarded, so a description
                // with no mark contributes nothing.
                while (description[n].IndexOfAny(period, start_num) > 0)
                {
                    var index = description[n].IndexOfAny(period, start_num) + 1;
                    if (index > start_num)
                    {
                        description_split.Add(description[n].Substring(start_num, index - start_num));
                    }
                    start_num = index;
                }
            }
            description_split = GarbageClean(description_split, omit_list);
            return description_split;
        }

        //タイトルとディスクリプションに必要あらばゴミ対策を施す
        //内部関数
        static List<string> GarbageClean(List<string> content_data, List<string> omit_list)
        {
            List<string> omit_list_at = new List<string>();
            List<string> omit_list_minus = new List<string>();

            if (omit_list.Count > 0)
            {
                foreach (var hyouki in omit_list)
                {
                    // "@" entries are words to strip and "-" entries are words whose lines are
                    // removed, while all other entries, and a bare "@", are ignored.
                    if (hyouki.Substring(0, 1) == "@" && hyouki.Length > 1)
                    {
                        omit_list_at.Add(hyouki.Substring(1, hyouki.Length - 1));
                    }
                    else if (hyouki.Substring(0, 1) == "-")
                    {
                        omit_list_minus.Add(hyouki.Substring(1, hyouki.Length - 1));
                    }
                }
            }

            // Each "-" word removes every piece that contains it, and num-- rechecks the index the
            // next piece has just moved into. A bare "-" gives an empty word, which IndexOf finds
            // in every piece.
            if (omit_list_minus.Count > 0)
            {
                foreach (var words in omit_list_minus)
                {
                    for (int num = 0; num < content_data.Count; num++)
                    {
                        if (content_data[num].IndexOf(words) != -1)
                        {
                            content_data.RemoveAt(num);
                            num--;
                            continue;
                        }
                    }
                }
            }

            if (omit_list_at.Count > 0)
            {
                for (int num = 0; num < content_data.Count; num++)
                {
                    foreach (var words in omit_list_at)
                    {
                        // Every "@" word is removed wherever it occurs inside each piece.
                        content_data[num] = content_data[num].Replace(words, "");
                    }
                }
            }

            // This length check runs after "@" stripping, so pieces cut below three characters by
            // it are dropped too.
            for (int n = 0; n < content_data.Count; n++)
            {
                if (content_data[n].Length < 3)
                {
                    content_data.RemoveAt(n);
                    n--;
                }
            }

            // Distinct keeps the first occurrence of each piece and their order.
            content_data = content_data.Distinct().ToList();
            return content_data;
        }
    }
}
