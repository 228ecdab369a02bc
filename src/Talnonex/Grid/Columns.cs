using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Talnonex.GUILibrary;

namespace Talnonex.Grid
{
    /// <summary>
    /// The image indexes of a row, in the slot order of IconColumnType.
    /// </summary>
    public delegate int[] RowImageIndexesDelegate(int row);

    /// <summary>
    /// A column that draws the row's tree: its level's indent, its expand image and its own image
    /// (from the delegate), then its text.
    /// </summary>
    public class DataGridIconTextColumn : DataGridTextBoxColumn
    {
        private const int IndentWidth = 16;
        private readonly ImageList m_Images;
        private readonly RowImageIndexesDelegate m_ImageIndexes;

        public DataGridIconTextColumn(ImageList images, RowImageIndexesDelegate imageIndexes)
        {
            m_Images = images;
            m_ImageIndexes = imageIndexes;
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            int[] indexes = m_ImageIndexes(rowNum);
            g.FillRectangle(backBrush, bounds);
            int x = bounds.X + indexes[(int)IconColumnType.Level] * IndentWidth;
            int y = bounds.Y + (bounds.Height - m_Images.ImageSize.Height) / 2;
            foreach (int index in new[] { indexes[(int)IconColumnType.Expanded], indexes[(int)IconColumnType.Result] })
            {
                if (index >= 0 && index < m_Images.Images.Count)
                    m_Images.Draw(g, x, y, index);
                x += m_Images.ImageSize.Width;
            }
            base.Paint(g, new Rectangle(x, bounds.Y, Math.Max(0, bounds.Right - x), bounds.Height), source, rowNum, backBrush, foreBrush, alignToRight);
        }
    }

    /// <summary>
    /// A text column whose header shows an icon before its text; the grid draws the icon.
    /// </summary>
    public class DataGridTextBoxColumnWithIconHeader : DataGridTextBoxColumn
    {
        public DataGridTextBoxColumnWithIconHeader(string headerText, Image icon)
        {
            HeaderText = "   " + headerText;
            HeaderIcon = icon;
        }

        public Image HeaderIcon { get; private set; }
    }

    /// <summary>
    /// A DataGrid whose first column fills the width the other shown columns leave; a column of
    /// width 0 stays hidden.
    /// </summary>
    public class exDataGridResizable : DataGrid
    {
        public exDataGridResizable(IContainer container)
        {
            container.Add(this);
        }

        public void ResizeColumns()
        {
            if (TableStyles.Count == 0 || TableStyles[0].GridColumnStyles.Count == 0)
                return;
            GridColumnStylesCollection columns = TableStyles[0].GridColumnStyles;
            int width = ClientSize.Width - (VertScrollBar.Visible ? VertScrollBar.Width : 0) - 4;
            for (int i = 1; i < columns.Count; i++)
                width -= columns[i].Width;
            columns[0].Width = Math.Max(width, 100);
        }

        /// <summary>
        /// Draws the icon of each icon header at the left of its header cell.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (TableStyles.Count == 0 || !ColumnHeadersVisible)
                return;
            int x = (RowHeadersVisible ? RowHeaderWidth : 0) - HorizScrollBar.Value;
            foreach (DataGridColumnStyle column in TableStyles[0].GridColumnStyles)
            {
                DataGridTextBoxColumnWithIconHeader iconColumn = column as DataGridTextBoxColumnWithIconHeader;
                if (iconColumn != null && iconColumn.HeaderIcon != null && column.Width > 0)
                    e.Graphics.DrawImage(iconColumn.HeaderIcon, x + 1, 3, 12, 12);
                x += column.Width;
            }
        }
    }
}
