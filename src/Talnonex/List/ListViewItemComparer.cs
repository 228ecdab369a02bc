using System.Collections;
using System.Windows.Forms;

namespace Talnonex.List
{
    /// <summary>
    /// What the file open dialog's list shows; it starts with the storage areas.
    /// </summary>
    public enum ListViewModes
    {
        StorageArea,
        DataTypes,
    }

    /// <summary>
    /// Orders list view items by the text of one column, ascending or descending; cells that are
    /// both numbers are compared as numbers.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private readonly int m_Column;
        private readonly SortOrder m_Order;

        public ListViewItemComparer(int column, SortOrder order)
        {
            m_Column = column;
            m_Order = order;
        }

        public int Compare(object x, object y)
        {
            string left = ColumnText((ListViewItem)x), right = ColumnText((ListViewItem)y);
            double leftNumber, rightNumber;
            int result = double.TryParse(left, out leftNumber) && double.TryParse(right, out rightNumber)
                ? leftNumber.CompareTo(rightNumber) : string.Compare(left, right);
            return m_Order == SortOrder.Descending ? -result : result;
        }

        private string ColumnText(ListViewItem item)
        {
            return m_Column < item.SubItems.Count ? item.SubItems[m_Column].Text : string.Empty;
        }
    }
}
