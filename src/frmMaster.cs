/*
 * Runs the main window of a pen-note viewer and recorder. Saved notebooks are read from the
 * subfolders of the configured output path into a dictionary keyed by each XML's DeviceID text.
 * They are listed in a nested grid of devices and pages, and a clicked page is drawn into an
 * InkOverlay on a label sized to an A5 page at the current zoom. Checked state lives in the
 * bCheckedStatus columns of ALLParentTable and AllChildTable, and the grid is rebuilt from those
 * two tables plus listiNoteParentID, the sorted list of expanded parents. In online mode the pen
 * controller's reports are passed to cOnline.DrawStrokes together with CurrentNoteBook, the page
 * index and the overlay, and Save writes that notebook as XML to a new folder under the output
 * path. Checked notebooks can be exported to PDF with PdfSharp, or recognized and saved as Word
 * documents through two background-worker dialogs.
 */
using Microsoft.Ink;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ePenGateway;
using iScribe.MyScriptEngine;
using iScribe.Online;
using iScribe.PageLayout;
using iScribe.PageNoteData;
using iScribe.PlayStrokes;
using iScribe.Properties;
namespace iScribe
{
	public class frmMaster : Form
	{
		/// <summary>
		/// Keyed by the DeviceID text read from each imported XML, which for files written by
		/// SaveDeviceData is the same MAC_user_time string used as the folder name. ImportXML fills
		/// it and online connect clears it.
		/// </summary>
		private ConcurrentDictionary<string, NoteBook> DeviceMacNoteBookDictionary = new ConcurrentDictionary<string, NoteBook>();

		private string sSourcePath = string.Empty;

		/// <summary>
		/// Passed to the controller on connect and written as an integer into the DeviceType
		/// element of saved XML.
		/// </summary>
		private eDeviceType _eDeviceType = eDeviceType.COLORFILM;

		/// <summary>
		/// Written into the Version element of every saved XML.
		/// </summary>
		private string ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

		/// <summary>
		/// Set once in frmMaster_Load from the A5 page setup and written into the Orientation
		/// element.
		/// </summary>
		private int CurrentPageOrientation;

		private InkOverlay oInkOverlay;

		/// <summary>
		/// Parent IDs whose pages are expanded in the grid. It is kept sorted ascending because
		/// ParentChildBinding walks it in step with the ascending IDs of ALLParentTable.
		/// </summary>
		private static List<int> listiNoteParentID = new List<int>();

		private float zoom = 1f;

		/// <summary>
		/// One row per imported notebook: iNoteParentID (1, 2, …), NoteParentName (the dictionary
		/// key) and bCheckedStatus. A fresh table has no columns, which the export and convert
		/// handlers test to see whether saved data was loaded.
		/// </summary>
		private DataTable ALLParentTable = new DataTable();

		/// <summary>
		/// One row per page of every notebook, stored parent after parent so each parent's pages
		/// are contiguous; ParentChildBinding relies on that when it stops scanning.
		/// </summary>
		private DataTable AllChildTable = new DataTable();

		/// <summary>
		/// Upper-cased MAC reported by the controller's version event; used as the prefix of saved
		/// folder and file names.
		/// </summary>
		private string sDeviceMACID = string.Empty;

		private string sDeviceStatus = string.Empty;

		/// <summary>
		/// Held in a field and passed by ref to the controller's initDeletgate; it points at
		/// OnlineDataReportEvt.
		/// </summary>
		private ePenController.returnPointData OnlineData = null;

		private cOnline ocOnline;

		/// <summary>
		/// Index into CurrentNoteBook.PageNotes of the page shown in online mode; −1 means no page
		/// is selected.
		/// </summary>
		private int CurrentPageIndex = -1;

		private NoteBook CurrentNoteBook;

		private PageScaleMode oPageScaleMode;

		/// <summary>
		/// Device coordinate extent. Imported Y values are flipped against it (Y = 14335 − raw),
		/// and it is passed to CreateInkStrokes for online pages.
		/// </summary>
		private int m_nDeviceW = 14335;

		/// <summary>
		/// ARGB value from the colour dialog, handed to cOnline.DrawStrokes for each online report.
		/// </summary>
		private int PenColor = Color.Black.ToArgb();

		/// <summary>
		/// Page last drawn by DrawNote; playback and Stop replay or redraw this page.
		/// </summary>
		private PageNote CurrentPageNote;

		private string CurrentDeviceID;

		/// <summary>
		/// Created lazily by Play and discarded by ResetCanvas, so each new playback starts with a
		/// fresh player.
		/// </summary>
		private cPlayStrokes ocPlayStrokes;

		/// <summary>
		/// Passed by ref into PlayStrokes, which sets it; the timer tick checks it to end playback.
		/// </summary>
		private bool IsPlayCompleted = false;

		/// <summary>
		/// Empty means no content type chosen. Both this and RecogLanguage must be non-empty before
		/// either convert path runs.
		/// </summary>
		private string ContentPartType = string.Empty;

		private string RecogLanguage = string.Empty;

		private bool bIsSaveSuccess = false;

		/// <summary>
		/// True only while Save &amp; Convert is running. Save then records success in
		/// bIsSaveSuccess instead of showing its message box.
		/// </summary>
		private bool bIsSaveAndConvert = false;

		/// <summary>
		/// Folder plus base file name of the last XML save, without extension; Save &amp; Convert
		/// passes it to ConvertData, which appends ".docx".
		/// </summary>
		private string WordOutputFilePath = string.Empty;

		private IContainer components = null;

		private Panel LeftPanel;

		private Panel RightPanel;

		private Label PictureBoxlabel1;

		private Panel BottomPanel;

		private Panel CenterPanel;

		private Button btnSourcePath;

		private DataGridView NestedDG;

		private Button btnExportPdf;

		private Timer PlayTimer;

		private Button btnStop;

		private Button btnPlay;

		private ComboBox cmbSpeed;

		private Label lblSpeed;

		private GroupBox grpBoxPlay;

		private GroupBox grpBoxSourcePath;

		private Label lblDataSourcePath;

		private Label label3;

		private GroupBox grpBoxExport;

		private Button btnConnect;

		private GroupBox grpBoxOnline;

		private Label label2;

		private ComboBox cmbGotoPageNumber;

		private Button btnNext;

		private Button btnPrevious;

		private CheckBox chkBoxConnect;

		private Label lblPageNoteNumber;

		private Button btnSave;

		private Button btnViewSavedData;

		private Label lblMacID;

		private Label label4;

		private Button btnColorPicker;

		private ColorDialog PenColorDialog;

		private Button btnShowHideLeftRightPanels;

		private GroupBox grpBoxConversion;

		private ComboBox cmbRecogLanguage;

		private Label label6;

		private Label label5;

		private ComboBox cmbContentType;

		private Button btnSaveConvert;

		private Button btnConvert;

		public static int PaintFlag = 1;

		/// <summary>
		/// Panel widths captured after the first layout in frmMaster_Load; the show/hide animation
		/// shrinks from and restores to these values.
		/// </summary>
		private static int ActualLeftPanelWidth = 0;

		private static int ActualRightPanelWidth = 0;

		/// <summary>
		/// Signature used to marshal checkbox updates from controller events onto the UI thread
		/// through Invoke.
		/// </summary>
		private delegate void delegateUpdateCheckedStatus(string CheckedStatus);

		/// <summary>
		/// Same marshalling for label text updates.
		/// </summary>
		private delegate void delegateUpdateLabel(string Value, Label ControlName);

