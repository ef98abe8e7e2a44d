/*
 * Runs DBHelper.query against the game's word database and checks the book list, the saved-record
 * columns and the two word queries that the selection window builds. Each test asserts exact rows,
 * so it depends on the database contents.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ixbeTra.Tests
{
    public class DBHelperTests
    {
        // WindowSelect.loadData builds its words query with this text.
        private const string WordsSql = @"select wordId, word,mean,range,lesson,typeName  from word,wordMean,wordType where word.wordId=wordmean.fk_wordId  and typeId=fk_typeId and lesson >= {0} and lesson <= {1} and range={2}";
        /// <summary>
        /// Ends with an open in( list, so callers append comma-separated wordIds and the closing
        /// parenthesis, as the third test does.
        /// </summary>
        private const string SavedWordsSql = @"select wordId, word,mean,range,lesson,typeName  from word,wordMean,wordType where word.wordId=wordmean.fk_wordId  and typeId=fk_typeId and wordId in(";

        [Fact]
        public void SelectionListsReadTheBooksAndTheSavedRecords()
        {
            DataTable ranges = DBHelper.query("select * from range");
            Assert.Equal(new[] { 1, 2, 3, 4 }, ranges.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["rangeId"])));
            Assert.Equal("新概念英语一册", ranges.Rows[0]["range"]);

            DataTable users = DBHelper.query("select * from userInfo");
            Assert.Contains("userId", users.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Contains("saveDate", users.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Contains("disableWordId", users.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        [Fact]
        public void WordsQueryTakesTheLessonsOfOneBook()
        {
            // Lessons 1 to 2 of book 1: not lesson 3, and not lesson 1 of book 2.
            DataTable words = DBHelper.query(string.Format(WordsSql, 1, 2, 1));
            // The query has no order by, so each row is joined into word, meaning and type text
            // and sorted ordinally before comparing.
            Assert.Equal(new[] { "excuse 原谅 v.", "handbag 手提包 n.", "is 是 v.", "it 它 pron.", "me 我 pron.",
                    "pardon 请再说一遍 int.", "this 这 pron.", "yes 是的 adv.", "your 你的，你们的 pron." },
                words.Rows.Cast<DataRow>().Select(r => r["word"] + " " + r["mean"] + " " + r["typeName"]).OrderBy(s => s, StringComparer.Ordinal));
        }

        [Fact]
        public void SavedWordsQueryTakesJustTheSavedIds()
        {
            DataTable words = DBHelper.query(SavedWordsSql + "2,21" + ")");
            // No sorting here: the two rows are compared in the order the database returns them.
            Assert.Equal(new[] { "me", "conversation" }, words.Rows.Cast<DataRow>().Select(r => r["word"].ToString()));
        }
    }
}
