/*
 * Two integer-backed enumerations name result grid columns and icon columns; with no explicit
 * values, members number from zero in declaration order, so reordering them changes their integer
 * values.
 */
using System.Windows.Forms;

namespace Talnonex.GUILibrary
{
	/// <summary>
	/// Column types
	/// </summary>
	public enum DataGridResultsColumns : int{
		Root,
		result,
		saved,
		errors,
		warnings,
		Expanded,
		Level,
		fileWithoutExtension,
		filter,
		fullPath,
		Destination,
		message,
		ParentID,
		ID,
		ItemType,
		Status,
		LastItem,
		ImageIndex,
	}

	/// <summary>
	/// Column types
	/// </summary>
	public enum IconColumnType : int{
		Level,
		Expanded,
		Result,
	}
}
