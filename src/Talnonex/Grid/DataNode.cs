using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Talnonex.ConversionInterfaces.DataTypes;

namespace Talnonex.Grid
{
    /// <summary>
    /// A row of the result table in the tree its ID and ParentID columns make. The tree's state
    /// stands in the rows: Expanded, Visible, LastItem and nodeOrder.
    /// </summary>
    public class DataNode
    {
        private readonly List<DataNode> m_Children = new List<DataNode>();
        private readonly bool m_ShowMessagesUp;

        private DataNode(DataRow row, bool showMessagesUp)
        {
            Row = row;
            m_ShowMessagesUp = showMessagesUp;
        }

        public DataRow Row { get; private set; }

        public IEnumerable<DataNode> Children
        {
            get { return m_Children; }
        }

        /// <summary>
        /// Message rows stand in the tree only when messages are shown there; else they stay
        /// hidden children of their item.
        /// </summary>
        private bool InTree
        {
            get { return m_ShowMessagesUp || Convert.ToInt32(Row["ItemType"]) != (int)ItemTypes.FromBackLogMessage; }
        }

        /// <summary>
        /// Builds the tree collapsed, with only the roots shown, and puts each node in its
        /// row's node column.
        /// </summary>
        public static DataNode[] loadRoots(DataTable table, bool showMessagesUp)
        {
            Dictionary<int, DataNode> nodes = new Dictionary<int, DataNode>();
            List<DataNode> roots = new List<DataNode>();
            foreach (DataRow row in table.Rows)
                nodes[Convert.ToInt32(row["ID"])] = new DataNode(row, showMessagesUp);
            foreach (DataRow row in table.Rows)
            {
                DataNode parent;
                DataNode node = nodes[Convert.ToInt32(row["ID"])];
                if (nodes.TryGetValue(Convert.ToInt32(row["ParentID"]), out parent))
                    parent.m_Children.Add(node);
                else
                    roots.Add(node);
            }
            int order = 0;
            Reset(roots, true, ref order);
            return roots.ToArray();
        }

        private static void Reset(List<DataNode> siblings, bool visible, ref int order)
        {
            DataNode last = siblings.LastOrDefault(n => n.InTree);
            foreach (DataNode node in siblings)
            {
                node.Row["node"] = node;
                node.Row["Expanded"] = false;
                node.Row["Visible"] = visible && node.InTree;
                node.Row["LastItem"] = node == last;
                node.Row["nodeOrder"] = order++;
                Reset(node.m_Children, false, ref order);
            }
        }

        /// <summary>
        /// Expands or collapses the node: its children are shown or hidden, and so are the
        /// children of those that are expanded.
        /// </summary>
        public void Toggle()
        {
            bool expanded = !Convert.ToBoolean(Row["Expanded"]);
            Row["Expanded"] = expanded;
            ShowChildren(expanded);
        }

        private void ShowChildren(bool show)
        {
            foreach (DataNode child in m_Children)
            {
                child.Row["Visible"] = show && child.InTree;
                if (Convert.ToBoolean(child.Row["Expanded"]))
                    child.ShowChildren(show);
            }
        }
    }
}
