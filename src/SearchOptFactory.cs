/*
 * Holds the settings of a save data search as plain read-write properties with defaults. These
 * cover whether to search, the search word and its past words, which text fields to look in, a
 * date filter, and optional category and tag ID filters. It has no logic of its own; values only
 * go in and out through the properties, which XmlSerializer can write and read as public
 * properties.
 */
using System;
using System.Collections;

namespace PSP_SAVEDATA_BANK
{
    public class SearchOptFactory
    {
        public SearchOptFactory()
        {
        }


        #region フィールド
        private bool doSearch;
        private string searchWord = string.Empty;
        /// <summary>
        /// Starts empty, and is not null unless a caller sets null through WordHist.
        /// </summary>
        private ArrayList wordHist = new ArrayList();
        /// <summary>
        /// All four field switches start on, so a new search looks in every field.
        /// </summary>
        private bool chkTitle = true;
        private bool chkInfo = true;
        private bool chkDesc = true;
        private bool chkMemo = true;
        /// <summary>
        /// The default date filter is All, with the widest range from MinValue to MaxValue and
        /// seven days for the recent choice.
        /// </summary>
        private SearchDateType dateType = SearchDateType.All;
        private DateTime fromDate = DateTime.MinValue;
        private DateTime toDate = DateTime.MaxValue;
        private int recentDays = 7;
        /// <summary>
        /// Category and tag filters start off, with empty ID lists.
        /// </summary>
        private bool enableCgSearch = false;
        private ArrayList cgIdList = new ArrayList();
        private bool enableTagSearch = false;
        private ArrayList tagIdList = new ArrayList();
        #endregion
        

        #region プロパティ
        public bool DoSearch
        {
            get { return doSearch; }
            set { doSearch = value; }
        }

        public string SearchWord
        {
            get { return searchWord; }
            set { searchWord = value; }
        }

        /// <summary>
        /// An ArrayList has no element type of its own, so this attribute tells XmlSerializer to
        /// write and read each item as a string element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(Type = typeof(string))]
        public ArrayList WordHist
        {
            get { return wordHist; }
            set { wordHist = value;}
        }

        public bool ChkTitle
        {
            get { return chkTitle; }
            set { chkTitle = value; }
        }

        public bool ChkInfo
        {
            get { return chkInfo; }
            set { chkInfo = value; }
        }

        public bool ChkDesc
        {
            get { return chkDesc; }
            set { chkDesc = value; }
        }

        public bool ChkMemo
        {
            get { return chkMemo; }
            set { chkMemo = value; }
        }

        public SearchDateType DateType
        {
            get { return dateType; }
            set { dateType = value; }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; }
        }

        public int RecentDays
        {
            get { return recentDays; }
            set { recentDays = value; }
        }

        public bool EnableCgSearch
        {
            get { return enableCgSearch; }
            set { enableCgSearch = value; }
        }

        /// <summary>
        /// The same holds for category IDs, each stored as an int.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(Type = typeof(int))]
        public ArrayList CgIdList
        {
            get { return cgIdList; }
            set { cgIdList = value; }
        }

        public bool EnableTagSearch
        {
            get { return enableTagSearch; }
            set { enableTagSearch = value; }
        }

        /// <summary>
        /// Tag IDs are likewise written and read as ints.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(Type = typeof(int))]
        public ArrayList TagIdList
        {
            get { return tagIdList; }
            set { tagIdList = value; }
        }
        #endregion
    }
}
