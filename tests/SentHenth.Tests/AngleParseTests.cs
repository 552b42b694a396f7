/*
 * Checks what AngleParse.HtmlParse takes from small pages: the h3 text of each rc result in the
 * search block as a title, its aCOpRe span text as a description, and the link texts of the brs
 * block as related searches.
 */
using System.Collections.Generic;
using Xunit;

namespace SentHenth.Tests
{
    public class AngleParseTests
    {
        [Fact]
        public void ReadsResultsAndRelatedSearches()
        {
            string htmldoc = "<div id=\"search\"><div class=\"rc\"><h3>T1</h3><span class=\"aCOpRe\">D1</span></div>"
                + "<div class=\"rc\"><span class=\"aCOpRe\">D2</span></div></div><div id=\"brs\"><a>R1</a><a>R2</a></div>";
            // A result without an h3 adds a description but no title.
            var (related, title, description) = AngleParse.HtmlParse(htmldoc);
            Assert.Equal(new List<string> { "R1", "R2" }, related);
            Assert.Equal(new List<string> { "T1" }, title);
            Assert.Equal(new List<string> { "D1", "D2" }, description);
        }

        [Fact]
        public void MarksMissingBlocks()
        {
            var (related, title, _) = AngleParse.HtmlParse("<div id=\"search\"><div class=\"rc\"><h3>T1</h3></div></div>");
            Assert.Equal(new List<string> { "None" }, related);
            Assert.Equal(new List<string> { "T1" }, title);

            // With neither the search nor the brs block present, all three lists hold only the
            // marker, which is the case Program checks through related.
            var (error_message, no_title, no_description) = AngleParse.HtmlParse("<div id=\"other\"></div>");
            Assert.Equal(new List<string> { "エラー#0002" }, error_message);
            Assert.Equal(new List<string> { "エラー#0002" }, no_title);
            Assert.Equal(new List<string> { "エラー#0002" }, no_description);
        }
    }
}
