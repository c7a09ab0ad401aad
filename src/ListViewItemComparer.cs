/*
 * Orders ListView items by one column, ascending or descending. Column 2 compares the long stored
 * in the sub-item's Tag, and every other column compares the sub-item's Text with String.Compare.
 * The descending case swaps the two arguments.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK
{
    /**
     * ListViewItem用のComparer実装クラス
     * 比較等はColumn毎に行うように実装
     */
    class ListViewItemComparer : IComparer
    {
        private int col;
        private SortOrder sortorder;

        public ListViewItemComparer()
        {
            col = 0;
            sortorder = SortOrder.Ascending;
        }

        public ListViewItemComparer(int column)
        {
            col = column;
            sortorder = SortOrder.Ascending;
        }

        public ListViewItemComparer(int column, SortOrder sortorder)
        {
            col = column;
            this.sortorder = sortorder;
        }

        int IComparer.Compare(object x, object y)
        {
            if (col == 2)
            {
                // The Tag must hold a boxed long; any other value makes this cast throw
                // InvalidCastException.
                long i = (long)((ListViewItem)x).SubItems[col].Tag;
                long j = (long)((ListViewItem)y).SubItems[col].Tag;
                if (sortorder == SortOrder.Ascending)
                {
                    return i.CompareTo(j);
                }
                else
                {
                    return j.CompareTo(i);
                }
            }
            else
            {
                string i = ((ListViewItem)x).SubItems[col].Text;
                string j = ((ListViewItem)y).SubItems[col].Text;
                if (sortorder == SortOrder.Ascending)
                {
                    // String.Compare uses the current culture, so this is not an ordinal order.
                    return String.Compare(i, j);
                }
                else
                {
                    return String.Compare(j, i);
                }
            }
            
            
        }

    }
}
