using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Talnonex.Combo
{
    /// <summary>
    /// A device or storage area of the Look in combo.
    /// </summary>
    public class StorageAreaInfo
    {
        public string SD;
        public string SA;
        public int Type;
        public int Level;
        public string Icon;
        public string fullName;
        public string parentName;

        public StorageAreaInfo()
        {
        }

        public StorageAreaInfo(string SD, string SA, int type, int level, string icon)
        {
            this.SD = SD;
            this.SA = SA;
            this.Type = type;
            this.Level = level;
            this.Icon = icon;
        }

        public StorageAreaInfo(string SD, string SA, int type, int level, string fullName, string parentName)
        {
            this.SD = SD;
            this.SA = SA;
            this.Type = type;
            this.Level = level;
            this.fullName = fullName;
            this.parentName = parentName;
        }

        /// <summary>
        /// The area's name.
        /// </summary>
        public string Name
        {
            get { return SA; }
        }

        /// <summary>
        /// The combo's item: the area where there is one, else the device.
        /// </summary>
        public string ComboItem
        {
            get { return string.IsNullOrEmpty(SA) ? SD : SA; }
        }
    }

    /// <summary>
    /// Owner-drawn combo over a list of StorageAreaInfo, one for each item: each entry shows its
    /// icon from ImageListCombo, indented by its level, and its text.
    /// </summary>
    public class ComboBoxStorageArea : ComboBox
    {
        private const int IndentWidth = 10;
        private readonly ArrayList m_Areas;

        public ComboBoxStorageArea(ArrayList areas)
        {
            m_Areas = areas;
        }

        public ImageList ImageListCombo { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < m_Areas.Count)
            {
                StorageAreaInfo area = (StorageAreaInfo)m_Areas[e.Index];
                int x = e.Bounds.X + ((e.State & DrawItemState.ComboBoxEdit) == 0 ? area.Level * IndentWidth : 0);
                if (ImageListCombo != null && ImageListCombo.Images.ContainsKey(area.Icon))
                {
                    ImageListCombo.Draw(e.Graphics, x, e.Bounds.Y, ImageListCombo.Images.IndexOfKey(area.Icon));
                    x += ImageListCombo.ImageSize.Width + 2;
                }
                using (Brush brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(GetItemText(Items[e.Index]), e.Font, brush, x, e.Bounds.Y);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