		/// <summary>
		/// Starts maximized and sets Bounds to the central 80% of the maximized size, which the
		/// window uses when restored. For a 1920×1040 maximized size that is (192, 104, 1536, 832).
		/// </summary>
		public frmMaster()
		{
			this.InitializeComponent();
			WindowState = FormWindowState.Maximized;
			Size primaryMonitorMaximizedWindowSize = SystemInformation.PrimaryMonitorMaximizedWindowSize;
			Bounds = new Rectangle((int)(primaryMonitorMaximizedWindowSize.Width * 0.1), (int)(primaryMonitorMaximizedWindowSize.Height * 0.1), (int)(primaryMonitorMaximizedWindowSize.Width * 0.8), (int)(primaryMonitorMaximizedWindowSize.Height * 0.8));
			PictureBoxlabel1.Refresh();
			// Double buffering reduces flicker while the ink label is redrawn.
			base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>
		/// The overlay must exist before ResizePicture so ScaleInk can apply the zoom. Setting each
		/// combo to index 0 fires its handler: speed sets a 20 ms interval, the goto-page handler
		/// ignores index 0, and language 0 clears RecogLanguage.
		/// </summary>
		private void frmMaster_Load(object sender, EventArgs e)
		{
			DoubleBuffered = true;
			Size = Screen.PrimaryScreen.WorkingArea.Size;
			Location = new Point(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y);
			oInkOverlay = new InkOverlay(PictureBoxlabel1);
			ResizePicture();
			cmbSpeed.SelectedIndex = 0;
			cmbGotoPageNumber.SelectedIndex = 0;
			cmbRecogLanguage.SelectedIndex = 0;
			PageSetup.A5.PageOrientation = PageLayoutOrientation.Potrait;
			CurrentPageOrientation = (int)PageSetup.A5.PageOrientation;
			// Loads the stored output path so View can import without first opening Configure.
			ReadSourcePath();
			// Widths are read after layout so the show/hide animation restores the designer sizes.
			ActualLeftPanelWidth = LeftPanel.Width;
			ActualRightPanelWidth = RightPanel.Width;
		}

		/// <summary>
		/// A blank setting leaves the current path and label unchanged rather than clearing them.
		/// </summary>
		private void ReadSourcePath()
		{
			if (!string.IsNullOrWhiteSpace(Settings.Default.OutputPath))
			{
				sSourcePath = Settings.Default.OutputPath;
				lblDataSourcePath.Text = sSourcePath;
			}
		}

		private void CenterPanel_Resize(object sender, EventArgs e)
		{
			ResizePicture();
		}

		/// <summary>
		/// Order matters: the zoom change resizes the label, centring then uses the new size, and
		/// the ink transform is set to the same zoom.
		/// </summary>
		private void ResizePicture()
		{
			RecalcZoom();
			RecalcLocation();
			ScaleInk();
		}

		/// <summary>
		/// Switching modes recomputes zoom and position at once; FitPage and FitWidth run the same
		/// steps and differ only inside RecalcZoom, while ActualSize forces a zoom of 1.
		/// </summary>
		internal PageScaleMode iPageScaleMode
		{
			get
			{
				return oPageScaleMode;
			}
			set
			{
				oPageScaleMode = value;
				// AutoScroll is off only for FitPage.
				CenterPanel.AutoScroll = (iPageScaleMode != PageScaleMode.FitPage);
				switch (iPageScaleMode)
				{
				case PageScaleMode.FitPage:
					RecalcZoom();
					RecalcLocation();
					break;
				case PageScaleMode.FitWidth:
					RecalcZoom();
					RecalcLocation();
					break;
				case PageScaleMode.ActualSize:
					Zoom = 1f;
					RecalcLocation();
					break;
				}
			}
		}

		/// <summary>
		/// Setting a new value resizes the label to the A5 screen size times the zoom. That raises
		/// the label's Resize event, which redraws the current online page. Setting an equal value
		/// does nothing.
		/// </summary>
		public float Zoom
		{
			get
			{
				return zoom;
			}
			set
			{
				if (zoom != value)
				{
					zoom = value;
					PageSetup pageSetup = PageSetup.A5.Set(Pagesize.Screen).Set(zoom);
					PictureBoxlabel1.Size = pageSetup.Size;
				}
			}
		}

		/// <summary>
		/// FitPage leaves 20 px of margin and takes the smaller ratio so the whole page fits; for a
		/// 1020×580 client and a 500×560 page, the ratios are 1000/500 = 2 and 560/560 = 1, so Zoom
		/// becomes 1. FitWidth uses the Default page setup with a 40 px margin, and ActualSize and
		/// Custom keep the current zoom.
		/// </summary>
		private void RecalcZoom()
		{
			switch (iPageScaleMode)
			{
			case PageScaleMode.FitPage:
			{
				PageSetup pageSetup = PageSetup.A5.Set(Pagesize.Screen);
				float widthRatio = (CenterPanel.ClientSize.Width - 20) / pageSetup.Width;
				float heightRatio = (CenterPanel.ClientSize.Height - 20) / pageSetup.Height;
				Zoom = Math.Min(widthRatio, heightRatio);
				break;
			}
			case PageScaleMode.FitWidth:
				Zoom = (CenterPanel.ClientSize.Width - 40) / PageSetup.Default.Set(Pagesize.Screen).Width;
				break;
			case PageScaleMode.ActualSize:
			case PageScaleMode.Custom:
				break;
			}
		}

		/// <summary>
		/// Scroll is reset to the top first so the Top computed below is applied to an unscrolled
		/// panel. A label narrower than the client minus 20 is centred; a wider one is pinned 10 px
		/// from the edge. For a client width of 800, a 400 px label sits at 200 and a 790 px label
		/// at 10.
		/// </summary>
		private void RecalcLocation()
		{
			CenterPanel.VerticalScroll.Value = 0;
			PictureBoxlabel1.Left = ((PictureBoxlabel1.Width >= CenterPanel.ClientSize.Width - 20) ? 10 : ((CenterPanel.ClientSize.Width - PictureBoxlabel1.Width) / 2));
			PictureBoxlabel1.Top = ((PictureBoxlabel1.Height >= CenterPanel.ClientSize.Height - 20) ? 10 : ((CenterPanel.ClientSize.Height - PictureBoxlabel1.Height) / 2));
		}

		/// <summary>
		/// Scales only how ink is drawn, not the stored stroke coordinates. The null check covers
		/// resize events that fire before frmMaster_Load creates the overlay.
		/// </summary>
		private void ScaleInk()
		{
			if (oInkOverlay != null)
			{
				Matrix matrix = new Matrix();
				matrix.Scale(Zoom, Zoom);
				oInkOverlay.Renderer.SetViewTransform(matrix);
			}
		}

		/// <summary>
		/// Stops the timer before clearing so no tick draws into the emptied overlay. Setting the
		/// speed to index 0 also resets the interval to 20 ms.
		/// </summary>
		private void ResetCanvas()
		{
			PlayTimer.Stop();
			ClearInkOverlay();
			if (ocPlayStrokes != null)
			{
				ocPlayStrokes.pause = false;
				ocPlayStrokes = null;
			}
			cmbSpeed.SelectedIndex = 0;
			btnPlay.Text = "Play";
			IsPlayCompleted = false;
		}

		/// <summary>
		/// Removes every stroke from the overlay's Ink and queues a repaint of the label.
		/// </summary>
		private void ClearInkOverlay()
		{
			oInkOverlay.Ink.DeleteStrokes();
			PictureBoxlabel1.Invalidate();
		}

		/// <summary>
		/// Runs whenever the zoom changes the label size. In online mode it rebuilds the current
		/// page's strokes and shows "PageNumber / NoteNumber". It assumes CurrentPageIndex is a
		/// valid index whenever the notebook has pages.
		/// </summary>
		private void PictureBoxlabel1_Resize(object sender, EventArgs e)
		{
			if (CurrentNoteBook != null && CurrentNoteBook.PageNotes.Count > 0)
			{
				ClearInkOverlay();
				CurrentNoteBook.PageNotes[CurrentPageIndex].CreateInkStrokes(oInkOverlay.Ink, m_nDeviceW);
				lblPageNoteNumber.Text = CurrentNoteBook.PageNotes[CurrentPageIndex].PageNumber + " / " + CurrentNoteBook.PageNotes[CurrentPageIndex].NoteNumber;
			}
		}

		/// <summary>
		/// Closes and disposes the pen controller connection on every close, connected or not.
		/// </summary>
		private void frmMaster_FormClosing(object sender, FormClosingEventArgs e)
		{
			ePenController.GetInstance()._CloseConnect();
			ePenController.GetInstance()._ConnectDispose();
		}

		private void btnViewSavedData_Click(object sender, EventArgs e)
		{
			MasterLoad();
		}

		/// <summary>
		/// Rebuilds the saved-data view from disk. All dictionaries, tables, grid columns and
		/// expanded parents are cleared first, so the grid ends with every parent collapsed and
		/// unchecked.
		/// </summary>
		internal void MasterLoad()
		{
			ClearInkOverlay();
			DeviceMacNoteBookDictionary.Clear();
			ALLParentTable = new DataTable();
			AllChildTable = new DataTable();
			ResetDataGridView();
			listiNoteParentID.Clear();
			ImportXML();
			ALLParentNotes();
			AllChildnotes(ALLParentTable);
			DatagridviewColumnsCreate();
			ParentChildBinding(listiNoteParentID, tick: false, 0);
		}

		/// <summary>
		/// Each subfolder of the source path is one notebook, but only the first *.xml file in it
		/// is read, and folders without XML are skipped. The //DeviceID text becomes the dictionary
		/// key. Each child of the Notes element is one page whose Category attribute holds
		/// "note_page" and whose text holds the point records.
		/// </summary>
		private void ImportXML()
		{
			if (string.IsNullOrWhiteSpace(sSourcePath))
			{
				return;
			}
			DirectoryInfo sourceFolder = new DirectoryInfo(sSourcePath);
			DirectoryInfo[] directories = sourceFolder.GetDirectories();
			if (directories.Count() <= 0)
			{
				return;
			}
			foreach (DirectoryInfo noteBookFolder in directories)
			{
				FileInfo[] files = noteBookFolder.GetFiles("*.xml");
				// A new, empty notebook per folder, so AddPagetoNoteBook's index j equals the
				// position of the page it appends.
				NoteBook oNoteBookXML = new NoteBook();
				if (files.Length <= 0)
				{
					continue;
				}
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.Load(files[0].FullName);
				string sDeviceID = xmlDocument.DocumentElement.SelectSingleNode("//DeviceID").InnerText;
				XmlNode notesNode = xmlDocument.DocumentElement.SelectSingleNode("//Notes");
				for (int j = 0; j < notesNode.ChildNodes.Count; j++)
				{
					string sNoteNPageID = notesNode.ChildNodes[j].Attributes["Category"].Value;
					string sPageNote = notesNode.ChildNodes[j].InnerText;
					oNoteBookXML = AddPagetoNoteBook(oNoteBookXML, sNoteNPageID, sPageNote, j);
				}
				AddNoteBooktoDictionary(sDeviceID, oNoteBookXML);
			}
		}

		/// <summary>
		/// Category "3_1" gives note 3, page 1; a non-numeric part makes int.Parse throw. Records
		/// are separated by '$' and fields by '|': field 0 is State, field 2 is X, field 1 is
		/// flipped into Y, field 3 is the timestamp and field 4 the ARGB colour. For example
		/// "1|335|500|&lt;timestamp&gt;|-16777216" gives State 1, X 500 and Y 14335 − 335 = 14000.
		/// </summary>
		private NoteBook AddPagetoNoteBook(NoteBook oNoteBookXML, string sNoteNPageID, string sPageNote, int index)
		{
			string[] noteAndPage = sNoteNPageID.Split('_');
			int noteNumber = int.Parse(noteAndPage[0]);
			int pageNumber = int.Parse(noteAndPage[1]);
			string[] records = sPageNote.Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
			PageNote pageNote = new PageNote();
			// The page is appended before it is filled and then reached through PageNotes[index],
			// so index must equal the position just added.
			oNoteBookXML.PageNotes.Add(pageNote);
			PointState pointState = default(PointState);
			oNoteBookXML.PageNotes[index].NoteNumber = noteNumber;
			oNoteBookXML.PageNotes[index].PageNumber = pageNumber;
			for (int i = 0; i < records.Length; i++)
			{
				string[] fields = records[i].Split('|');
				// Convert.ToInt16 throws OverflowException for coordinates or states outside
				// −32768..32767.
				pointState.State = Convert.ToInt16(fields[0]);
				pointState.X = Convert.ToInt16(fields[2]);
				pointState.Y = m_nDeviceW - Convert.ToInt16(fields[1]);
				// The timestamp must be exactly 17 digits in this pattern; any other form makes
				// ParseExact throw FormatException and aborts the import.
				pointState.PointDateTime = DateTime.ParseExact(fields[3], "yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
				pointState.PenColor = Convert.ToInt32(fields[4]);
				oNoteBookXML.PageNotes[index].Data.Add(pointState);
			}
			return oNoteBookXML;
		}

		/// <summary>
		/// TryAdd keeps the first notebook for a DeviceID; a later folder with the same DeviceID is
		/// silently dropped.
		/// </summary>
		private void AddNoteBooktoDictionary(string sDeviceMACID, NoteBook oXMLNotebook)
		{
			DeviceMacNoteBookDictionary.TryAdd(sDeviceMACID, oXMLNotebook);
		}

		/// <summary>
		/// Adds the checked column and starts every parent unchecked.
		/// </summary>
		private void ALLParentNotes()
		{
			ALLParentTable = GetParentsfromDictionary();
			ALLParentTable.Columns.Add("bCheckedStatus", typeof(bool));
			for (int i = 0; i < ALLParentTable.Rows.Count; i++)
			{
				ALLParentTable.Rows[i]["bCheckedStatus"] = false;
			}
		}

		/// <summary>
		/// IDs are numbered from 1 in the dictionary's enumeration order, which for a
		/// ConcurrentDictionary is not guaranteed to follow folder order.
		/// </summary>
		private DataTable GetParentsfromDictionary()
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.AddRange(new DataColumn[]
			{
				new DataColumn("iNoteParentID", typeof(int)),
				new DataColumn("NoteParentName", typeof(string))
			});
			int iNoteParentID = 1;
			foreach (KeyValuePair<string, NoteBook> item in DeviceMacNoteBookDictionary)
			{
				dataTable.Rows.Add(iNoteParentID, item.Key);
				iNoteParentID++;
			}
			return dataTable;
		}

		/// <summary>
		/// Flattens the pages of every parent into AllChildTable in parent order. childRowIndex is
		/// the next row to fill and must equal the table's row count. It advances even when the
		/// copy throws, because AddingRowDataToTable has already appended the row by then.
		/// </summary>
		private void AllChildnotes(DataTable ALLParentTable)
		{
			CreatingTableColumns(AllChildTable);
			int childRowIndex = 0;
			for (int i = 0; i < ALLParentTable.Rows.Count; i++)
			{
				DataTable childsofParents = GetChildsofParents(ALLParentTable.Rows[i]["NoteParentName"].ToString(), Convert.ToInt16(ALLParentTable.Rows[i]["iNoteParentID"]));
				for (int j = 0; j < childsofParents.Rows.Count; j++)
				{
					try
					{
						AddingRowDataToTable(AllChildTable, childRowIndex, childsofParents, j);
					}
					catch (Exception)
					{
					}
					childRowIndex++;
				}
			}
		}

		/// <summary>
		/// The three columns without a type are string columns, so Select filters compare them as
		/// text, for example "iNoteParentID='2'".
		/// </summary>
		private void CreatingTableColumns(DataTable ChildTable)
		{
			ChildTable.Columns.Add("iNoteID");
			ChildTable.Columns.Add("nNoteName");
			ChildTable.Columns.Add("iNoteParentID");
			ChildTable.Columns.Add("bCheckedStatus", typeof(bool));
		}

		private DataTable GetChildsofParents(string sDeviceID, int iNoteParentID)
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.AddRange(new DataColumn[]
			{
				new DataColumn("iNoteID", typeof(string)),
				new DataColumn("nNoteName", typeof(string)),
				new DataColumn("iNoteParentID", typeof(int))
			});
			NoteBook noteBook = DeviceMacNoteBookDictionary[sDeviceID];
			for (int i = 0; i < noteBook.PageNotes.Count; i++)
			{
				string noteNumber = noteBook.PageNotes[i].NoteNumber.ToString();
				string pageNumber = noteBook.PageNotes[i].PageNumber.ToString();
				// The page ID is the parent ID, note number and page number joined by '_'. For
				// example, parent 2, note 3, page 1 gives "2_3_1".
				string iNoteID = iNoteParentID + "_" + noteNumber + "_" + pageNumber;
				// The display name "Page_note_page" is split on '_' by the grid click handler to
				// recover the note and page numbers, so its format must stay in step with that
				// code.
				string nNoteName = "Page_" + noteNumber + "_" + pageNumber;
				dataTable.Rows.Add(iNoteID, nNoteName, iNoteParentID);
			}
			return dataTable;
		}

