using System;
using System.Data;

namespace Talnonex.ConversionUtility.DataTypes
{
    public static class DataTypes
    {
        /// <summary>
        /// The conversion log's result table: the grid's columns in the order of
        /// DataGridResultsColumns, then the row's direction, whether its item was to be saved,
        /// whether it is shown, its place in the tree and its DataNode.
        /// </summary>
        public static DataTable CreateResultTable()
        {
            DataTable table = new DataTable("Result");
            foreach (string name in new[] { "Root", "result", "Saved" })
                table.Columns.Add(name, typeof(string));
            table.Columns.Add("errors", typeof(int));
            table.Columns.Add("warnings", typeof(int));
            table.Columns.Add("Expanded", typeof(bool)).DefaultValue = false;
            table.Columns.Add("Level", typeof(int));
            foreach (string name in new[] { "fileWithoutExtension", "filterText", "fullPath", "Destination", "message" })
                table.Columns.Add(name, typeof(string));
            foreach (string name in new[] { "ParentID", "ID", "ItemType", "Status" })
                table.Columns.Add(name, typeof(int));
            table.Columns.Add("LastItem", typeof(bool)).DefaultValue = false;
            table.Columns.Add("imageIndex", typeof(int));
            table.Columns.Add("ConvertDirection", typeof(ConvertDirection));
            table.Columns.Add("SupposedToSave", typeof(bool)).DefaultValue = false;
            table.Columns.Add("Visible", typeof(bool)).DefaultValue = true;
            table.Columns.Add("nodeOrder", typeof(int));
            table.Columns.Add("node", typeof(object));
            return table;
        }
    }
}
