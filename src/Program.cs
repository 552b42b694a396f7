/*
 * Reads keywords, and optionally words to omit, from files. For each keyword it fetches a result
 * page with GoogleReq and splits it with AngleParse into related searches, titles and
 * descriptions. It then prints the GarbageFilter-cleaned titles and descriptions under a "#
 * keyword" heading, followed by a related line. A keyword whose fetch throws, or whose page yields
 * the エラー#0002 marker, prints one message and is skipped; the exit code stays 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace SentHenth
{
    internal class Program
    {
        public static async Task<int> Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: SentHenth <keywords file> [<omit words file>]");
                return 1;
            }

            //テキストボックスと同じくCRLFで渡す
            KeywordGet keyword_get = new KeywordGet();
            // ReadAllLines strips every kind of line ending, so rejoining with CRLF gives
            // KeywordGet, which splits only at CRLF, one entry per file line.
            List<string> keyword_list = keyword_get.KeywordArray(string.Join("\r\n", File.ReadAllLines(args[0])));
            List<string> omit_list = args.Length > 1 ? keyword_get.OmitWordArray(string.Join("\r\n", File.ReadAllLines(args[1]))) : new List<string>();

            foreach (var keyword in keyword_list)
            {
                Console.WriteLine("# " + keyword);
                string htmldoc;
                try
                {
                    htmldoc = await GoogleReq.GetData(keyword);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    continue;
                }

                var (related, title, description) = AngleParse.HtmlParse(htmldoc);
                if (related.Contains("エラー#0002"))
                {
                    Console.WriteLine("エラー#0002");
                    continue;
                }
                foreach (var sentence in GarbageFilter.TitleClean(title, omit_list))
                {
                    Console.WriteLine(sentence);
                }
                foreach (var sentence in GarbageFilter.DescriptionClean(description, omit_list))
                {
                    Console.WriteLine(sentence);
                }
                Console.WriteLine("related: " + string.Join(", ", related));
            }
            return 0;
        }
    }
}