		/// <summary>
		/// Appends an empty row, so cnt must be the row count before the call. When the source has
		/// no bCheckedStatus column, as with GetChildsofParents output, the read throws and the
		/// catch writes false into AllChildTable row cnt.
		/// </summary>
		private void AddingRowDataToTable(DataTable NewChildTable, int cnt, DataTable ChildTable, int j)
		{
			NewChildTable.Rows.Add();
			NewChildTable.Rows[cnt]["iNoteID"] = ChildTable.Rows[j]["iNoteID"];
			NewChildTable.Rows[cnt]["nNoteName"] = ChildTable.Rows[j]["nNoteName"];
			NewChildTable.Rows[cnt]["iNoteParentID"] = ChildTable.Rows[j]["iNoteParentID"];
			try
			{
				NewChildTable.Rows[cnt]["bCheckedStatus"] = ChildTable.Rows[j]["bCheckedStatus"];
			}
			catch
			{
				AllChildTable.Rows[cnt]["bCheckedStatus"] = false;
			}
		}

		/// <summary>
		/// Columns are added as ParentName (0), Select (1), Select2 (2), Img (3), INoteParentID (4)
		/// and INoteID (5); the click handler depends on these indexes. Display order then puts the
		/// image first, and every visible column is read-only, so ticks change only through
		/// NestedDG_CellContentClick.
		/// </summary>
		private void DatagridviewColumnsCreate()
		{
			NestedDG.Columns.Add("ParentName", "Parent Name");
			DataGridViewCheckBoxColumn selectColumn = new DataGridViewCheckBoxColumn();
			selectColumn.HeaderText = "";
			selectColumn.Name = "Select";
			NestedDG.Columns.Add(selectColumn);
			DataGridViewCheckBoxColumn select2Column = new DataGridViewCheckBoxColumn();
			select2Column.HeaderText = "";
			select2Column.Name = "Select2";
			NestedDG.Columns.Add(select2Column);
			DataGridViewImageColumn imgColumn = new DataGridViewImageColumn();
			imgColumn.Image = Resources.expand;
			imgColumn.HeaderText = "";
			imgColumn.Name = "Img";
			NestedDG.Columns.Add(imgColumn);
			NestedDG.Columns.Add("INoteParentID", "NoteParent ID");
			NestedDG.Columns["INoteParentID"].Visible = false;
			NestedDG.Columns.Add("INoteID", "Note ID");
			NestedDG.Columns["INoteID"].Visible = false;
			NestedDG.ShowCellToolTips = false;
			NestedDG.Columns["Img"].DisplayIndex = 0;
			NestedDG.Columns["Select"].DisplayIndex = 1;
			NestedDG.Columns["Select2"].DisplayIndex = 2;
			NestedDG.Columns["ParentName"].DisplayIndex = 3;
			NestedDG.Columns["Img"].ReadOnly = true;
			NestedDG.Columns["Select"].ReadOnly = true;
			NestedDG.Columns["Select2"].ReadOnly = true;
			NestedDG.Columns["ParentName"].ReadOnly = true;
			NestedDG.Columns["Img"].Width = 30;
			NestedDG.Columns["Select"].Width = 20;
			NestedDG.Columns["Select2"].Width = 20;
			NestedDG.Columns["ParentName"].Width = 240;
		}

