/*
 * Data class for one vocabulary entry: id, English and Chinese text, book, lesson and type. Each
 * constructor fills a different subset, and fields it skips keep their defaults of 0 or null.
 * ToString joins the trimmed English and Chinese with tabs, so lists such as the result window's
 * list boxes show them in two columns.
 */
using System;

namespace ixbeTra
{
    public class Word
    {
        private int wordId;

        public int WordId
        {
            get { return wordId; }
            set { wordId = value; }
        }

        private string wordEnglish;

        public string WordEnglish
        {
            get { return wordEnglish; }
            set { wordEnglish = value; }
        }

        private string wordChinese;

        public string WordChinese
        {
            get { return wordChinese; }
            set { wordChinese = value; }
        }

        private int lesson;

        public int Lesson
        {
            get { return lesson; }
            set { lesson = value; }
        }

        private int book;

        public int Book
        {
            get { return book; }
            set { book = value; }
        }

        private int wordType;

        public int WordType
        {
            get { return wordType; }
            set { wordType = value; }
        }

      

        public Word() { }

        /// <summary>
        /// Sets only the English text; wordChinese stays null and the numeric fields stay 0.
        /// </summary>
        public Word(string wordEnglish)
        {
            this.wordEnglish = wordEnglish;
        }

        /// <summary>
        /// The bookId argument is stored in book; wordId and wordType stay 0.
        /// </summary>
        public Word(string wordEnglish, string wordChinese, int bookId, int lesson)
        {
            this.wordEnglish = wordEnglish;
            this.wordChinese = wordChinese;
            this.book = bookId;
            this.lesson = lesson;
        }

       
        /// <summary>
        /// Same as the four-text-field constructor, but also sets wordId.
        /// </summary>
        public Word(int wordId,string wordEnglish, string wordChinese,int bookId, int lesson)
        {
            this.wordEnglish = wordEnglish;
            this.wordChinese = wordChinese;
            this.book = bookId;
            this.lesson = lesson;
            this.wordId = wordId;
        }

        public Word(string wordEnglish, string wordChinese, int bookId, int lesson,int wordType)
        {
            this.wordEnglish = wordEnglish;
            this.wordChinese = wordChinese;
            this.book = bookId;
            this.lesson = lesson;
            this.wordType = wordType;
        }

        /// <summary>
        /// Sets id and both texts; book, lesson and wordType stay 0.
        /// </summary>
        public Word(int wordId,string wordEnglish, string wordChinese)
        {
            this.wordEnglish = wordEnglish;
            this.wordChinese = wordChinese;
            this.wordId = wordId;
        }

        public override string ToString()
        {
            // Words longer than 7 characters get one tab and shorter ones get two, to keep the
            // Chinese column aligned. Example: "elephant" (8) gets one tab and "apple" (5) gets
            // two.
            if (wordEnglish.Trim().Length > 7)
                return wordEnglish.Trim() + "\t" + wordChinese.Trim();
            else
                return wordEnglish.Trim() + "\t\t" + wordChinese.Trim();
        }

    }
}
