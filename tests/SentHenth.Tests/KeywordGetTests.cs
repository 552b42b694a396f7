/*
 * Checks that KeywordGet splits only at CRLF, keeping a bare LF inside an entry, and drops blank
 * lines at the start, middle and end.
 */
using System.Collections.Generic;
using Xunit;

namespace SentHenth.Tests
{
    public class KeywordGetTests
    {
        [Fact]
        public void SplitsOnCrlfOnlyAndDropsBlankLines()
        {
            KeywordGet keyword_get = new KeywordGet();
            Assert.Equal(new List<string> { "りんご", "a\nb", "c" }, keyword_get.KeywordArray("りんご\r\n\r\na\nb\r\nc\r\n"));
            Assert.Equal(new List<string> { "@x", "-y" }, keyword_get.OmitWordArray("\r\n@x\r\n\r\n-y"));
        }
    }
}