		/// <summary>
		/// Rebuilds the grid rows: a "Device ID" header, then one row per parent, and for each
		/// expanded parent a "Pages" sub-header followed by its page rows. Parent rows carry
		/// tooltip "Parent" in Select. Header, parent and "Pages" rows have INoteID "0", which the
		/// click handler uses to tell them from page rows. The tick argument forces every shown
		/// page checkbox on.
		/// </summary>
		private int[] ParentChildBinding(List<int> ListiNoteParentID, bool tick, int CurrentParentID)
		{
			int[] pageRowRange = new int[2];
			int j = 0;
			int rowIndex = NestedDG.Rows.Add();
			NestedDG.Rows[rowIndex].Cells["ParentName"].Value = "Device ID";
			NestedDG.Rows[rowIndex].DefaultCellStyle.BackColor = SystemColors.MenuBar;
			NestedDG.Rows[rowIndex].DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold);
			NestedDG.Rows[rowIndex].Cells["INoteID"].Value = "0";
			for (int i = 0; i < NestedDG.Columns.Count; i++)
			{
				if (i != 0)
				{
					MergePaint(rowIndex, i);
				}
			}
			for (int k = 0; k < ALLParentTable.Rows.Count; k++)
			{
				rowIndex = NestedDG.Rows.Add();
				NestedDG.Rows[rowIndex].Cells["INoteParentID"].Value = ALLParentTable.Rows[k]["iNoteParentID"];
				string sParentName = ALLParentTable.Rows[k]["NoteParentName"].ToString();
				// Display text drops everything up to and including the first '_', so
				// "DEV_notes_1" shows as "notes_1"; a name with no '_' gives IndexOf −1, a prefix
				// of 0, and stays unchanged.
				int prefixLength = sParentName.IndexOf("_") + 1;
				sParentName = sParentName.Remove(0, prefixLength);
				NestedDG.Rows[rowIndex].Cells["ParentName"].Value = sParentName;
				NestedDG.Rows[rowIndex].Cells["Select"].Value = ALLParentTable.Rows[k]["bCheckedStatus"];
				NestedDG.Rows[rowIndex].Cells["Select"].ToolTipText = "Parent";
				NestedDG.Rows[rowIndex].Cells["INoteID"].Value = "0";
				// On parent rows only the Select2 cell, column 2, is replaced with a merge cell.
				for (int l = 1; l < NestedDG.Columns.Count; l++)
				{
					if (l != 1 && l != 3 && l != 4 && l != 5)
					{
						MergePaint(rowIndex, l);
					}
				}
				// j moves through the sorted expanded list only when it matches the current
				// parent, so both sequences must ascend for each expanded parent to be found.
				if (ListiNoteParentID.Count > j && ListiNoteParentID[j] == Convert.ToInt16(ALLParentTable.Rows[k]["iNoteParentID"]))
				{
					NestedDG.Rows[rowIndex].Cells[3].Value = Resources.collapse;
					NestedDG.Rows[rowIndex].Cells[3].ToolTipText = "collapse";
					rowIndex = NestedDG.Rows.Add();
					NestedDG.Rows[rowIndex].Cells[3].ToolTipText = "collapse";
					NestedDG.Rows[rowIndex].Cells["ParentName"].Value = "Pages";
					NestedDG.Rows[rowIndex].Cells["INoteParentID"].Value = ALLParentTable.Rows[k]["iNoteParentID"];
					NestedDG.Rows[rowIndex].DefaultCellStyle.BackColor = SystemColors.Menu;
					NestedDG.Rows[rowIndex].DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold);
					NestedDG.Rows[rowIndex].Cells["INoteID"].Value = "0";
					MergePaint(rowIndex, 1);
					MergePaint(rowIndex, 2);
					MergePaint(rowIndex, 3);
					bool found = false;
					DataTable pageTable = new DataTable();
					CreatingTableColumns(pageTable);
					int pageRowIndex = 0;
					// Because a parent's pages are contiguous in AllChildTable, the scan stops at
					// the first non-matching row after a match.
					for (int m = 0; m < AllChildTable.Rows.Count; m++)
					{
						if (Convert.ToInt16(AllChildTable.Rows[m]["INoteParentID"]) == ListiNoteParentID[j])
						{
							AddingRowDataToTable(pageTable, pageRowIndex, AllChildTable, m);
							found = true;
							pageRowIndex++;
						}
						else if (found)
						{
							break;
						}
					}
					// Returns the first and last grid row of the pages under the parent
					// CurrentParentID. Both stay 0 when that parent is not expanded, so the caller
					// then selects the header row.
					if (CurrentParentID == ListiNoteParentID[j])
					{
						pageRowRange[0] = rowIndex + 1;
						pageRowRange[1] = rowIndex + pageTable.Rows.Count;
					}
					// Page rows keep their own checkbox in Select2 and have the Select and Img
					// cells, columns 1 and 3, replaced with merge cells.
					for (int n = 0; n < pageTable.Rows.Count; n++)
					{
						rowIndex = NestedDG.Rows.Add();
						NestedDG.Rows[rowIndex].Cells["ParentName"].Value = pageTable.Rows[n]["nNoteName"];
						NestedDG.Rows[rowIndex].Cells["INoteParentID"].Value = pageTable.Rows[n]["iNoteParentID"];
						NestedDG.Rows[rowIndex].Cells["INoteID"].Value = pageTable.Rows[n]["iNoteID"];
						NestedDG.Rows[rowIndex].Cells["Select2"].Value = pageTable.Rows[n]["bCheckedStatus"];
						if (tick)
						{
							NestedDG.Rows[rowIndex].Cells["Select2"].Value = true;
						}
						MergePaint(rowIndex, 1);
						MergePaint(rowIndex, 3);
					}
					j++;
				}
			}
			return pageRowRange;
		}

		/// <summary>
		/// Replaces cell j of row i with a MergeCells cell and sets its neighbour columns j − 1 and
		/// j + 1; columns 1 and 2 also get RColumn set.
		/// </summary>
		private MergeCells MergePaint(int i, int j)
		{
			NestedDG.Rows[i].Cells[j] = new MergeCells();
			// Mono's cell setter inserts rather than replaces, so the displaced cell is dropped.
			if (NestedDG.Rows[i].Cells.Count > NestedDG.Columns.Count)
			{
				NestedDG.Rows[i].Cells.RemoveAt(j + 1);
			}
			// The cast reads back the cell now at position j, which is the new MergeCells
			// instance.
			MergeCells mergeCells = (MergeCells)NestedDG.Rows[i].Cells[j];
			mergeCells.LeftColumn = j - 1;
			mergeCells.RightColumn = j + 1;
			if (j == 1 || j == 2)
			{
				mergeCells.RColumn = true;
			}
			return mergeCells;
		}

		/// <summary>
		/// An attached empty handler stops the grid from showing its default error dialog for data
		/// errors.
		/// </summary>
		private void NestedDG_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		/// <summary>
		/// Every click first clears the canvas, stops playback and disables the play controls.
		/// Column 3 expands or collapses a parent, column 0 draws a page, column 1 is the parent
		/// checkbox and column 2 the page checkbox; any other column ends here.
		/// </summary>
		private void NestedDG_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			ClearInkOverlay();
			ResetCanvas();
			grpBoxPlay.Enabled = false;
			if (e.ColumnIndex == 3)
			{
				if (NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText == "collapse")
				{
					int iNoteParentID = Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value);
					listiNoteParentID.Remove(iNoteParentID);
					ResetDataGridView();
					DatagridviewColumnsCreate();
					int[] pageRowRange = ParentChildBinding(listiNoteParentID, tick: false, iNoteParentID);
					// Selecting the last page row and then the first scrolls the parent's whole
					// page range into view. After a collapse the range is [0, 0], so the header
					// row is selected.
					NestedDG.CurrentCell = NestedDG.Rows[pageRowRange[1]].Cells[0];
					NestedDG.CurrentCell = NestedDG.Rows[pageRowRange[0]].Cells[0];
					NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.expand;
					NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "expand";
				}
				else
				{
					int iNoteParentID = Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value);
					listiNoteParentID.Add(iNoteParentID);
					listiNoteParentID.Sort();
					ResetDataGridView();
					DatagridviewColumnsCreate();
					int[] pageRowRange = ParentChildBinding(listiNoteParentID, tick: false, iNoteParentID);
					NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.collapse;
					NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "collapse";
					NestedDG.CurrentCell = NestedDG.Rows[pageRowRange[1]].Cells[0];
					NestedDG.CurrentCell = NestedDG.Rows[pageRowRange[0]].Cells[0];
				}
			}
			else if (e.ColumnIndex == 0)
			{
				// Header and parent rows reset the canvas; only page rows, whose INoteID is not
				// "0", are drawn.
				string sParentName = NestedDG.Rows[e.RowIndex].Cells["ParentName"].Value.ToString();
				if (sParentName == "Device ID")
				{
					ClearInkOverlay();
					grpBoxPlay.Enabled = false;
					ResetCanvas();
					return;
				}
				string iNoteID = NestedDG.Rows[e.RowIndex].Cells["INoteID"].Value.ToString();
				if (iNoteID != "0")
				{
					// For "Page_3_1", parts 1 and 2 give note 3 and page 1; the device ID comes
					// from the parent row's NoteParentName.
					string[] noteAndPage = sParentName.Split('_');
					DataRow[] parentRows = ALLParentTable.Select("iNoteParentID='" + Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value) + "'");
					string sDeviceID = parentRows[0]["NoteParentName"].ToString();
					CurrentDeviceID = sDeviceID;
					ResetCanvas();
					grpBoxPlay.Enabled = true;
					DrawNote(sDeviceID, int.Parse(noteAndPage[1]), int.Parse(noteAndPage[2]));
				}
				else
				{
					ClearInkOverlay();
					grpBoxPlay.Enabled = false;
					ResetCanvas();
				}
			}
			else if (e.ColumnIndex == 1 && NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText == "Parent")
			{
				// Ticking a parent marks it and all its pages checked in the tables, expands it if
				// needed, and rebuilds the grid so the page rows show the new ticks.
				if (!Convert.ToBoolean(NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
				{
					DataRow[] parentRows = ALLParentTable.Select("iNoteParentID ='" + Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value) + "'");
					int parentIndex = ALLParentTable.Rows.IndexOf(parentRows[0]);
					ALLParentTable.Rows[parentIndex]["bCheckedStatus"] = true;
					DataRow[] childRows = AllChildTable.Select("iNoteParentID='" + Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value) + "'");
					if (childRows.Count() > 0)
					{
						for (int i = 0; i < childRows.Count(); i++)
						{
							int childIndex = AllChildTable.Rows.IndexOf(childRows[i]);
							AllChildTable.Rows[childIndex]["bCheckedStatus"] = true;
						}
					}
					if (!listiNoteParentID.Contains(Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value)))
					{
						listiNoteParentID.Add(Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value));
						listiNoteParentID.Sort();
					}
					int iNoteParentID = Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value);
					ResetDataGridView();
					DatagridviewColumnsCreate();
					int[] pageRowRange = ParentChildBinding(listiNoteParentID, tick: false, iNoteParentID);
					NestedDG.CurrentCell = NestedDG.Rows[pageRowRange[1]].Cells[0];
					NestedDG.CurrentCell = NestedDG.Rows[pageRowRange[0]].Cells[0];
				}
				else
				{
					// Unticking a parent clears the tables and then updates the grid cells in
					// place through TickMarkRemove without rebuilding.
					DataRow[] parentRows = ALLParentTable.Select("iNoteParentID='" + Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value) + "'");
					int rowIndex = ALLParentTable.Rows.IndexOf(parentRows[0]);
					ALLParentTable.Rows[rowIndex]["bCheckedStatus"] = false;
					DataRow[] childRows = AllChildTable.Select("iNoteParentID='" + Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value) + "'");
					for (int j = 0; j < childRows.Count(); j++)
					{
						rowIndex = AllChildTable.Rows.IndexOf(childRows[j]);
						AllChildTable.Rows[rowIndex]["bCheckedStatus"] = false;
					}
					TickMarkRemove(e.RowIndex, Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value));
				}
			}
			else
			{
				if (e.ColumnIndex != 2)
				{
					return;
				}
				// Ticking a page marks it; if every page of that parent is then checked, the
				// parent is marked too, and the first grid row with that parent ID, which is the
				// parent row since it precedes its pages, gets its Select tick.
				if (!Convert.ToBoolean(NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
				{
					DataRow[] pageRows = AllChildTable.Select("iNoteID='" + NestedDG.Rows[e.RowIndex].Cells["iNoteID"].Value + "'");
					int pageIndex = AllChildTable.Rows.IndexOf(pageRows[0]);
					AllChildTable.Rows[pageIndex]["bCheckedStatus"] = true;
					NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = true;
					DataRow[] childRows = AllChildTable.Select("INoteParentID='" + Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value) + "'");
					bool allChecked = true;
					foreach (DataRow dataRow in childRows)
					{
						if (!Convert.ToBoolean(dataRow["bCheckedStatus"]))
						{
							allChecked = false;
							break;
						}
					}
					if (allChecked)
					{
						DataRow[] parentRows = ALLParentTable.Select("INoteParentID='" + Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value) + "'");
						int parentIndex = ALLParentTable.Rows.IndexOf(parentRows[0]);
						ALLParentTable.Rows[parentIndex]["bCheckedStatus"] = true;
						for (int l = 0; l < NestedDG.Rows.Count; l++)
						{
							if (Convert.ToInt16(NestedDG.Rows[l].Cells["INoteParentID"].Value) == Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value))
							{
								NestedDG.Rows[l].Cells["Select"].Value = true;
								break;
							}
						}
					}
				}
				else
				{
					// Unticking a page also unticks its parent, in the table and on the row whose
					// Select tooltip is "Parent".
					NestedDG.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = false;
					DataRow[] parentRows = ALLParentTable.Select("iNoteParentID='" + Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value) + "'");
					int rowIndex = ALLParentTable.Rows.IndexOf(parentRows[0]);
					ALLParentTable.Rows[rowIndex]["bCheckedStatus"] = false;
					DataRow[] pageRows = AllChildTable.Select("iNoteID='" + NestedDG.Rows[e.RowIndex].Cells["INoteID"].Value + "'");
					rowIndex = AllChildTable.Rows.IndexOf(pageRows[0]);
					AllChildTable.Rows[rowIndex]["bCheckedStatus"] = false;
					for (int m = 0; m < NestedDG.Rows.Count; m++)
					{
						if (Convert.ToInt16(NestedDG.Rows[e.RowIndex].Cells["INoteParentID"].Value) == Convert.ToInt16(NestedDG.Rows[m].Cells["INoteParentID"].Value) && NestedDG.Rows[m].Cells["Select"].ToolTipText== "Parent")
						{
							NestedDG.Rows[m].Cells["Select"].Value = false;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Unticks the parent row, then walks the rows below it while they carry the same parent
		/// ID, unticking each page checkbox. The pre-increment in the condition moves to the next
		/// row before testing it, and the first test stops at the grid's last row.
		/// </summary>
		private void TickMarkRemove(int ParentrowIndx, int INoteParentID)
		{
			NestedDG.Rows[ParentrowIndx].Cells[1].Value = false;
			while (ParentrowIndx != NestedDG.Rows.Count - 1 && Convert.ToInt16(NestedDG.Rows[++ParentrowIndx].Cells["INoteParentID"].Value) == INoteParentID)
			{
				NestedDG.Rows[ParentrowIndx].Cells[2].Value = false;
			}
		}

		/// <summary>
		/// Clearing the columns also removes all rows, so DatagridviewColumnsCreate must run before
		/// rows are added again.
		/// </summary>
		private void ResetDataGridView()
		{
			NestedDG.CancelEdit();
			NestedDG.Columns.Clear();
			NestedDG.DataSource = null;
		}

		/// <summary>
		/// Finds the page by a linear search on note and page number, remembers it for playback and
		/// Stop, and draws it with the overload that takes no device width. Refresh repaints at
		/// once.
		/// </summary>
		private void DrawNote(string DeviceID, int NoteNumber, int PageNumber)
		{
			ClearInkOverlay();
			NoteBook noteBook = DeviceMacNoteBookDictionary[DeviceID];
			int pageIndex = -1;
			for (int i = 0; i < noteBook.PageNotes.Count; i++)
			{
				if (noteBook.PageNotes[i].NoteNumber == NoteNumber && noteBook.PageNotes[i].PageNumber == PageNumber)
				{
					pageIndex = i;
					break;
				}
			}
			// If no page matches, pageIndex stays −1 and the indexer throws.
			CurrentPageNote = noteBook.PageNotes[pageIndex];
			noteBook.PageNotes[pageIndex].CreateInkStrokes(oInkOverlay.Ink);
			PictureBoxlabel1.Refresh();
		}

		/// <summary>
		/// The dialog is modal, so the setting is re-read only after it closes.
		/// </summary>
		private void btnSourcePath_Click(object sender, EventArgs e)
		{
			frmSourceLocation frmSourceLocation = new frmSourceLocation();
			frmSourceLocation.ShowDialog();
			ReadSourcePath();
		}

		/// <summary>
		/// Handlers are attached before the connection opens so early status events are caught. An
		/// open result of 0 counts as success, after which a DEVICE_VERSION command is sent.
		/// </summary>
		private bool ConnectDevice(eDeviceType oeDeviceType)
		{
			bool result = false;
			DeviceEvents();
			ePenController.GetInstance()._ConnectInitialize(oeDeviceType, IntPtr.Zero);
			int openResult = ePenController.GetInstance()._ConnectOpen();
			if (openResult == 0)
			{
				result = true;
				ePenController.GetInstance()._Send(cmdId.DEVICE_VERSION);
			}
			return result;
		}

		/// <summary>
		/// Each call adds the two event handlers with += and re-registers the point callback
		/// through the field.
		/// </summary>
		public void DeviceEvents()
		{
			ePenController.GetInstance().nodeStatusEvt += J7E_nodeStatusEvt;
			ePenController.GetInstance().gatewatVersionEvt += J7E_gatewatVersionEvt;
			OnlineData = OnlineDataReportEvt;
			ePenController.GetInstance().initDeletgate(ref OnlineData);
		}

		/// <summary>
		/// The status name decides the connect checkbox, and its CheckedChanged handler then
		/// switches the form between online and offline.
		/// </summary>
		private void J7E_nodeStatusEvt(NODE_STATUS ns)
		{
			sDeviceStatus = ns.ToString();
			UpdateCheckedStatus(sDeviceStatus);
		}

		/// <summary>
		/// The MAC is upper-cased before being stored and shown.
		/// </summary>
		private void J7E_gatewatVersionEvt(string strVersion, byte bCustomNum, byte bClassNum, byte bDeviceNum, string strMac)
		{
			sDeviceMACID = strMac.ToUpper();
			UpdateLabel(sDeviceMACID, lblMacID);
		}

		/// <summary>
		/// Pen status 17 is passed through and any other status becomes 0. Reports are ignored
		/// while no notebook is current, that is, while disconnected.
		/// </summary>
		private void OnlineDataReportEvt(byte bIndex, byte bPenStatus, short bx, short by, short bPress)
		{
			int iPenStatus = (bPenStatus == 17) ? 17 : 0;
			if (CurrentNoteBook != null)
			{
				ocOnline.DrawStrokes(iPenStatus, bx, by, ref CurrentNoteBook, ref CurrentPageIndex, ref oInkOverlay, ref PictureBoxlabel1, PenColor);
			}
		}

		/// <summary>
		/// When called off the UI thread, it re-invokes itself on the checkbox's thread with the
		/// same argument. Only "DEVICE_INIT_BTN" ticks the box; any other status unticks it and so
		/// disconnects.
		/// </summary>
		private void UpdateCheckedStatus(string CheckedStatus)
		{
			if (chkBoxConnect.InvokeRequired)
			{
				delegateUpdateCheckedStatus method = UpdateCheckedStatus;
				chkBoxConnect.Invoke(method, CheckedStatus);
			}
			else if (CheckedStatus == "DEVICE_INIT_BTN")
			{
				chkBoxConnect.Checked = true;
			}
			else
			{
				chkBoxConnect.Checked = false;
			}
		}

		/// <summary>
		/// Same marshalling pattern as UpdateCheckedStatus, for any label.
		/// </summary>
		private void UpdateLabel(string LabelText, Label LabelName)
		{
			if (LabelName.InvokeRequired)
			{
				delegateUpdateLabel method = UpdateLabel;
				LabelName.Invoke(method, LabelText, LabelName);
			}
			else
			{
				LabelName.Text = LabelText;
			}
		}

		/// <summary>
		/// The button text is set by ManageDeviceConnectAndDisconnect. Disconnecting is done by
		/// unticking the checkbox, whose handler closes the controller.
		/// </summary>
		private void btnConnect_Click(object sender, EventArgs e)
		{
			ResetCanvas();
			if (btnConnect.Text == "Connect")
			{
				ConnectDevice(_eDeviceType);
			}
			else
			{
				chkBoxConnect.Checked = false;
			}
		}

		private void chkBoxConnect_CheckedChanged(object sender, EventArgs e)
		{
			ManageDeviceConnectAndDisconnect(chkBoxConnect.Checked);
		}

		/// <summary>
		/// Going online discards all loaded saved data, creates a fresh cOnline, and disables the
		/// source, play and export groups. An empty notebook is created only when none exists, and
		/// its first page is listed as item 1 after "Select". Going offline closes the controller,
		/// drops the notebook, resets the page list to "Select" only, and restores the offline
		/// controls.
		/// </summary>
		private void ManageDeviceConnectAndDisconnect(bool IsDeviceConnected)
		{
			if (IsDeviceConnected)
			{
				ocOnline = new cOnline();
				ClearInkOverlay();
				DeviceMacNoteBookDictionary.Clear();
				ALLParentTable = new DataTable();
				AllChildTable = new DataTable();
				NestedDG.Rows.Clear();
				listiNoteParentID.Clear();
				// Already true inside this branch, so the assignment raises no second
				// CheckedChanged.
				chkBoxConnect.Checked = true;
				btnConnect.Text = "Disconnect";
				grpBoxSourcePath.Enabled = false;
				grpBoxPlay.Enabled = false;
				grpBoxExport.Enabled = false;
				btnPrevious.Enabled = true;
				btnNext.Enabled = true;
				cmbGotoPageNumber.Enabled = true;
				btnSave.Enabled = true;
				btnColorPicker.Enabled = true;
				if (CurrentNoteBook == null)
				{
					CurrentNoteBook = new NoteBook();
					lblPageNoteNumber.Text = "1 / 1";
					cmbGotoPageNumber.Items.Add(1);
				}
				btnSaveConvert.Enabled = true;
				btnConvert.Enabled = false;
			}
			else
			{
				ePenController.GetInstance()._CloseConnect();
				ePenController.GetInstance()._ConnectDispose();
				ClearInkOverlay();
				chkBoxConnect.Checked = false;
				lblPageNoteNumber.Text = "-NA-";
				btnConnect.Text = "Connect";
				cmbGotoPageNumber.Items.Clear();
				cmbGotoPageNumber.Items.Add("Select");
				// Index 0 fires GotoPage, which ignores the "Select" entry.
				cmbGotoPageNumber.SelectedIndex = 0;
				chkBoxConnect.Checked = false;
				CurrentNoteBook = null;
				CurrentPageIndex = -1;
				grpBoxSourcePath.Enabled = true;
				grpBoxExport.Enabled = true;
				btnPrevious.Enabled = false;
				btnNext.Enabled = false;
				cmbGotoPageNumber.Enabled = false;
				btnSave.Enabled = false;
				btnColorPicker.Enabled = false;
				lblMacID.Text = "-NA-";
				cmbRecogLanguage.SelectedIndex = 0;
				btnSaveConvert.Enabled = false;
				btnConvert.Enabled = true;
			}
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			MoveToOrCreateNextPage();
		}

		/// <summary>
		/// Resets the goto list to "Select" first. If a later page exists it is shown; otherwise a
		/// new page is added only when the current canvas has strokes, numbered Count + 1 with page
		/// 1. For example, with two pages and ink on the second, a page with NoteNumber 3 is added
		/// at index 2 and listed as item 3. An empty last page does nothing.
		/// </summary>
		internal void MoveToOrCreateNextPage()
		{
			cmbGotoPageNumber.SelectedIndex = 0;
			if (CurrentPageIndex + 1 < CurrentNoteBook.PageNotes.Count)
			{
				ClearInkOverlay();
				CurrentPageIndex++;
				CurrentNoteBook.PageNotes[CurrentPageIndex].CreateInkStrokes(oInkOverlay.Ink, m_nDeviceW);
				lblPageNoteNumber.Text = CurrentNoteBook.PageNotes[CurrentPageIndex].PageNumber + " / " + CurrentNoteBook.PageNotes[CurrentPageIndex].NoteNumber;
			}
			else if (oInkOverlay.Ink.Strokes.Count > 0)
			{
				ClearInkOverlay();
				PageNote pageNote = new PageNote
				{
					NoteDateTime = DateTime.Now,
					PageNumber = 1,
					NoteNumber = CurrentNoteBook.PageNotes.Count + 1
				};
				CurrentNoteBook.PageNotes.Add(pageNote);
				CurrentPageIndex = CurrentNoteBook.PageNotes.Count - 1;
				lblPageNoteNumber.Text = CurrentNoteBook.PageNotes[CurrentPageIndex].PageNumber + " / " + CurrentNoteBook.PageNotes[CurrentPageIndex].NoteNumber;
				cmbGotoPageNumber.Items.Add(CurrentNoteBook.PageNotes[CurrentPageIndex].NoteNumber);
			}
		}

		private void btnPrevious_Click(object sender, EventArgs e)
		{
			MoveToPreviousPage();
		}

		/// <summary>
		/// Does nothing on the first page (index 0) or when no page is selected (−1).
		/// </summary>
		internal void MoveToPreviousPage()
		{
			cmbGotoPageNumber.SelectedIndex = 0;
			if (CurrentPageIndex > 0)
			{
				ClearInkOverlay();
				CurrentPageIndex--;
				CurrentNoteBook.PageNotes[CurrentPageIndex].CreateInkStrokes(oInkOverlay.Ink, m_nDeviceW);
				lblPageNoteNumber.Text = CurrentNoteBook.PageNotes[CurrentPageIndex].PageNumber + " / " + CurrentNoteBook.PageNotes[CurrentPageIndex].NoteNumber;
			}
		}

		private void cmbGotoPageNumber_SelectedIndexChanged(object sender, EventArgs e)
		{
			GotoPage(cmbGotoPageNumber.SelectedIndex);
		}

		/// <summary>
		/// The parameter is not read; the combo's own index is. Item k, after "Select" at 0, maps
		/// to page index k − 1, so item 1 shows the first page.
		/// </summary>
		internal void GotoPage(int SelectedPageIndex)
		{
			if (cmbGotoPageNumber.SelectedIndex != 0)
			{
				ClearInkOverlay();
				CurrentPageIndex = cmbGotoPageNumber.SelectedIndex - 1;
				if (CurrentNoteBook.PageNotes.Count > 0)
				{
					CurrentNoteBook.PageNotes[CurrentPageIndex].CreateInkStrokes(oInkOverlay.Ink, m_nDeviceW);
					lblPageNoteNumber.Text = CurrentNoteBook.PageNotes[CurrentPageIndex].PageNumber + " / " + CurrentNoteBook.PageNotes[CurrentPageIndex].NoteNumber;
				}
			}
		}

		private void btnColorPicker_Click(object sender, EventArgs e)
		{
			ShowColorPicker();
		}

		/// <summary>
		/// The chosen colour applies only to points reported after it is picked.
		/// </summary>
		internal void ShowColorPicker()
		{
			if (PenColorDialog.ShowDialog() == DialogResult.OK)
			{
				PenColor = PenColorDialog.Color.ToArgb();
			}
		}

		/// <summary>
		/// One page with no points counts as no data. The checkbox is unticked afterwards in every
		/// case, so the device disconnects whether or not anything was saved.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			if (CurrentNoteBook.PageNotes.Count == 0 || (CurrentNoteBook.PageNotes.Count == 1 && CurrentNoteBook.PageNotes[0].Data.Count == 0))
			{
				MessageBox.Show("No Valid Data to Save.", "rennoNix");
			}
			else
			{
				frmSaveDialog frmSaveDialog = new frmSaveDialog(this);
				frmSaveDialog.ShowDialog();
			}
			chkBoxConnect.Checked = false;
		}

		/// <summary>
		/// Called back by frmSaveDialog, which receives this form; the file name is read from its
		/// static sFileName. During Save &amp; Convert the success flag is set instead of showing a
		/// message.
		/// </summary>
		internal void Save()
		{
			string sFileName = frmSaveDialog.sFileName;
			if (CurrentNoteBook.PageNotes.Count > 0)
			{
				SaveDeviceData(sDeviceMACID, sFileName);
				if (!bIsSaveAndConvert)
				{
					MessageBox.Show("Valid Data Saved Succesfully.", "rennoNix");
				}
				else
				{
					bIsSaveSuccess = true;
				}
			}
			else
			{
				MessageBox.Show("No Valid Data to Save.", "rennoNix");
			}
		}

		/// <summary>
		/// One timestamp, in ddMMyyyyHHmmss format, is used for the DeviceID text, the folder and
		/// the file name, so all three match.
		/// </summary>
		private void SaveDeviceData(string sDeviceMacID, string sUserName)
		{
			string outputPath = Settings.Default.OutputPath;
			string sCurrentDateTime = DateTime.Now.ToString("ddMMyyyyHHmmss");
			XmlDocument oXmlDocument = CreateXML(RefineNoteBook(CurrentNoteBook), sDeviceMacID, sUserName, sCurrentDateTime);
			SaveInLocation(oXmlDocument, outputPath, sDeviceMacID, sUserName, sCurrentDateTime);
		}

		/// <summary>
		/// Builds a notebook that holds only pages with at least one point, so empty pages are not
		/// written.
		/// </summary>
		private NoteBook RefineNoteBook(NoteBook oNoteBooktoRefine)
		{
			NoteBook noteBook = new NoteBook();
			for (int i = 0; i < oNoteBooktoRefine.PageNotes.Count; i++)
			{
				if (oNoteBooktoRefine.PageNotes[i].Data.Count > 0)
				{
					noteBook.PageNotes.Add(oNoteBooktoRefine.PageNotes[i]);
				}
			}
			return noteBook;
		}

		/// <summary>
		/// Writes a NoteSet root with DeviceID "MAC_user_time", Version, DeviceType, Orientation
		/// and a Notes element holding one Note per page. ImportXML later uses that DeviceID text
		/// as the dictionary key.
		/// </summary>
		private XmlDocument CreateXML(NoteBook oNoteBookforXML, string sDeviceMACID, string sUserName, string sCurrentDateTime)
		{
			XmlDocument xmlDocument = new XmlDocument();
			XmlDeclaration newChild = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
			xmlDocument.AppendChild(newChild);
			XmlElement xmlElement = xmlDocument.CreateElement("NoteSet");
			XmlElement xmlElement2 = xmlDocument.CreateElement("DeviceID");
			xmlElement2.InnerText = sDeviceMACID + "_" + sUserName + "_" + sCurrentDateTime;
			xmlElement.AppendChild(xmlElement2);
			XmlElement xmlElement3 = xmlDocument.CreateElement("Version");
			xmlElement3.InnerText = ApplicationVersion;
			xmlElement.AppendChild(xmlElement3);
			XmlElement xmlElement4 = xmlDocument.CreateElement("DeviceType");
			xmlElement4.InnerText = ((int)_eDeviceType).ToString();
			xmlElement.AppendChild(xmlElement4);
			XmlElement xmlElement5 = xmlDocument.CreateElement("Orientation");
			xmlElement5.InnerText = CurrentPageOrientation.ToString();
			xmlElement.AppendChild(xmlElement5);
			XmlElement xmlElement6 = xmlDocument.CreateElement("Notes");
			for (int i = 0; i < oNoteBookforXML.PageNotes.Count; i++)
			{
				XmlElement xmlElement7 = xmlDocument.CreateElement("Note");
				// The attribute is written as NoteNumber_PageNumber, the order AddPagetoNoteBook reads.
				xmlElement7.SetAttribute("Category", oNoteBookforXML.PageNotes[i].NoteNumber + "_" + oNoteBookforXML.PageNotes[i].PageNumber);
				string innerText = PageNoteString(oNoteBookforXML.PageNotes[i].Data);
				xmlElement7.InnerText = innerText;
				xmlElement6.AppendChild(xmlElement7);
			}
			xmlElement.AppendChild(xmlElement6);
			xmlDocument.AppendChild(xmlElement);
			return xmlDocument;
		}

		/// <summary>
		/// Each point becomes "State|X|Y|yyyyMMddHHmmssfff|colour" followed by '$'; a page with no
		/// points gives an empty string.
		/// </summary>
		private string PageNoteString(List<PointState> PageDataPoints)
		{
			string text = string.Empty;
			StringBuilder stringBuilder = new StringBuilder();
			if (PageDataPoints.Count > 0)
			{
				for (int i = 0; i < PageDataPoints.Count; i++)
				{
					PointState pointState = PageDataPoints[i];
					stringBuilder.Append(pointState.State + "|" + pointState.X + "|" + pointState.Y + "|" + pointState.PointDateTime.ToString("yyyyMMddHHmmssfff") + "|" + pointState.PenColor + "$");
				}
				text = stringBuilder.ToString();
			}
			return text;
		}

		/// <summary>
		/// Creates the folder OutputPath\MAC_user_time and saves MAC_user_time.xml inside it. The
		/// same base path without extension is kept in WordOutputFilePath for Save &amp; Convert.
		/// </summary>
		private void SaveInLocation(XmlDocument oXmlDocument, string sPath, string sDeviceMACIDFolder, string sUserName, string sCurrentDateTime)
		{
			string text = sPath + "\\" + sDeviceMACIDFolder + "_" + sUserName + "_" + sCurrentDateTime;
			if (text != "")
			{
				Directory.CreateDirectory(text);
				WordOutputFilePath = text + "//" + sDeviceMACIDFolder + "_" + sUserName + "_" + sCurrentDateTime;
				oXmlDocument.Save(text + "//" + sDeviceMACIDFolder + "_" + sUserName + "_" + sCurrentDateTime + ".xml");
			}
		}

		private void PlayTimer_Tick(object sender, EventArgs e)
		{
			// An interval of 120 ms doubles as the marker for the "2x" choice, which plays with
			// strokeByStroke. The value must match the one set in cmbSpeed_SelectedIndexChanged.
			if (PlayTimer.Interval == 120)
			{
				ocPlayStrokes.PlayStrokes(CurrentPageNote, ref oInkOverlay, ref PictureBoxlabel1, ref IsPlayCompleted, strokeByStroke: true);
			}
			else
			{
				ocPlayStrokes.PlayStrokes(CurrentPageNote, ref oInkOverlay, ref PictureBoxlabel1, ref IsPlayCompleted);
			}
			// On completion ResetCanvas stops the timer and drops the player, and the full page is
			// redrawn.
			if (IsPlayCompleted)
			{
				ResetCanvas();
				DrawNote(CurrentDeviceID, CurrentPageNote.NoteNumber, CurrentPageNote.PageNumber);
			}
		}

		/// <summary>
		/// The player is created on the first Play and the canvas cleared so playback draws from
		/// blank. Pause only sets the player's pause flag and leaves the timer running, so Play
		/// resumes with the same player.
		/// </summary>
		private void btnPlay_Click(object sender, EventArgs e)
		{
			if (ocPlayStrokes == null)
			{
				ocPlayStrokes = new cPlayStrokes();
				ClearInkOverlay();
			}
			if (btnPlay.Text == "Play")
			{
				btnPlay.Text = "Pause";
				ocPlayStrokes.pause = false;
				PlayTimer.Start();
			}
			else
			{
				btnPlay.Text = "Play";
				ocPlayStrokes.pause = true;
			}
		}

		private void cmbSpeed_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The speed list maps 1x to 20 ms, 1.5x to 10 ms, and 2x to 120 ms with strokeByStroke.
			if (cmbSpeed.SelectedIndex == 0)
			{
				PlayTimer.Interval = 20;
			}
			else if (cmbSpeed.SelectedIndex == 1)
			{
				PlayTimer.Interval = 10;
			}
			else if (cmbSpeed.SelectedIndex == 2)
			{
				PlayTimer.Interval = 120;
			}
		}

		/// <summary>
		/// Relies on CurrentPageNote and CurrentDeviceID having been set by a page click; the play
		/// group is enabled only after one.
		/// </summary>
		private void btnStop_Click(object sender, EventArgs e)
		{
			ResetCanvas();
			DrawNote(CurrentDeviceID, CurrentPageNote.NoteNumber, CurrentPageNote.PageNumber);
		}

		/// <summary>
		/// A table with no columns means saved data was never loaded, and Select on it would throw
		/// because bCheckedStatus does not exist.
		/// </summary>
		private void btnExportPdf_Click(object sender, EventArgs e)
		{
			if (ALLParentTable.Columns.Count > 0)
			{
				DataRow[] checkedParents = ALLParentTable.Select("bCheckedStatus = true");
				if (checkedParents.Count() > 0)
				{
					SelectedNoteParents();
					MessageBox.Show("PDF(s) Generated", "rennoNix");
				}
				else
				{
					MessageBox.Show("No Note(s) Selected", "rennoNix");
				}
			}
			else
			{
				MessageBox.Show("No Note(s) Selected", "rennoNix");
			}
		}

		/// <summary>
		/// Exports one PDF per checked parent, always the whole notebook, to
		/// OutputPath\key\key.pdf, the folder SaveInLocation created for that key. Page ticks alone
		/// do not select anything.
		/// </summary>
		private void SelectedNoteParents()
		{
			DataRow[] checkedParents = ALLParentTable.Select("bCheckedStatus = true");
			foreach (DataRow dataRow in checkedParents)
			{
				string text = dataRow["NoteParentName"].ToString();
				NoteBook oNoteBook = DeviceMacNoteBookDictionary[text];
				string pdfFileName = Settings.Default.OutputPath + "\\" + text + "\\" + text + ".pdf";
				GeneratePdf(pdfFileName, oNoteBook);
			}
		}

		/// <summary>
		/// Each page becomes one A5 PDF page. Strokes are rebuilt into a temporary Ink object and
		/// drawn as curves under a 0.027 scale, so an ink X of 10000 lands at 270 pt and the
		/// 20-unit pen draws 0.54 pt wide. Strokes with a single point are skipped, and each
		/// graphics object is disposed before the next page.
		/// </summary>
		private void GeneratePdf(string pdfFileName, NoteBook oNoteBook)
		{
			PdfDocument pdfDocument = new PdfDocument();
			pdfDocument.Info.Author = "rennoNix";
			pdfDocument.Info.CreationDate = DateTime.Now;
			pdfDocument.PageLayout = PdfPageLayout.SinglePage;
			foreach (PageNote pageNote in oNoteBook.PageNotes)
			{
				PdfPage pdfPage = pdfDocument.AddPage();
				pdfPage.Size = PdfSharp.PageSize.A5;
				Ink ink = new Ink();
				Strokes strokes = pageNote.CreateInkStrokes(ink);
				XGraphics xGraphics = XGraphics.FromPdfPage(pdfPage);
				xGraphics.ScaleTransform(0.027f);
				xGraphics.SmoothingMode = XSmoothingMode.HighQuality;
				XPen pen = new XPen(XColor.FromKnownColor(XKnownColor.Black));
				pen.Width = 20.0;
				foreach (Stroke item in strokes)
				{
					System.Drawing.Point[] points = item.GetPoints();
					pen.Color = XColor.FromArgb(item.DrawingAttributes.Color.ToArgb());
					if (points.Length > 1)
					{
						xGraphics.DrawCurve(pen, points.Select(p => new XPoint(p.X, p.Y)).ToArray());
					}
				}
				xGraphics.Dispose();
			}
			pdfDocument.Save(pdfFileName);
		}

		private void btnShowHideLeftRightPanels_Click(object sender, EventArgs e)
		{
			ShowHideLeftAndRightPanels();
		}

		/// <summary>
		/// Hide shrinks both panels one pixel per step for ActualLeftPanelWidth steps and then
		/// hides them. Show starts both at zero and grows them for ActualRightPanelWidth steps,
		/// then snaps each panel to its exact stored width.
		/// </summary>
		private void ShowHideLeftAndRightPanels()
		{
			if (btnShowHideLeftRightPanels.Text == "Hide")
			{
				for (int i = ActualLeftPanelWidth; i > 0; i--)
				{
					LeftPanel.Width--;
					RightPanel.Width--;
				}
				LeftPanel.Hide();
				RightPanel.Hide();
				btnShowHideLeftRightPanels.Text = "Show";
				return;
			}
			LeftPanel.Width = 0;
			RightPanel.Width = 0;
			LeftPanel.Show();
			RightPanel.Show();
			for (int i = 1; i <= ActualRightPanelWidth; i++)
			{
				LeftPanel.Width++;
				RightPanel.Width++;
			}
			LeftPanel.Width = ActualLeftPanelWidth;
			RightPanel.Width = ActualRightPanelWidth;
			btnShowHideLeftRightPanels.Text = "Hide";
		}

		/// <summary>
		/// Converts every checked notebook to OutputPath\key\key, to which ".docx" is added later,
		/// and treats it as saved data. Resetting both combos afterwards clears the language and
		/// content type through their handlers.
		/// </summary>
		private void btnConvert_Click(object sender, EventArgs e)
		{
			if (ALLParentTable.Columns.Count > 0)
			{
				DataRow[] checkedParents = ALLParentTable.Select("bCheckedStatus = true");
				if (checkedParents.Count() > 0)
				{
					if(ContentPartType != string.Empty && RecogLanguage != string.Empty)
                    {
						foreach (DataRow dataRow in checkedParents)
						{
							string text = dataRow["NoteParentName"].ToString();
							NoteBook oNoteBook = DeviceMacNoteBookDictionary[text];
							string outputFilePath = Settings.Default.OutputPath + "\\" + text + "\\" + text;
							ConvertData(oNoteBook, ContentPartType, outputFilePath, IsOnlinedata: false);
						}
						cmbContentType.SelectedIndex = 0;
						cmbRecogLanguage.SelectedIndex = 0;
					}
                    else
                    {
						MessageBox.Show("Please select Language and Data type to convert.", "rennoNix");
					}
				}
				else
				{
					MessageBox.Show("No Note(s) Selected.", "rennoNix");
				}
			}
			else
			{
				MessageBox.Show("No Note(s) Selected.", "rennoNix");
			}
		}

		/// <summary>
		/// Opens the recognition worker as a modal dialog. A result is saved only when the dialog
		/// returns OK with a non-null list. The finally block shows exactly one message on every
		/// path, including exceptions.
		/// </summary>
		internal void ConvertData(NoteBook oNoteBook, string TypeOfContentPart, string OutputFilePath, bool IsOnlinedata)
		{
			string sMessage = "";
			try
			{
				frmConversionBGWorker frmConversionBGWorker = new frmConversionBGWorker(oNoteBook, TypeOfContentPart, RecogLanguage, OutputFilePath, IsOnlinedata);
				if (frmConversionBGWorker.ShowDialog(this) == DialogResult.OK)
				{
					List<StringBuilder> result = frmConversionBGWorker.GetResult();
					if (result != null)
					{
						var IsSuccess = true;
						SaveOutputFile(result, TypeOfContentPart, OutputFilePath, ref IsSuccess);
						sMessage = ((!IsSuccess) ? "Data Conversion / Export Unsuccessful" : "Data Converted and Saved in the configured path.");
						result.Clear();
					}
					else
					{
						sMessage = "Data Conversion / Export Unsuccessful";
					}
				}
				else
				{
					sMessage = "Data Conversion Unsuccessful!";
				}
			}
			catch (Exception)
			{
				sMessage = "Data Conversion / Export Unsuccessful";
			}
			finally
			{
				MessageBox.Show(sMessage, "rennoNix");
			}
		}

		/// <summary>
		/// Starts a Word application and lets the output worker build the document from the
		/// recognized text. On OK it saves OutputFilePath plus ".docx", and the finally block
		/// clears the clipboard, quits Word and empties the result list even if saving fails.
		/// Cancelling also quits Word and reports failure.
		/// </summary>
		internal void SaveOutputFile(List<StringBuilder> myResult, string TypeOfContentPart, string OutputFilePath, ref bool IsSuccess)
		{
			Microsoft.Office.Interop.Word.Application application = new Microsoft.Office.Interop.Word.Application();
			object missing = Missing.Value;
			frmOutputBGWorker frmOutputBGWorker = new frmOutputBGWorker(myResult, TypeOfContentPart, ref application);
			if (frmOutputBGWorker.ShowDialog(this) == DialogResult.OK)
			{
				Microsoft.Office.Interop.Word.Document resultFile = frmOutputBGWorker.GetResultFile();
				try
				{
					try
					{
						object fileName = OutputFilePath + ".docx";
						// Word's SaveAs2 takes every optional argument by ref.
						resultFile.SaveAs2(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
						resultFile.Close(ref missing, ref missing, ref missing);
						IsSuccess = true;
					}
					catch (Exception)
					{
						IsSuccess = false;
					}
				}
				finally
				{
					Clipboard.Clear();
					resultFile = null;
					application.Quit(ref missing, ref missing, ref missing);
					application = null;
					myResult.Clear();
				}
			}
			else
			{
				IsSuccess = false;
				application.Quit(ref missing, ref missing, ref missing);
			}
		}

		/// <summary>
		/// Index 0 clears only the language and leaves ContentPartType as it was. English and Hindi
		/// set the language code, force the content type to "Text" and disable the content combo.
		/// </summary>
		private void cmbRecogLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbRecogLanguage.SelectedIndex == 0)
			{
				RecogLanguage = string.Empty;
			}
			else if (cmbRecogLanguage.SelectedIndex == 1)
			{
				RecogLanguage = "en_US";
				ContentPartType = "Text";
				cmbContentType.Enabled = false;
			}
			else if (cmbRecogLanguage.SelectedIndex == 2)
			{
				RecogLanguage = "hi_IN";
				ContentPartType = "Text";
				cmbContentType.Enabled = false;
			}
		}

		/// <summary>
		/// Index 0 clears the content type, which makes both convert buttons refuse to run until a
		/// type is set again.
		/// </summary>
		private void cmbContentType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbContentType.SelectedIndex == 0)
			{
				ContentPartType = string.Empty;
			}
			else if (cmbContentType.SelectedIndex == 1)
			{
				ContentPartType = "Text";
			}
			else if (cmbContentType.SelectedIndex == 2)
			{
				ContentPartType = "Math";
			}
		}

		/// <summary>
		/// The save dialog calls Save, which sets bIsSaveSuccess because bIsSaveAndConvert is true.
		/// Only after a successful save is the new file's base path converted as online data. Both
		/// flags are reset and the device disconnected afterwards, whether the save succeeded or
		/// not.
		/// </summary>
		private void btnSaveConvert_Click(object sender, EventArgs e)
		{
			if (ContentPartType != string.Empty && RecogLanguage != string.Empty)
			{
				NoteBook currentNoteBook = CurrentNoteBook;
				if (CurrentNoteBook.PageNotes.Count == 0 || (CurrentNoteBook.PageNotes.Count == 1 && CurrentNoteBook.PageNotes[0].Data.Count == 0))
				{
					MessageBox.Show("No Valid Data to Save.", "rennoNix");
				}
				else
				{
					bIsSaveAndConvert = true;
					frmSaveDialog frmSaveDialog = new frmSaveDialog(this);
					frmSaveDialog.ShowDialog();
					if (bIsSaveSuccess)
					{
						if (WordOutputFilePath != "")
						{
							ConvertData(currentNoteBook, ContentPartType, WordOutputFilePath, IsOnlinedata: true);
							cmbContentType.SelectedIndex = 0;
							cmbRecogLanguage.SelectedIndex = 0;
						}
					}
					else
					{
						MessageBox.Show("Unable to Save Data. No Valid data / Invalid filename.", "rennoNix");
						cmbContentType.SelectedIndex = 0;
						cmbRecogLanguage.SelectedIndex = 0;
					}
					chkBoxConnect.Checked = false;
					bIsSaveAndConvert = false;
					bIsSaveSuccess = false;
				}
			}
			else
			{
				MessageBox.Show("Please select Language and Data type to convert.", "rennoNix");
			}
		}

		/// <summary>
		/// Disposes designer components such as the timer before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the grid docked left, the group boxes docked right, and the page
		/// label inside the fill-docked centre panel. Event handlers are wired here, and the online
		/// buttons, save &amp; convert, pen colour and play group start disabled until a connection
		/// or a page selection enables them.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMaster));
			LeftPanel = new System.Windows.Forms.Panel();
			NestedDG = new System.Windows.Forms.DataGridView();
			RightPanel = new System.Windows.Forms.Panel();
			grpBoxConversion = new System.Windows.Forms.GroupBox();
			cmbRecogLanguage = new System.Windows.Forms.ComboBox();
			label6 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			cmbContentType = new System.Windows.Forms.ComboBox();
			btnSaveConvert = new System.Windows.Forms.Button();
			btnConvert = new System.Windows.Forms.Button();
			grpBoxExport = new System.Windows.Forms.GroupBox();
			btnExportPdf = new System.Windows.Forms.Button();
			grpBoxSourcePath = new System.Windows.Forms.GroupBox();
			btnViewSavedData = new System.Windows.Forms.Button();
			lblDataSourcePath = new System.Windows.Forms.Label();
			btnSourcePath = new System.Windows.Forms.Button();
			grpBoxPlay = new System.Windows.Forms.GroupBox();
			btnPlay = new System.Windows.Forms.Button();
			btnStop = new System.Windows.Forms.Button();
			lblSpeed = new System.Windows.Forms.Label();
			cmbSpeed = new System.Windows.Forms.ComboBox();
			grpBoxOnline = new System.Windows.Forms.GroupBox();
			btnColorPicker = new System.Windows.Forms.Button();
			label4 = new System.Windows.Forms.Label();
			lblMacID = new System.Windows.Forms.Label();
			btnSave = new System.Windows.Forms.Button();
			lblPageNoteNumber = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			cmbGotoPageNumber = new System.Windows.Forms.ComboBox();
			btnNext = new System.Windows.Forms.Button();
			btnPrevious = new System.Windows.Forms.Button();
			chkBoxConnect = new System.Windows.Forms.CheckBox();
			btnConnect = new System.Windows.Forms.Button();
			PictureBoxlabel1 = new System.Windows.Forms.Label();
			BottomPanel = new System.Windows.Forms.Panel();
			CenterPanel = new System.Windows.Forms.Panel();
			btnShowHideLeftRightPanels = new System.Windows.Forms.Button();
			PlayTimer = new System.Windows.Forms.Timer(components);
			PenColorDialog = new System.Windows.Forms.ColorDialog();
			LeftPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)NestedDG).BeginInit();
			RightPanel.SuspendLayout();
			grpBoxConversion.SuspendLayout();
			grpBoxExport.SuspendLayout();
			grpBoxSourcePath.SuspendLayout();
			grpBoxPlay.SuspendLayout();
			grpBoxOnline.SuspendLayout();
			CenterPanel.SuspendLayout();
			SuspendLayout();
			LeftPanel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			LeftPanel.Controls.Add(NestedDG);
			LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
			LeftPanel.Location = new System.Drawing.Point(0, 0);
			LeftPanel.Name = "LeftPanel";
			LeftPanel.Size = new System.Drawing.Size(318, 630);
			LeftPanel.TabIndex = 1;
			NestedDG.AllowUserToAddRows = false;
			NestedDG.AllowUserToDeleteRows = false;
			NestedDG.AllowUserToResizeColumns = false;
			NestedDG.AllowUserToResizeRows = false;
			NestedDG.BackgroundColor = System.Drawing.SystemColors.GradientActiveCaption;
			NestedDG.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			NestedDG.ColumnHeadersVisible = false;
			NestedDG.Cursor = System.Windows.Forms.Cursors.Hand;
			NestedDG.Dock = System.Windows.Forms.DockStyle.Fill;
			NestedDG.GridColor = System.Drawing.SystemColors.ControlDarkDark;
			NestedDG.Location = new System.Drawing.Point(0, 0);
			NestedDG.Name = "NestedDG";
			NestedDG.RowHeadersVisible = false;
			NestedDG.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			NestedDG.Size = new System.Drawing.Size(318, 630);
			NestedDG.TabIndex = 1;
			NestedDG.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(NestedDG_CellContentClick);
			NestedDG.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(NestedDG_DataError);
			RightPanel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			RightPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			RightPanel.Controls.Add(grpBoxConversion);
			RightPanel.Controls.Add(grpBoxExport);
			RightPanel.Controls.Add(grpBoxSourcePath);
			RightPanel.Controls.Add(grpBoxPlay);
			RightPanel.Controls.Add(grpBoxOnline);
			RightPanel.Dock = System.Windows.Forms.DockStyle.Right;
			RightPanel.Location = new System.Drawing.Point(463, 0);
			RightPanel.Name = "RightPanel";
			RightPanel.Size = new System.Drawing.Size(301, 630);
			RightPanel.TabIndex = 2;
			grpBoxConversion.Controls.Add(cmbRecogLanguage);
			grpBoxConversion.Controls.Add(label6);
			grpBoxConversion.Controls.Add(label5);
			grpBoxConversion.Controls.Add(cmbContentType);
			grpBoxConversion.Controls.Add(btnSaveConvert);
			grpBoxConversion.Controls.Add(btnConvert);
			grpBoxConversion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			grpBoxConversion.Location = new System.Drawing.Point(5, 443);
			grpBoxConversion.Name = "grpBoxConversion";
			grpBoxConversion.Size = new System.Drawing.Size(289, 78);
			grpBoxConversion.TabIndex = 46;
			grpBoxConversion.TabStop = false;
			grpBoxConversion.Text = "Conversion";
			cmbRecogLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbRecogLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			cmbRecogLanguage.FormattingEnabled = true;
			cmbRecogLanguage.Items.AddRange(new object[3] { "Select", "English", "Hindi" });
			cmbRecogLanguage.Location = new System.Drawing.Point(68, 20);
			cmbRecogLanguage.Name = "cmbRecogLanguage";
			cmbRecogLanguage.Size = new System.Drawing.Size(96, 21);
			cmbRecogLanguage.TabIndex = 48;
			cmbRecogLanguage.SelectedIndexChanged += new System.EventHandler(cmbRecogLanguage_SelectedIndexChanged);
			label6.AutoSize = true;
			label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			label6.Location = new System.Drawing.Point(10, 23);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(58, 13);
			label6.TabIndex = 47;
			label6.Text = "Language:";
			label5.AutoSize = true;
			label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			label5.Location = new System.Drawing.Point(170, 23);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(60, 13);
			label5.TabIndex = 46;
			label5.Text = "Data Type:";
			cmbContentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbContentType.Enabled = false;
			cmbContentType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			cmbContentType.FormattingEnabled = true;
			cmbContentType.Items.AddRange(new object[3] { "Select", "TEXT", "MATH" });
			cmbContentType.Location = new System.Drawing.Point(230, 19);
			cmbContentType.Name = "cmbContentType";
			cmbContentType.Size = new System.Drawing.Size(54, 21);
			cmbContentType.TabIndex = 45;
			cmbContentType.SelectedIndexChanged += new System.EventHandler(cmbContentType_SelectedIndexChanged);
			btnSaveConvert.Enabled = false;
			btnSaveConvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnSaveConvert.Location = new System.Drawing.Point(69, 49);
			btnSaveConvert.Name = "btnSaveConvert";
			btnSaveConvert.Size = new System.Drawing.Size(90, 23);
			btnSaveConvert.TabIndex = 43;
			btnSaveConvert.Text = "Save && Convert";
			btnSaveConvert.UseVisualStyleBackColor = true;
			btnSaveConvert.Click += new System.EventHandler(btnSaveConvert_Click);
			btnConvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnConvert.Location = new System.Drawing.Point(173, 49);
			btnConvert.Name = "btnConvert";
			btnConvert.Size = new System.Drawing.Size(55, 23);
			btnConvert.TabIndex = 44;
			btnConvert.Text = "Convert";
			btnConvert.UseVisualStyleBackColor = true;
			btnConvert.Click += new System.EventHandler(btnConvert_Click);
			grpBoxExport.Controls.Add(btnExportPdf);
			grpBoxExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			grpBoxExport.Location = new System.Drawing.Point(31, 380);
			grpBoxExport.Name = "grpBoxExport";
			grpBoxExport.Size = new System.Drawing.Size(243, 52);
			grpBoxExport.TabIndex = 25;
			grpBoxExport.TabStop = false;
			grpBoxExport.Text = "Export";
			btnExportPdf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnExportPdf.Location = new System.Drawing.Point(13, 19);
			btnExportPdf.Name = "btnExportPdf";
			btnExportPdf.Size = new System.Drawing.Size(84, 23);
			btnExportPdf.TabIndex = 11;
			btnExportPdf.Text = "Export as PDF";
			btnExportPdf.UseVisualStyleBackColor = true;
			btnExportPdf.Click += new System.EventHandler(btnExportPdf_Click);
			grpBoxSourcePath.Controls.Add(btnViewSavedData);
			grpBoxSourcePath.Controls.Add(lblDataSourcePath);
			grpBoxSourcePath.Controls.Add(btnSourcePath);
			grpBoxSourcePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			grpBoxSourcePath.Location = new System.Drawing.Point(31, 214);
			grpBoxSourcePath.Name = "grpBoxSourcePath";
			grpBoxSourcePath.Size = new System.Drawing.Size(243, 70);
			grpBoxSourcePath.TabIndex = 23;
			grpBoxSourcePath.TabStop = false;
			grpBoxSourcePath.Text = "Data Source";
			btnViewSavedData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnViewSavedData.Location = new System.Drawing.Point(13, 19);
			btnViewSavedData.Name = "btnViewSavedData";
			btnViewSavedData.Size = new System.Drawing.Size(75, 23);
			btnViewSavedData.TabIndex = 29;
			btnViewSavedData.Text = "View";
			btnViewSavedData.UseVisualStyleBackColor = true;
			btnViewSavedData.Click += new System.EventHandler(btnViewSavedData_Click);
			lblDataSourcePath.AutoSize = true;
			lblDataSourcePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			lblDataSourcePath.Location = new System.Drawing.Point(10, 54);
			lblDataSourcePath.Name = "lblDataSourcePath";
			lblDataSourcePath.Size = new System.Drawing.Size(111, 13);
			lblDataSourcePath.TabIndex = 11;
			lblDataSourcePath.Text = " ---- Not Configured ----";
			btnSourcePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnSourcePath.Location = new System.Drawing.Point(110, 19);
			btnSourcePath.Name = "btnSourcePath";
			btnSourcePath.Size = new System.Drawing.Size(84, 23);
			btnSourcePath.TabIndex = 10;
			btnSourcePath.Text = "Configure";
			btnSourcePath.UseVisualStyleBackColor = true;
			btnSourcePath.Click += new System.EventHandler(btnSourcePath_Click);
			grpBoxPlay.Controls.Add(btnPlay);
			grpBoxPlay.Controls.Add(btnStop);
			grpBoxPlay.Controls.Add(lblSpeed);
			grpBoxPlay.Controls.Add(cmbSpeed);
			grpBoxPlay.Enabled = false;
			grpBoxPlay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			grpBoxPlay.Location = new System.Drawing.Point(31, 290);
			grpBoxPlay.Name = "grpBoxPlay";
			grpBoxPlay.Size = new System.Drawing.Size(243, 83);
			grpBoxPlay.TabIndex = 22;
			grpBoxPlay.TabStop = false;
			grpBoxPlay.Text = "Sequence";
			btnPlay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnPlay.Location = new System.Drawing.Point(13, 22);
			btnPlay.Name = "btnPlay";
			btnPlay.Size = new System.Drawing.Size(84, 23);
			btnPlay.TabIndex = 16;
			btnPlay.Text = "Play";
			btnPlay.UseVisualStyleBackColor = true;
			btnPlay.Click += new System.EventHandler(btnPlay_Click);
			btnStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnStop.Location = new System.Drawing.Point(103, 22);
			btnStop.Name = "btnStop";
			btnStop.Size = new System.Drawing.Size(84, 23);
			btnStop.TabIndex = 17;
			btnStop.Text = "Stop";
			btnStop.UseVisualStyleBackColor = true;
			btnStop.Click += new System.EventHandler(btnStop_Click);
			lblSpeed.AutoSize = true;
			lblSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			lblSpeed.Location = new System.Drawing.Point(50, 55);
			lblSpeed.Name = "lblSpeed";
			lblSpeed.Size = new System.Drawing.Size(44, 13);
			lblSpeed.TabIndex = 19;
			lblSpeed.Text = "Speed :";
			cmbSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			cmbSpeed.FormattingEnabled = true;
			cmbSpeed.Items.AddRange(new object[3] { "1x", "1.5x", "2x" });
			cmbSpeed.Location = new System.Drawing.Point(103, 50);
			cmbSpeed.Name = "cmbSpeed";
			cmbSpeed.Size = new System.Drawing.Size(84, 21);
			cmbSpeed.TabIndex = 18;
			cmbSpeed.SelectedIndexChanged += new System.EventHandler(cmbSpeed_SelectedIndexChanged);
			grpBoxOnline.Controls.Add(btnColorPicker);
			grpBoxOnline.Controls.Add(label4);
			grpBoxOnline.Controls.Add(lblMacID);
			grpBoxOnline.Controls.Add(btnSave);
			grpBoxOnline.Controls.Add(lblPageNoteNumber);
			grpBoxOnline.Controls.Add(label3);
			grpBoxOnline.Controls.Add(label2);
			grpBoxOnline.Controls.Add(cmbGotoPageNumber);
			grpBoxOnline.Controls.Add(btnNext);
			grpBoxOnline.Controls.Add(btnPrevious);
			grpBoxOnline.Controls.Add(chkBoxConnect);
			grpBoxOnline.Controls.Add(btnConnect);
			grpBoxOnline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			grpBoxOnline.ForeColor = System.Drawing.SystemColors.ControlText;
			grpBoxOnline.Location = new System.Drawing.Point(31, 4);
			grpBoxOnline.Name = "grpBoxOnline";
			grpBoxOnline.Size = new System.Drawing.Size(243, 205);
			grpBoxOnline.TabIndex = 28;
			grpBoxOnline.TabStop = false;
			grpBoxOnline.Text = "Online";
			btnColorPicker.Enabled = false;
			btnColorPicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnColorPicker.Location = new System.Drawing.Point(115, 165);
			btnColorPicker.Name = "btnColorPicker";
			btnColorPicker.Size = new System.Drawing.Size(75, 23);
			btnColorPicker.TabIndex = 40;
			btnColorPicker.Text = "Pen Color";
			btnColorPicker.UseVisualStyleBackColor = true;
			btnColorPicker.Click += new System.EventHandler(btnColorPicker_Click);
			label4.AutoSize = true;
			label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			label4.Location = new System.Drawing.Point(112, 24);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(58, 13);
			label4.TabIndex = 39;
			label4.Text = "Device ID:";
			label4.Visible = false;
			lblMacID.AutoSize = true;
			lblMacID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			lblMacID.Location = new System.Drawing.Point(167, 24);
			lblMacID.Name = "lblMacID";
			lblMacID.Size = new System.Drawing.Size(28, 13);
			lblMacID.TabIndex = 37;
			lblMacID.Text = "-NA-";
			lblMacID.Visible = false;
			btnSave.Enabled = false;
			btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnSave.Location = new System.Drawing.Point(13, 165);
			btnSave.Name = "btnSave";
			btnSave.Size = new System.Drawing.Size(75, 23);
			btnSave.TabIndex = 29;
			btnSave.Text = "Save";
			btnSave.UseVisualStyleBackColor = true;
			btnSave.Click += new System.EventHandler(btnSave_Click);
			lblPageNoteNumber.AutoSize = true;
			lblPageNoteNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			lblPageNoteNumber.Location = new System.Drawing.Point(112, 146);
			lblPageNoteNumber.Name = "lblPageNoteNumber";
			lblPageNoteNumber.Size = new System.Drawing.Size(28, 13);
			lblPageNoteNumber.TabIndex = 34;
			lblPageNoteNumber.Text = "-NA-";
			label3.AutoSize = true;
			label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			label3.Location = new System.Drawing.Point(16, 146);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(75, 13);
			label3.TabIndex = 33;
			label3.Text = "Current Page :";
			label2.AutoSize = true;
			label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			label2.Location = new System.Drawing.Point(16, 119);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(64, 13);
			label2.TabIndex = 32;
			label2.Text = "Goto Page :";
			cmbGotoPageNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbGotoPageNumber.Enabled = false;
			cmbGotoPageNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			cmbGotoPageNumber.FormattingEnabled = true;
			cmbGotoPageNumber.Items.AddRange(new object[1] { "Select" });
			cmbGotoPageNumber.Location = new System.Drawing.Point(115, 116);
			cmbGotoPageNumber.Name = "cmbGotoPageNumber";
			cmbGotoPageNumber.Size = new System.Drawing.Size(75, 21);
			cmbGotoPageNumber.TabIndex = 31;
			cmbGotoPageNumber.SelectedIndexChanged += new System.EventHandler(cmbGotoPageNumber_SelectedIndexChanged);
			btnNext.Enabled = false;
			btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnNext.Location = new System.Drawing.Point(115, 80);
			btnNext.Name = "btnNext";
			btnNext.Size = new System.Drawing.Size(75, 23);
			btnNext.TabIndex = 30;
			btnNext.Text = "Next / Add";
			btnNext.UseVisualStyleBackColor = true;
			btnNext.Click += new System.EventHandler(btnNext_Click);
			btnPrevious.Enabled = false;
			btnPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnPrevious.Location = new System.Drawing.Point(13, 80);
			btnPrevious.Name = "btnPrevious";
			btnPrevious.Size = new System.Drawing.Size(75, 23);
			btnPrevious.TabIndex = 29;
			btnPrevious.Text = "Previous";
			btnPrevious.UseVisualStyleBackColor = true;
			btnPrevious.Click += new System.EventHandler(btnPrevious_Click);
			chkBoxConnect.AutoSize = true;
			chkBoxConnect.Enabled = false;
			chkBoxConnect.Location = new System.Drawing.Point(94, 24);
			chkBoxConnect.Name = "chkBoxConnect";
			chkBoxConnect.Size = new System.Drawing.Size(15, 14);
			chkBoxConnect.TabIndex = 28;
			chkBoxConnect.UseVisualStyleBackColor = true;
			chkBoxConnect.CheckedChanged += new System.EventHandler(chkBoxConnect_CheckedChanged);
			btnConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnConnect.Location = new System.Drawing.Point(13, 19);
			btnConnect.Name = "btnConnect";
			btnConnect.Size = new System.Drawing.Size(75, 23);
			btnConnect.TabIndex = 26;
			btnConnect.Text = "Connect";
			btnConnect.UseVisualStyleBackColor = true;
			btnConnect.Click += new System.EventHandler(btnConnect_Click);
			PictureBoxlabel1.AllowDrop = true;
			PictureBoxlabel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			PictureBoxlabel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			PictureBoxlabel1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			PictureBoxlabel1.Location = new System.Drawing.Point(283, 153);
			PictureBoxlabel1.Name = "PictureBoxlabel1";
			PictureBoxlabel1.Size = new System.Drawing.Size(149, 276);
			PictureBoxlabel1.TabIndex = 0;
			PictureBoxlabel1.Resize += new System.EventHandler(PictureBoxlabel1_Resize);
			BottomPanel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			BottomPanel.Location = new System.Drawing.Point(0, 620);
			BottomPanel.Name = "BottomPanel";
			BottomPanel.Size = new System.Drawing.Size(764, 10);
			BottomPanel.TabIndex = 1;
			CenterPanel.BackColor = System.Drawing.Color.DarkGray;
			CenterPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			CenterPanel.Controls.Add(btnShowHideLeftRightPanels);
			CenterPanel.Controls.Add(BottomPanel);
			CenterPanel.Controls.Add(PictureBoxlabel1);
			CenterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			CenterPanel.Location = new System.Drawing.Point(0, 0);
			CenterPanel.Name = "CenterPanel";
			CenterPanel.Size = new System.Drawing.Size(764, 630);
			CenterPanel.TabIndex = 0;
			CenterPanel.Resize += new System.EventHandler(CenterPanel_Resize);
			btnShowHideLeftRightPanels.BackColor = System.Drawing.Color.Transparent;
			btnShowHideLeftRightPanels.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnShowHideLeftRightPanels.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			btnShowHideLeftRightPanels.ForeColor = System.Drawing.Color.White;
			btnShowHideLeftRightPanels.Location = new System.Drawing.Point(318, 1);
			btnShowHideLeftRightPanels.Name = "btnShowHideLeftRightPanels";
			btnShowHideLeftRightPanels.Size = new System.Drawing.Size(53, 25);
			btnShowHideLeftRightPanels.TabIndex = 3;
			btnShowHideLeftRightPanels.Text = "Hide";
			btnShowHideLeftRightPanels.UseVisualStyleBackColor = false;
			btnShowHideLeftRightPanels.Click += new System.EventHandler(btnShowHideLeftRightPanels_Click);
			PlayTimer.Tick += new System.EventHandler(PlayTimer_Tick);
			PenColorDialog.AllowFullOpen = false;
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(764, 630);
			base.Controls.Add(RightPanel);
			base.Controls.Add(LeftPanel);
			base.Controls.Add(CenterPanel);
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.Name = "frmMaster";
			base.Text = "iScribe A5";
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmMaster_FormClosing);
			base.Load += new System.EventHandler(frmMaster_Load);
			LeftPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)NestedDG).EndInit();
			RightPanel.ResumeLayout(false);
			grpBoxConversion.ResumeLayout(false);
			grpBoxConversion.PerformLayout();
			grpBoxExport.ResumeLayout(false);
			grpBoxSourcePath.ResumeLayout(false);
			grpBoxSourcePath.PerformLayout();
			grpBoxPlay.ResumeLayout(false);
			grpBoxPlay.PerformLayout();
			grpBoxOnline.ResumeLayout(false);
			grpBoxOnline.PerformLayout();
			CenterPanel.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
