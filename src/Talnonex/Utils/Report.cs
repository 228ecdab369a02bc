/*
 * Turns a conversion result table into two report tables and writes tables out as CSV or as an
 * Excel 2003 XML workbook. It can also sort a table by a column and read the installed Excel major
 * version from the registry.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using Talnonex.ConversionInterfaces.DataTypes;

namespace Talnonex.Utils
{
    public static class TableUtils
    {
        /// <summary>
        /// A copy of the table, its rows ordered by the column.
        /// </summary>
        public static DataTable SortTable(DataTable table, string sortColumn)
        {
            DataView view = new DataView(table);
            // Sort uses DataView syntax, a column name with optional ASC or DESC such as "Saved
            // DESC". ToTable copies the rows in view order and leaves the input table untouched.
            view.Sort = sortColumn;
            return view.ToTable();
        }
    }

    public static class Report
    {
        /// <summary>
        /// The report of a result table: "Items", each item with its kind, saved, errors and
        /// warnings, and "Messages", each message with its item and kind.
        /// </summary>
        public static DataTable[] GetReportTables(DataTable results)
        {
            DataTable items = new DataTable("Items");
            foreach (string name in new[] { "Item", "Kind", "Saved" })
                items.Columns.Add(name, typeof(string));
            items.Columns.Add("Errors", typeof(int));
            items.Columns.Add("Warnings", typeof(int));
            DataTable messages = new DataTable("Messages");
            foreach (string name in new[] { "Item", "Kind", "Message" })
                messages.Columns.Add(name, typeof(string));

            // Rows are taken in table order. Each non-message row becomes one item, and each
            // FromBackLogMessage row becomes one message.
            foreach (DataRow row in results.Rows)
            {
                ItemTypes itemType = (ItemTypes)Convert.ToInt32(row["ItemType"]);
                if (itemType != ItemTypes.FromBackLogMessage)
                {
                    items.Rows.Add(row["Root"], itemType.ToString(), row["Saved"], row["errors"], row["warnings"]);
                    continue;
                }
                // A message's item is found by ParentID in the same table. A message with ParentID
                // 3 takes the Root of the row with ID 3, and the item name is empty when no such
                // row exists.
                DataRow item = results.Select("ID = " + Convert.ToInt32(row["ParentID"])).FirstOrDefault();
                // An integer that matches no Status member prints as the number itself.
                messages.Rows.Add(item == null ? string.Empty : item["Root"], ((Status)Convert.ToInt32(row["Status"])).ToString(), row["Root"]);
            }
            return new[] { items, messages };
        }
    }

    public static class CSVReport
    {
        /// <summary>
        /// Writes the tables one after the other, a blank line between them, each with its column
        /// names first when includeHeaders is set.
        /// </summary>
        public static void WriteReportToFile(string fileName, DataTable[] tables, bool includeHeaders, bool append)
        {
            // When append is false, an existing file is overwritten.
            using (StreamWriter writer = new StreamWriter(fileName, append))
            {
                for (int i = 0; i < tables.Length; i++)
                {
                    if (i > 0)
                        writer.WriteLine();
                    if (includeHeaders)
                        writer.WriteLine(string.Join(",", tables[i].Columns.Cast<DataColumn>().Select(c => Field(c.ColumnName))));
                    foreach (DataRow row in tables[i].Rows)
                        writer.WriteLine(string.Join(",", row.ItemArray.Select(v => Field(Convert.ToString(v)))));
                }
            }
        }

        private static string Field(string value)
        {
            // Quotes only values that hold a comma, a quote or a line break, doubling the inner
            // quotes: a,b becomes "a,b" and 2"x becomes "2""x". Every other value passes through
            // unchanged.
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }

    public static class ExcelConvertor
    {
        private const string SpreadsheetNamespace = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>
        /// Writes the data set as an Excel 2003 XML spreadsheet, a worksheet for each table.
        /// </summary>
        public static void exportToExcel(DataSet data, string fileName)
        {
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                // This processing instruction marks the XML file as an Excel workbook, so it opens
                // in Excel.
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("Workbook", SpreadsheetNamespace);
                // Declaring the ss prefix makes the namespaced Name and Type attributes come out
                // as ss:Name and ss:Type.
                writer.WriteAttributeString("xmlns", "ss", null, SpreadsheetNamespace);
                foreach (DataTable table in data.Tables)
                {
                    writer.WriteStartElement("Worksheet", SpreadsheetNamespace);
                    writer.WriteAttributeString("Name", SpreadsheetNamespace, table.TableName);
                    writer.WriteStartElement("Table", SpreadsheetNamespace);
                    // The column names are written first as a header row of String cells.
                    WriteRow(writer, table.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName).ToArray());
                    foreach (DataRow row in table.Rows)
                        WriteRow(writer, row.ItemArray);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        private static void WriteRow(XmlWriter writer, object[] values)
        {
            writer.WriteStartElement("Row", SpreadsheetNamespace);
            foreach (object value in values)
            {
                writer.WriteStartElement("Cell", SpreadsheetNamespace);
                writer.WriteStartElement("Data", SpreadsheetNamespace);
                // Only int values are typed Number, such as the Errors and Warnings counts.
                // Doubles, booleans and everything else are written as String.
                writer.WriteAttributeString("Type", SpreadsheetNamespace, value is int ? "Number" : "String");
                writer.WriteString(Convert.ToString(value));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    public class OfficeVersionDetector
    {
        public enum eOfficeApp
        {
            Excel,
        }

        /// <summary>
        /// The major version of the program (11 is 2003); None when it is not installed.
        /// </summary>
        public enum eOfficeVersion
        {
            None = 0,
            e2003 = 11,
        }

        /// <summary>
        /// Reads the installed version from the program's CurVer entry in the registry, such as
        /// "Excel.Application.11".
        /// </summary>
        public static eOfficeVersion GetApplicationVersion(eOfficeApp application)
        {
            // The enum name forms the key, so Excel reads
            // HKEY_CLASSES_ROOT\Excel.Application\CurVer.
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(application + @".Application\CurVer"))
            {
                string current = key == null ? null : key.GetValue(string.Empty) as string;
                int version;
                // Takes the text after the last dot: "Excel.Application.11" gives 11. A missing
                // key, a missing default value or a non-numeric tail gives None. Any other number
                // is cast even without a named member.
                if (current == null || !int.TryParse(current.Substring(current.LastIndexOf('.') + 1), out version))
                    return eOfficeVersion.None;
                return (eOfficeVersion)version;
            }
        }
    }
}
