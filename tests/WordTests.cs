/*
 * Checks that Word.ToString trims both texts, with two tabs after a seven-letter word but one
 * after eight letters.
 */
using Xunit;

namespace ixbeTra.Tests
{
    public class WordTests
    {
        [Fact]
        public void ToStringLinesUpTheMeaningsOfShortAndLongWords()
        {
            Assert.Equal("handbag\t\t手提包", new Word(" handbag ", " 手提包 ", 1, 1).ToString());
            Assert.Equal("umbrella\t伞", new Word("umbrella", "伞 ", 1, 3).ToString());
        }
    }
}
