/*
 * Describes one entry of a list of save data names to hide: a text plus whether a name must equal
 * it or only contain it. IsMatch applies that test, and DispText shows part-match entries wrapped
 * in asterisks. Equals and GetHashCode treat entries with the same text and pattern as equal.
 */
using System;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
    public class ExceptedSaveDataName
    {
        private string text = string.Empty;
        private MatchPattern pattern;

        #region プロパティ
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public MatchPattern Pattern
        {
            get { return pattern; }
            set { pattern = value; }
        }

        public string DispText
        {
            get
            {
                if (pattern == MatchPattern.FullMatch)
                {
                    return text;
                }
                else
                {
                    return "*" + text + "*";
                }
            }
        }
        #endregion

        public ExceptedSaveDataName()
        {
        }

        public ExceptedSaveDataName(string text, MatchPattern pattern)
        {
            this.text = text;
            this.pattern = pattern;
        }

        public bool IsMatch(string text)
        {
            if (pattern == MatchPattern.FullMatch)
            {
                return (text == this.text);
            }
            else
            {
                // Part match is a culture-sensitive IndexOf, so an empty text matches every name.
                // A null name throws here, while full match returns false for it.
                return (text.IndexOf(this.text) >= 0);
            }
        }

        public override bool Equals(Object obj)
        {
            return (obj is ExceptedSaveDataName) && (((ExceptedSaveDataName)(obj)).Text == text) && (((ExceptedSaveDataName)(obj)).pattern == pattern);
        }

        public override int GetHashCode()
        {
            return (text ?? string.Empty).GetHashCode() ^ pattern.GetHashCode();
        }
    }
}
