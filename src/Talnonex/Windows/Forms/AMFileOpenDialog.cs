/*
 * Provides a modal dialog for browsing storage devices, their storage areas and the data items of
 * a chosen type in an area, and it returns the chosen item name with its device and area.
 * Construction fills two lists that run parallel to the two combos: the file-type table behind the
 * type combo, and the availableDrives entries behind the look-in combo, with disk entries first
 * and SQL entries after them. The nested SQL area paths in those entries are turned into a tree
 * through a temporary XML file. Combo changes, Enter in the name box, double-clicks and the Open
 * and folder-up buttons all lead into RefreshDataTypesListView. That method either lists a
 * device's areas or has EnumerateItemsOfType write DataItem.xml, deserializes it and fills the
 * view through LoadList. Combo indexes are used directly as list indexes, so the add order of each
 * list must match its combo.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Microsoft.Win32;

using Talnonex.ConversionUtility;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.Utils;
using Talnonex.Workers;
using Talnonex.List;
using Talnonex.AccuMarkUtils;
using Talnonex.Combo;
using Talnonex.RegistryKit;

namespace Talnonex.Windows.Forms
{
	/// <summary>
	/// FileOpen Dialog used to open a file in AccuMark
	/// </summary>
	public class AMFileOpenDialog : System.Windows.Forms.Form
	{
		#region class field variables
		
		// default char used to separate entries in the StorageArea path string
		const char defaultSeparator='#';
		
		/// <summary>
		/// Entries behind the look-in combo, in the same order as its items. InitializeComponent
		/// replaces the list made in the constructor with the one it hands to the combo, and
		/// findStorageDrives fills that list.
		/// </summary>
		private ArrayList availableDrives;
		/// <summary>
		/// File types in the order shown in the type combo; RefreshDataTypesListView reads the
		/// entry at the combo's selected index.
		/// </summary>
		private ArrayList fileTypes;
		private ArrayList availableStorageDevices;
		// The device of each database area path, so that the combo's area entries keep it.
		private Hashtable sqlAreaDevices = new Hashtable();
		/// <summary>
		/// Items of the last successful enumeration, read back from DataItem.xml and filtered by
		/// LoadList.
		/// </summary>
		private ArrayOfDataItem dataItems;
		/// <summary>
		/// Current column layout as a ListViewModes value; ChangeColumns compares against it, and
		/// the double-click and Open handlers use it to tell area rows from item rows.
		/// </summary>
		private int ListViewMode;

		/// <summary>
		/// Element names of the temporary SQL area tree: top-level areas become StorageArea
		/// elements and nested ones become Folder elements.
		/// </summary>
		private const string storageArea = "StorageArea";
		private const string folder = "Folder";

		private string m_StorageArea;
		private string m_StorageDevice;
		private string m_ItemName;
		#endregion

		#region public variables			

		/// <summary>
		/// Seeded from the registry and updated as the user picks entries; the constructor already
		/// makes the initial combo selection, so setting this afterwards does not move the combo.
		/// </summary>
		public string StorageDevice
		{
			get{return this.m_StorageDevice;}
			set{this.m_StorageDevice = value;}
		}

		/// <summary>
		/// Empty means no area is chosen, and RefreshDataTypesListView then lists the device's
		/// areas instead of items.
		/// </summary>
		public string StorageArea
		{
			get{return this.m_StorageArea;}
			set{this.m_StorageArea = value;}
		}

		/// <summary>
		/// Set only when Open is pressed with an item row focused; otherwise it stays null.
		/// </summary>
		public string ItemName
		{
			get{return this.m_ItemName;}
		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listViewItems;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolStripButtonBack;
		private System.Windows.Forms.ToolStripButton toolStripButtonFolderUp;
		private System.Windows.Forms.ToolStripButton toolStripButtonNewFolder;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxFileName;
		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBoxFilesType;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderType;
		private System.Windows.Forms.CheckBox checkBoxFileNameFilterLookup;
		private System.Windows.Forms.StatusStrip statusStrip;
		private ToolStripStatusLabel toolStripStatus;
		private ToolStripDropDownButton toolStripButtonView;
		private ToolStripMenuItem toolStripMenuItemViewList;
		private ToolStripMenuItem toolStripMenuItemViewDetails;
		private Label label1;
		private ImageList imageListCombo;
		private ComboBoxStorageArea comboBoxLookIn;
		/// <summary>
		/// Starts at -1, which matches no column, so the first header click always sorts ascending.
		/// </summary>
		private int sortColumn = -1;

		public AMFileOpenDialog()
		{
			availableDrives = new ArrayList();
			this.fileTypes = new ArrayList();
			this.availableStorageDevices = new ArrayList();
			this.ListViewMode = 0;
			this.m_StorageArea = AMRegistryItems.StorageArea;
			this.m_StorageDevice = AMRegistryItems.StorageDevice;

			// InitializeComponent must run before the combos are filled. Because the type combo is
			// filled while the look-in combo is still empty, its change handler returns early, and
			// the first real listing comes from initDriveCombo.
			this.InitializeComponent();

			comboBoxLookIn.ImageListCombo = this.imageListCombo;
			//
			// Initialize file types combobox and drive combobox
			//
			FillFileTypesCombo();
			initFileTypesCombo();
			// Must precede initDriveCombo, which only copies entries already in availableDrives.
			findStorageDrives();
			initDriveCombo();

			this.listViewItems.View = View.List;
		}
		
		/// <summary>
		/// Each entry holds the file type passed to EnumerateItemsOfType, the image index used for
		/// its rows, and the combo text; the add order is the combo order.
		/// </summary>
		private void FillFileTypesCombo()
		{
			// Digitizer Data
			fileTypes.Add(new FileTypeStruct(27,2,Properties.Resource.DigitizeData));

			// Model
			fileTypes.Add(new FileTypeStruct(12,3,Properties.Resource.Model));

			// Piece
			fileTypes.Add(new FileTypeStruct(20,4,Properties.Resource.Piece));

			// PieceList
			fileTypes.Add(new FileTypeStruct(21,5,Properties.Resource.PieceList));

			// Rule Table
			fileTypes.Add(new FileTypeStruct(23,6,Properties.Resource.RuleTable));

			// Notch Table 
			fileTypes.Add(new FileTypeStruct(17, 7, Properties.Resource.NotchTable));

			// Storage Areas
			fileTypes.Add(new FileTypeStruct(28,8,Properties.Resource.SA));
		}

		public void initFileTypesCombo()
		{
			foreach(FileTypeStruct ft in fileTypes)
			{
				this.comboBoxFilesType.Items.Add(ft.FileTypeText);
			}
			// The storage-area type is selected first, so the dialog opens listing areas rather
			// than items.
			this.comboBoxFilesType.SelectedItem = Properties.Resource.SA;
		}

		/// <summary>
		/// Rows follow the nine data-type columns that ChangeColumns sets up; iconIndex comes from
		/// the chosen file type.
		/// </summary>
		private void LoadList(int iconIndex)
		{
			ChangeColumns((int) ListViewModes.DataTypes);

			W3CDateTime tempTime;
			int count = 0;
			string filter = this.textBoxFileName.Text;

			// An empty name box with the lookup box unchecked matches everything; with the box
			// checked, the empty text is passed to Wildcard.Match unchanged.
			if (string.IsNullOrEmpty(filter) && !this.checkBoxFileNameFilterLookup.Checked) 
			{ 
				filter = "*"; 
			}

			// Load Sub ListItems
			this.listViewItems.Items.Clear();
			
			// The view was already cleared above, so it ends empty with a zero count.
			if (this.dataItems.DataItem == null)
			{
				//  For some reason returns null if there are no items
				this.toolStripStatus.Text ="0"+Properties.Resource.statusBarFileOpen;
				return;
			}
			foreach(ArrayOfDataItemDataItem item in this.dataItems.DataItem)
			{
				if(Wildcard.Match(filter,item.name))
				{
					ListViewItem subItem = new ListViewItem(item.name,iconIndex);
					subItem.SubItems.Add(item.size);
					subItem.SubItems.Add(item.type);
					// Each timestamp is parsed from its W3C form and shown in the universal
					// sortable ("u") pattern.
					tempTime = W3CDateTime.Parse(item.modified);
					subItem.SubItems.Add(string.Format("{0:u}",tempTime.DateTime));
					subItem.SubItems.Add(item.modifieduser);
					tempTime = W3CDateTime.Parse(item.created);
					subItem.SubItems.Add(string.Format("{0:u}",tempTime.DateTime));
					subItem.SubItems.Add(item.createduser);
					tempTime = W3CDateTime.Parse(item.previousmodified);
					subItem.SubItems.Add(string.Format("{0:u}",tempTime.DateTime));
					subItem.SubItems.Add(item.previousmodifieduser);
					this.listViewItems.Items.Add(subItem);    
					count++;
				}					
			}

			// The warning names the typed text only when nothing matched it; an empty box never
			// warns.
			if(count==0 && !string.IsNullOrEmpty(this.textBoxFileName.Text)) 
			{
				MessageBox.Show(this.textBoxFileName.Text+XMLUtils.RemoveAutoProtection(Properties.Resource.fileNameNotFoundMsg),Properties.Resource.fileNameNotFoundTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}

			this.toolStripStatus.Text = Convert.ToString(count) + Properties.Resource.statusBarFileOpen;
		}

		/// <summary>
		/// Items are added in availableDrives order, which keeps combo index i on list entry i.
		/// </summary>
		public void initDriveCombo()
		{
			foreach (StorageAreaInfo sai in availableDrives)
			{
				     comboBoxLookIn.Items.Add(sai.ComboItem);
			}

			// If the combo holds this item, selecting it raises SelectedIndexChanged, which
			// performs the first listing. Device entries carry an empty area, so that selection
			// also clears the stored area.
			comboBoxLookIn.SelectedItem = m_StorageDevice;
			this.toolStripButtonFolderUp.Enabled = false;
		}


		/// <summary>
		/// Disk devices come first, each followed by its areas at level 1. Then come all SQL device
		/// entries, followed by their areas as a tree built by FillComboWithSqlData.
		/// </summary>
		public void findStorageDrives()
		{
			StringCollection diskDevices = StorageAreas.GetDiskDevices();
			StringCollection diskAreas;
			StorageAreaInfo SAI;

			if (diskDevices != null)
			{
				foreach (string strDiskDevice in diskDevices)
				{
					// A failure for one device is written to the console and the remaining devices
					// are still read; entries added before the failure stay in the list.
					try
					{
						SAI = new StorageAreaInfo(strDiskDevice,
							string.Empty,
							(int) AreaDeviceTypes.None,
							0,
							"Disk.ico");
						this.availableDrives.Add(SAI);

						diskAreas = StorageAreas.GetDiskAreasForDevice(strDiskDevice);
						foreach (string area in diskAreas)
						{
							SAI = new StorageAreaInfo(strDiskDevice,
								area,
								(int) AreaDeviceTypes.Directory,
								1,
                                "Folder.ico");
							this.availableDrives.Add(SAI);
						}
					}
					catch(Exception e)
					{
						Console.WriteLine(e.Message);				
					}
				}
			}

			StringCollection sqlDevices = StorageAreas.GetSQLDevices();
			// SQL areas are gathered across all devices and appended after every SQL device entry,
			// not under their own device.
			ArrayList sqlAreas = new ArrayList();
			if (sqlDevices != null)
			{
				foreach (string sqlDevice in sqlDevices)
				{
					try
					{
						SAI = new StorageAreaInfo(sqlDevice,
							string.Empty,
							(int) AreaDeviceTypes.None,
							0,
							"Disk.ico");
						this.availableDrives.Add(SAI);

						StringCollection areas = StorageAreas.GetSQLAreasForDevice(sqlDevice);

						foreach (string area in areas)
						{
							sqlAreas.Add(area);
							// Keyed by the area string, so if two devices report the same string
							// the later device wins.
							sqlAreaDevices[area] = sqlDevice;
						}
					}
					catch(Exception e)
					{
						Console.WriteLine(e.Message);				
					}
				}
				FillComboWithSqlData(sqlAreas);
			}
		}
		
		/// <summary>
		/// Builds a tree from '#'-separated area paths, one depth per pass, and stops after a pass
		/// in which no path reaches that depth. The tree is saved to SQLStorageAreas.xml in the
		/// working directory and read back in document order, so each nested area follows its
		/// parent in availableDrives. An empty list still writes and reads an empty document.
		/// </summary>
		private void FillComboWithSqlData(ArrayList sqlAreas)
		{
			if (sqlAreas== null)
			{
				return;
			}

			Hashtable hash = new Hashtable();
			bool moreLevels = true;
			int level = 0;

			StorageAreaInfo SAI;

			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<StorageAreas />");

			while (moreLevels)
			{
				moreLevels = false;
				foreach(string item in sqlAreas)
				{
					// For "A#B#C", level 0 yields segment "A" with no parent, level 1 yields "B"
					// under "A", level 2 yields "C" under "A#B", and level 3 yields an empty info
					// that fails the test below.
					SAI = this.getPartialName(item, level);
					if (SAI.SA != null || SAI.SD != null)
					{
						moreLevels = true;
						// getPartialName leaves the device empty, so it is restored here from the
						// map built by findStorageDrives.
						SAI.SD = (string) sqlAreaDevices[item];
						// A prefix shared by several paths gets only one element; the bare block
						// below runs whenever this line does not skip.
						if (hash.ContainsKey(SAI.fullName)) continue;
						{
							XmlElement parentElement;
							XmlElement folderElement;
							parentElement = hash[SAI.parentName] as XmlElement;

							// With no parent element found, the entry becomes a top-level
							// StorageArea. It is keyed by its segment when this is the path's last
							// segment (Level - 1 equals the depth); otherwise it is keyed by
							// SAI.Name.
							if (parentElement == null)
							{
								if (SAI.Level -1 == level)
								{
									parentElement =  doc.CreateElement(storageArea);
									hash.Add(SAI.SA, parentElement);
								}
								else
								{
									parentElement = doc.CreateElement(storageArea);
									hash.Add(SAI.Name, parentElement);
								}
								parentElement.SetAttribute("SA", SAI.SA);
								parentElement.SetAttribute("SD", SAI.SD);
								parentElement.SetAttribute("Type", "1");
								parentElement.SetAttribute("Level", Convert.ToString(SAI.Level));
								parentElement.SetAttribute("Icon", "Folder.ico");
								doc.DocumentElement.AppendChild(parentElement);
							}
							else
							{
								// Nested areas become Folder elements with type 2 and the SQL
								// folder icon; each is keyed by fullName so that deeper levels can
								// find it as their parent.
								folderElement = doc.CreateElement(folder);
								folderElement.SetAttribute("SA", SAI.SA);
								folderElement.SetAttribute("SD", SAI.SD);
								folderElement.SetAttribute("Type", "2");
								folderElement.SetAttribute("Level", Convert.ToString(SAI.Level));
								folderElement.SetAttribute("Icon", "SQLFolder.ico");
								parentElement.AppendChild(folderElement);
								hash.Add(SAI.fullName, folderElement);
							}
						}
					} 
				}
				level++;
			}

			doc.Save("SQLStorageAreas.xml");

			XmlTextReader reader = new XmlTextReader("SQLStorageAreas.xml");
			reader.XmlResolver = null;
			{
				StorageAreaInfo aInfo;
				while (reader.Read())
				{
					// Each element except the root becomes a look-in entry, with Type and Level
					// read back as 16-bit integers.
					if ((reader.NodeType == XmlNodeType.Element) && (reader.Name != "StorageAreas"))
					{
						Console.WriteLine("NodeType: {0} NodeName: {1}", reader.NodeType, reader.Name);
						aInfo = new StorageAreaInfo(reader.GetAttribute("SD"), reader.GetAttribute("SA"), Convert.ToInt16(reader.GetAttribute("Type")), Convert.ToInt16(reader.GetAttribute("Level")), reader.GetAttribute("Icon"));
						availableDrives.Add(aInfo);
					}
				}
			}
			reader.Close();
		}

		/// <summary>
		/// Returns the segment of a '#'-separated path at the given depth, together with its path
		/// up to that segment and its parent path, both rebuilt with '#'. The level passed is the
		/// total segment count, not the depth. Depth 0 gets type None and no parent, and deeper
		/// segments get Directory. A depth past the last segment returns a default StorageAreaInfo.
		/// </summary>
		public StorageAreaInfo getPartialName(string item, int level)
		{
			StorageAreaInfo retVal = new StorageAreaInfo();
			string[] segments = item.Split(defaultSeparator);
			if (segments.Length-1 >= level) 
			{
				
				System.Text.StringBuilder prefix = new System.Text.StringBuilder();
				for (int i = 0; i <= level -1; i++)
				{
					prefix.Append(segments[i]);
					prefix.Append(defaultSeparator);
				}
				if (prefix.Length > 0)
				{
					retVal = new StorageAreaInfo(
						string.Empty, 
						segments[level],
						(int) AreaDeviceTypes.Directory,
						segments.Length,
						prefix.ToString(0, prefix.Length -1) + defaultSeparator + segments[level],
						prefix.ToString(0, prefix.Length -1));
				}
				else
				{
					retVal = new StorageAreaInfo(
						string.Empty,
						segments[level],
						(int) AreaDeviceTypes.None,
						segments.Length,
						segments[level],
						string.Empty);
				}
			   return retVal;
			}
			else 
				return new StorageAreaInfo();
		}
		
		#region event handlers
		
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();			
		}

		private void comboBoxFilesType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			/* If user is looking for Storage Areas then lookin combo should list devices else
			 * lookin combo should list areas.
			 * */

			this.RefreshDataTypesListView();
		}

		private void comboBoxLookIn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo index doubles as the availableDrives index; the chosen entry's device and
			// area become the dialog's current ones before the refresh.
			this.m_StorageDevice = ((StorageAreaInfo) this.availableDrives[this.comboBoxLookIn.SelectedIndex]).SD;
			this.m_StorageArea = ((StorageAreaInfo) this.availableDrives[this.comboBoxLookIn.SelectedIndex]).SA;
			this.RefreshDataTypesListView();
		}
		
		/// <summary>
		/// Look all the areas for the storage device and refreshes the list view.
		/// </summary>
		/// <param name="SD">Storage device to look for.</param>
		private void RefreshDriveListView(string SD)
		{
			this.ChangeColumns((int) ListViewModes.StorageArea);
			this.listViewItems.Items.Clear();
			
			// When the device returns null or no areas, the view stays cleared and the status text
			// keeps its previous value.
			StringCollection areas = StorageAreas.GetAreasForDevice(SD);
			if (areas != null)
			{
				if (areas.Count > 0)
				{
					ListViewItem item;
					foreach(string area in areas)
					{
						// Image index 1 is the Folder.ico key in imageListCombo.
						item = new ListViewItem(area,1);
						item.SubItems.Add(Properties.Resource.SA);
						this.listViewItems.Items.Add(item);
					}
					this.toolStripStatus.Text = Convert.ToString(areas.Count) + Properties.Resource.statusBarFileOpenSA;
				}
			}
		}

		/// <summary>
		/// If needed, change the columns available in the list view.
		/// </summary>
		/// <remarks>
		/// For Storage Areas we want the columns: Name and Type
		/// For Data Types we want the columns: Name, Type, Last Modified, User,
		/// Created, User, Previous Modified, User
		/// </remarks>
		private void ChangeColumns(int fileType)
		{
			// Rebuilding only on a mode change keeps user-adjusted column widths while the layout
			// stays the same.
			if (this.ListViewMode != fileType)
			{
				this.listViewItems.Columns.Clear();

				if ((ListViewModes) fileType == ListViewModes.StorageArea)
				{
					this.listViewItems.Columns.Add("Name", 116, HorizontalAlignment.Left);
					this.listViewItems.Columns.Add("Type", 77, HorizontalAlignment.Right);
					this.ListViewMode = (int) ListViewModes.StorageArea;
				}
				else
				{
					this.listViewItems.Columns.Add("Name",116,HorizontalAlignment.Left);
					this.listViewItems.Columns.Add("Size",77,HorizontalAlignment.Right);
					this.listViewItems.Columns.Add("Type",146,HorizontalAlignment.Left);
					this.listViewItems.Columns.Add("Last Modified",121,HorizontalAlignment.Left);
					this.listViewItems.Columns.Add("User",51,HorizontalAlignment.Left);
					this.listViewItems.Columns.Add("Created",122,HorizontalAlignment.Left);
					this.listViewItems.Columns.Add("User",52,HorizontalAlignment.Left);
					this.listViewItems.Columns.Add("Previous Modified",122,HorizontalAlignment.Left);
					this.listViewItems.Columns.Add("User",52,HorizontalAlignment.Left);
					this.ListViewMode = (int) ListViewModes.DataTypes;
				}
			}
		}
	    
		/// <summary>
		/// Resolution order: with either combo unselected, nothing happens. The storage-area type
		/// lists the selected entry's device, and an empty current area lists the current device's
		/// areas. Otherwise items of the chosen type are enumerated.
		/// </summary>
		private void RefreshDataTypesListView()
		{
			if(this.comboBoxLookIn.SelectedIndex == -1 || this.comboBoxFilesType.SelectedIndex == -1)
			{
				return;
			}

			int retval = -1;
			StorageAreaInfo SAInfo = (StorageAreaInfo) this.availableDrives[this.comboBoxLookIn.SelectedIndex];

			string icon = SAInfo.Icon;
			string storageArea = SAInfo.SA;
			string storageDevice = SAInfo.SD;

			FileTypeStruct fts = (FileTypeStruct) this.fileTypes[this.comboBoxFilesType.SelectedIndex];
			int fileType = fts.FileType;
			int iconType = fts.IconType;

			// Going up is enabled only when both the selected entry and the stored state name an
			// area.
			if (string.IsNullOrEmpty(storageArea) || string.IsNullOrEmpty(this.m_StorageArea))
			{
				this.toolStripButtonFolderUp.Enabled = false;
			}
			else
			{
				this.toolStripButtonFolderUp.Enabled = true;
			}

			if (this.comboBoxFilesType.Text == Properties.Resource.SA)
			{
				this.RefreshDriveListView(storageDevice);
				return;
			}

			if (string.IsNullOrEmpty(m_StorageArea))
			{
				this.RefreshDriveListView(Convert.ToString(m_StorageDevice));
				return;
			}

			// A device row has no area of its own, so the area chosen earlier is used and the
			// combo is moved onto it. That selection change can run this method again through the
			// combo handler before the enumeration below.
			if (icon == "Disk.ico")
			{
				storageArea = this.m_StorageArea;
				this.comboBoxLookIn.SelectedItem = this.m_StorageArea;

			}

			// The enumeration writes DataItem.xml, which is read back from the current directory;
			// on any result other than OK, the view keeps its previous rows.
			retval = acmk2xml.EnumerateItemsOfType(fileType, storageDevice, storageArea, "DataItem.xml", null);

			if (retval == (int) assm_ConvertReturnValue.ACMK_OK)
			{
				TextReader reader = new StreamReader(Environment.CurrentDirectory + @"\" + "DataItem.xml");
	            
				XmlSerializer serializer = new XmlSerializer(typeof(ArrayOfDataItem));
				dataItems = serializer.Deserialize(reader) as ArrayOfDataItem;
				reader.Close();

				this.LoadList(iconType);
			}
		}
		
		/// <summary>
		/// Set the toolStripMenuItemView to the check state to true for Details and adjusts the view
		/// so that the details are displayed.
		/// </summary>
		private void toolStripMenuItemViewDetails_Click(object sender, System.EventArgs e)
		{
			this.listViewItems.View = View.Details;
			this.toolStripMenuItemViewDetails.Checked = true;
			this.toolStripMenuItemViewList.Checked = false;
		}

		/// <summary>
		/// Set the toolStripMenuItemView to the check state to true for List and adjusts the view
		/// so that the list is displayed.
		/// </summary>
		private void toolStripMenuItemViewList_Click(object sender, System.EventArgs e)
		{
			this.listViewItems.View = View.List;
			this.toolStripMenuItemViewDetails.Checked = false;
			this.toolStripMenuItemViewList.Checked = true;
		}

		private void listViewItems_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// A new column starts ascending and a repeated click flips the order. Assigning the
			// comparer afterwards makes the list view sort again by the clicked column.
			if (e.Column != sortColumn)
			{
				// Set the sort column to the new column.
				sortColumn = e.Column;
				// Set the sort order to ascending by default.
				listViewItems.Sorting = SortOrder.Ascending;
			}
			else
			{
				// Determine what the last sort order was and change it.
				if (listViewItems.Sorting == SortOrder.Ascending)
					listViewItems.Sorting = SortOrder.Descending;
				else
					listViewItems.Sorting = SortOrder.Ascending;
			}

			// Call the sort method to manually sort.
			listViewItems.Sort();
			// Set the ListViewItemSorter property to a new 
			// ListViewItemComparer object.
			this.listViewItems.ListViewItemSorter = new ListViewItemComparer(e.Column,
				listViewItems.Sorting);

		}

		private void listViewItems_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListView tempListView = (ListView) sender;
			// Only area rows react: the focused row's text becomes the current area, the device
			// comes from the selected look-in entry, and the combo moves to that area before its
			// items are listed. buttonOpen_Click passes null event data, which is not read.
			if(this.ListViewMode == (int) ListViewModes.StorageArea)
			{
				this.StorageArea = tempListView.FocusedItem.Text;
				this.StorageDevice = ((StorageAreaInfo) this.availableDrives[this.comboBoxLookIn.SelectedIndex]).SD;
				this.comboBoxLookIn.SelectedItem = this.m_StorageArea;
				this.RefreshDataTypesListView();
			}
		}

		private void toolStripButtonFolderUp_Click(object sender, System.EventArgs e)
		{
			StorageAreaInfo SAInfo = (StorageAreaInfo) this.availableDrives[this.comboBoxLookIn.SelectedIndex];
			// Clears the current area and moves the combo back to the device entry, so the refresh
			// lists that device's areas.
			if (!string.IsNullOrEmpty(SAInfo.SA))
			{
				this.StorageArea = string.Empty;
				this.comboBoxLookIn.SelectedItem = SAInfo.SD;
				this.RefreshDataTypesListView();
				this.toolStripButtonFolderUp.Enabled = false;
			}
		}


		private void textBoxFileName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            // Enter re-runs the listing, so the typed text acts as a filter.
            if (e.KeyChar == (char)Keys.Enter)
            {
                this.RefreshDataTypesListView();
            }
		}


		/// <summary>
		/// When no item is focused, clicking the button only refreshes the listing with the current
		/// filter. A focused area is opened; a focused item ends the dialog with OK.
		/// </summary>
		private void buttonOpen_Click(object sender, System.EventArgs e)
		{
			/* This event code is strictly to handle if the focus is not on a valid item.
			 * when user double clicks OpenFileDialog's OK, it checks if any item is not focused
			 * then it does refresh (essentially doing nothing!), if an item is focused it opens out 
			 * the item.*/

			if(this.listViewItems.FocusedItem == null) 
			{
				this.RefreshDataTypesListView();
			}
			else if(this.ListViewMode == (int) ListViewModes.StorageArea)
			{
				this.listViewItems_MouseDoubleClick(this.listViewItems, null);
			}
			else
			{
				// ItemName is stored before DialogResult is set, so it is already in place when
				// the modal dialog closes.
				this.m_ItemName = this.listViewItems.FocusedItem.Text;
				this.DialogResult = DialogResult.OK;
			}
		}
		#endregion

		#region Dispose / InitializeComponent

		protected override void Dispose(bool disposing)
		{
			// The components container owns imageListCombo and is disposed only on explicit
			// disposal.
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides the layout, this creates the availableDrives list handed to the look-in combo,
		/// and it names the image keys whose order gives the indexes used by FillFileTypesCombo and
		/// RefreshDriveListView. Handlers are wired here, so every later selection change fires
		/// them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AMFileOpenDialog));
			this.listViewItems = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
			this.imageListCombo = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonBack = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonFolderUp = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonNewFolder = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonView = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItemViewList = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemViewDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.availableDrives = new System.Collections.ArrayList();
			this.comboBoxLookIn = new ComboBoxStorageArea(this.availableDrives);
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxFileName = new System.Windows.Forms.TextBox();
			this.buttonOpen = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxFilesType = new System.Windows.Forms.ComboBox();
			this.checkBoxFileNameFilterLookup = new System.Windows.Forms.CheckBox();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.toolStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewItems
			// 
			this.listViewItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderType});
			this.listViewItems.FullRowSelect = true;
			resources.ApplyResources(this.listViewItems, "listViewItems");
			this.listViewItems.Name = "listViewItems";
			this.listViewItems.SmallImageList = this.imageListCombo;
			this.listViewItems.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewItems.UseCompatibleStateImageBehavior = false;
			this.listViewItems.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewItems_MouseDoubleClick);
			this.listViewItems.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewItems_ColumnClick);
			// 
			// columnHeaderName
			resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
			// 
			// columnHeaderType
			// 
			resources.ApplyResources(this.columnHeaderType, "columnHeaderType");
			// 
			// imageListCombo
			// 
			this.imageListCombo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCombo.ImageStream")));
			this.imageListCombo.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListCombo.Images.SetKeyName(0, "Disk.ico");
			this.imageListCombo.Images.SetKeyName(1, "Folder.ico");
			this.imageListCombo.Images.SetKeyName(2, "DigitizeData.ico");
			this.imageListCombo.Images.SetKeyName(3, "Model.ico");
			this.imageListCombo.Images.SetKeyName(4, "Piece.ico");
			this.imageListCombo.Images.SetKeyName(5, "PieceList.ico");
			this.imageListCombo.Images.SetKeyName(6, "Style.ico");
			this.imageListCombo.Images.SetKeyName(7, "NotchFM.ico");
			this.imageListCombo.Images.SetKeyName(8, "Ruletable.ico");
			this.imageListCombo.Images.SetKeyName(9, "SQLFolder.ico");
			// 
			// toolStrip
			// 
			this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.GripMargin = new System.Windows.Forms.Padding(3);
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBack,
            this.toolStripButtonFolderUp,
            this.toolStripButtonNewFolder,
            this.toolStripButtonView});
			this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// toolStripButtonBack
			// 
			this.toolStripButtonBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonBack, "toolStripButtonBack");
			this.toolStripButtonBack.Name = "toolStripButtonBack";
			// 
			// toolStripButtonFolderUp
			// 
			this.toolStripButtonFolderUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonFolderUp, "toolStripButtonFolderUp");
			this.toolStripButtonFolderUp.Name = "toolStripButtonFolderUp";
			this.toolStripButtonFolderUp.Click += new System.EventHandler(this.toolStripButtonFolderUp_Click);
			// 
			// toolStripButtonNewFolder
			// 
			this.toolStripButtonNewFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonNewFolder, "toolStripButtonNewFolder");
			this.toolStripButtonNewFolder.Name = "toolStripButtonNewFolder";
			// 
			// toolStripButtonView
			// 
			this.toolStripButtonView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemViewList,
            this.toolStripMenuItemViewDetails});
			resources.ApplyResources(this.toolStripButtonView, "toolStripButtonView");
			this.toolStripButtonView.Name = "toolStripButtonView";
			// 
			// toolStripMenuItemViewList
			// 
			this.toolStripMenuItemViewList.Checked = true;
			this.toolStripMenuItemViewList.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItemViewList.Name = "toolStripMenuItemViewList";
			resources.ApplyResources(this.toolStripMenuItemViewList, "toolStripMenuItemViewList");
			this.toolStripMenuItemViewList.Click += new System.EventHandler(this.toolStripMenuItemViewList_Click);
			// 
			// toolStripMenuItemViewDetails
			// 
			this.toolStripMenuItemViewDetails.Name = "toolStripMenuItemViewDetails";
			resources.ApplyResources(this.toolStripMenuItemViewDetails, "toolStripMenuItemViewDetails");
			this.toolStripMenuItemViewDetails.Click += new System.EventHandler(this.toolStripMenuItemViewDetails_Click);
			// 
			// comboBoxLookIn
			// 
			this.comboBoxLookIn.BackColor = System.Drawing.SystemColors.Window;
			this.comboBoxLookIn.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxLookIn.DropDownHeight = 200;
			this.comboBoxLookIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLookIn.DropDownWidth = 200;
			this.comboBoxLookIn.ForeColor = System.Drawing.SystemColors.WindowText;
			this.comboBoxLookIn.ImageListCombo = null;
			resources.ApplyResources(this.comboBoxLookIn, "comboBoxLookIn");
			this.comboBoxLookIn.Name = "comboBoxLookIn";
			this.comboBoxLookIn.SelectedIndexChanged += new System.EventHandler(this.comboBoxLookIn_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// textBoxFileName
			// 
			resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFileName_KeyPress);
			// 
			// buttonOpen
			// 
			resources.ApplyResources(this.buttonOpen, "buttonOpen");
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.UseVisualStyleBackColor = true;
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// comboBoxFilesType
			// 
			this.comboBoxFilesType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFilesType.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxFilesType, "comboBoxFilesType");
			this.comboBoxFilesType.Name = "comboBoxFilesType";
			this.comboBoxFilesType.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilesType_SelectedIndexChanged);
			// 
			// checkBoxFileNameFilterLookup
			// 
			resources.ApplyResources(this.checkBoxFileNameFilterLookup, "checkBoxFileNameFilterLookup");
			this.checkBoxFileNameFilterLookup.Name = "checkBoxFileNameFilterLookup";
			this.checkBoxFileNameFilterLookup.UseVisualStyleBackColor = true;
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatus});
			resources.ApplyResources(this.statusStrip, "statusStrip");
			this.statusStrip.Name = "statusStrip";
			// 
			// toolStripStatus
			// 
			this.toolStripStatus.Name = "toolStripStatus";
			resources.ApplyResources(this.toolStripStatus, "toolStripStatus");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// AMFileOpenDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.comboBoxLookIn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.checkBoxFileNameFilterLookup);
			this.Controls.Add(this.comboBoxFilesType);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOpen);
			this.Controls.Add(this.textBoxFileName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.listViewItems);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AMFileOpenDialog";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
