/*
 * Pins GarbageFilter output on sample lists. Titles are cut at " - " or a half- or full-width bar,
 * though "|lead|kept" stays whole; they are split after 。 or ！ with the one-letter tail "g"
 * dropped, and they lose a trailing ellipsis. Descriptions lose a date-and-dash prefix and
 * anything after the last terminator.
 */
using System.Collections.Generic;
using Xunit;

namespace SentHenth.Tests
{
    public class GarbageFilterTests
    {
        static readonly List<string> no_omit = new List<string>();

        [Fact]
        public void TitleCutsAtDelimitersSplitsSentencesAndKeepsLongTails()
        {
            var title = new List<string> { "Foo bar - Site | Top", "|lead|kept", "カレーの作り方｜料理", "abc。def", "xyz！g", "Read more..." };
            Assert.Equal(new List<string> { "Foo bar", "|lead|kept", "カレーの作り方", "abc。", "def", "xyz！", "Read more" }, GarbageFilter.TitleClean(title, no_omit));
        }

        [Fact]
        public void DescriptionDropsPrefixAndTextAfterLastTerminator()
        {
            var description = new List<string> { "2020/01/01 - 新商品です。発売しました。", "Plain text! Ask? tail", "A long opening line - 続き。" };
            Assert.Equal(new List<string> { "新商品です。", "発売しました。", "Plain text!", " Ask?", "A long opening line - 続き。" }, GarbageFilter.DescriptionClean(description, no_omit));
        }

        [Fact]
        public void OmitListStripsAtWordsDropsMinusWordsAndIgnoresOthers()
        {
            var omit_list = new List<string> { "@foo", "-bad", "plain" };
            // "bfooad text" survives as "bad text" though "a bad title" is dropped, so "-" words
            // are checked before "@" words are cut out; "plain" removes nothing.
            var title = new List<string> { "foobar。bar。", "a bad title", "plain title", "foo。", "bfooad text" };
            Assert.Equal(new List<string> { "bar。", "plain title", "bad text" }, GarbageFilter.TitleClean(title, omit_list));
        }
    }
}
