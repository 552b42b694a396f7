/*
 * Parses a search-results HTML page with AngleSharp and returns three lists: status or
 * related-search texts, result titles and result descriptions. Each result block is an element of
 * class "rc" inside the element with id "search". If that container is missing, all three lists
 * carry the same error code and nothing else is read.
 */
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SentHenth
{
    internal class AngleParse
    {
        public static (List<string>, List<string> title, List<string> description) HtmlParse(string htmldoc)
        {
            List<string> error_message = new List<string>();
            List<string> title = new List<string>();
            List<string> description = new List<string>();

            //解析
            HtmlParser parser = new HtmlParser();
            IHtmlDocument document = parser.ParseDocument(htmldoc);

            //クラスのデータを抽出
            AngleSharp.Dom.IHtmlCollection<AngleSharp.Dom.IElement> base_class;
            try
            {
                // GetElementById returns null when the id is absent, so the chained call throws
                // and control lands in the catch below.
                base_class = document.GetElementById("search").GetElementsByClassName("rc");
            }
            catch (Exception) //id="search"が見つからない場合
            {
                error_message.Add("エラー#0002");
                title.Add("エラー#0002");
                description.Add("エラー#0002");
                return (error_message, title, description);
            }
            try
            {
                // The texts of the links under id "brs" go into the first list; if that element is
                // missing, the list gets the single entry "None" instead.
                var brs_class = from m in document.GetElementById("brs").GetElementsByTagName("a") select m.TextContent;
                error_message.AddRange(brs_class);
            }
            catch (Exception)
            {
                error_message.Add("None");
            }

            // Titles and descriptions are gathered independently for each block, so the two lists
            // can differ in length and their indexes need not match.
            foreach (var class_row in base_class)
            {
                //titleの抽出
                try
                {
                    // A block without an h3 fails inside the try and adds no title; an empty text
                    // is skipped as well.
                    if (class_row.GetElementsByTagName("h3")[0].TextContent != "")
                    {
                        title.Add(class_row.GetElementsByTagName("h3")[0].TextContent);
                    }
                }
                catch (Exception) { }

                //descriptionの抽出
                try
                {
                    if (class_row.GetElementsByClassName("aCOpRe")[0].TextContent != "")
                    {
                        description.Add(class_row.GetElementsByClassName("aCOpRe")[0].TextContent);
                    }
                }
                catch (Exception) { }
            }

            return (error_message, title, description);
        }
    }
}
