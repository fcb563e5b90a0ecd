/*
 * Checks the saved-data view. A data folder whose subfolders each hold one notebook XML is listed
 * in the NestedDG grid as one row per notebook under a Device ID row, with page rows added when a
 * notebook is expanded. Tests press buttons and raise grid cell clicks through Ui, then read names
 * from the ParentName column and ticks from Select and Select2. Column 0 of a page row draws that
 * page, column 1 ticks a notebook, column 2 ticks a page and column 3 expands or collapses a
 * notebook.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iScribe.PageNoteData;
using iScribe.Properties;
using Microsoft.Ink;
using PdfSharp.Pdf.IO;
using Xunit;

namespace iScribe.Tests
{
    public class SavedDataTests
    {
        static List<string> Names(frmMaster master)
        {
            // Every row's ParentName in grid order, header rows included.
            return Ui.Get<DataGridView>(master, "NestedDG").Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells["ParentName"].Value).ToList();
        }

        internal static DataGridViewRow Row(frmMaster master, string name)
        {
            // Single throws if the name is missing or repeated, so each Row call also checks that
            // exactly one such row exists.
            return Ui.Get<DataGridView>(master, "NestedDG").Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells["ParentName"].Value == name);
        }

        /// <summary>Starts with the data folder configured and View pressed.</summary>
        internal static frmMaster View(Ui ui, string folder)
        {
            Settings.Default.OutputPath = folder;
            frmMaster master = ui.Start();
            Ui.Click(master, "btnViewSavedData");
            return master;
        }

        [Fact]
        public void ConfigureStoresTheFolderThatViewReads()
        {
            // Configure persists the setting, so the old value is kept and saved back after Run.
            string before = Settings.Default.OutputPath;
            string folder = SavedNotes.TwoNotebooks();
            Ui.Run(ui =>
            {
                // Cleared so that only the dialog can supply the folder.
                Settings.Default.OutputPath = "";
                frmMaster master = ui.Start();
                ui.Answer(dialog =>
                {
                    Ui.Get<TextBox>(dialog, "txtSourcePath").Text = folder;
                    Ui.Click(dialog, "btnOK");
                });
                Ui.Click(master, "btnSourcePath");
                // Reload rereads the stored settings, so the match shows the folder was saved, not
                // just assigned.
                Settings.Default.Reload();
                Assert.Equal(folder, Settings.Default.OutputPath);
                Assert.Equal(folder, Ui.Get<Label>(master, "lblDataSourcePath").Text);
                Ui.Click(master, "btnViewSavedData");
                // The Device ID header and the two notebooks.
                Assert.Equal(3, Names(master).Count);
            });
            Settings.Default.OutputPath = before;
            Settings.Default.Save();
        }

        [Fact]
        public void ViewListsEachNotebookAndItsPagesWhenExpanded()
        {
            Ui.Run(ui =>
            {
                frmMaster master = View(ui, SavedNotes.TwoNotebooks());
                // Notebook rows drop the folder part before the first underscore; in ordinal order
                // the header sorts first because uppercase letters precede lowercase ones.
                Assert.Equal(new[] { "Device ID", "alice_1", "bob_2" }, Names(master).OrderBy(name => name, StringComparer.Ordinal));
                Ui.ClickCell(master, Row(master, "alice_1").Index, 3);
                List<string> names = Names(master);
                // Expanding with column 3 puts a Pages header and one row per page right after the
                // notebook.
                Assert.Equal(new[] { "alice_1", "Pages", "Page_1_1", "Page_1_2" }, names.Skip(names.IndexOf("alice_1")).Take(4));
                // A second column 3 click collapses back to the three top rows.
                Ui.ClickCell(master, Row(master, "alice_1").Index, 3);
                Assert.Equal(3, Names(master).Count);
                DataGridView grid = Ui.Get<DataGridView>(master, "NestedDG");
                int columns = grid.Columns.Count;
                // Pressing View again reloads the list without adding its columns a second time.
                Ui.Click(master, "btnViewSavedData");
                Assert.Equal(columns, grid.Columns.Count);
                Assert.Equal(3, Names(master).Count);
            });
        }

        [Fact]
        public void ViewLeavesOutASecondDeviceIdAndFoldersWithoutXml()
        {
            Ui.Run(ui =>
            {
                string folder = SavedNotes.TwoNotebooks();
                // A second notebook with device id AA_alice_1 and a folder with no XML add no
                // rows.
                SavedNotes.Notebook(folder, "copy", "AA_alice_1", "1_1", "");
                Directory.CreateDirectory(Path.Combine(folder, "empty"));
                Assert.Equal(3, Names(View(ui, folder)).Count);
            });
        }

        [Fact]
        public void AMergedCellTakesNoClick()
        {
            Ui.Run(ui =>
            {
                frmMaster master = View(ui, SavedNotes.TwoNotebooks());
                // Ticks then unticks alice_1; ticking lists its pages, so the Pages and Page_1_1
                // rows exist without a column 3 click.
                Ui.ClickCell(master, Row(master, "alice_1").Index, 1);
                Ui.ClickCell(master, Row(master, "alice_1").Index, 1);
                DataGridView grid = Ui.Get<DataGridView>(master, "NestedDG");
                // A click in the middle of column 2 on the Pages header, sent straight to
                // OnMouseClick, must not tick a page.
                Rectangle cell = grid.GetCellDisplayRectangle(2, Row(master, "Pages").Index, false);
                Ui.Call(grid, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0));
                Assert.False((bool)Row(master, "Page_1_1").Cells["Select2"].Value);
            });
        }

        [Fact]
        public void TickingANotebookTicksItsPagesAndItsPagesTickIt()
        {
            Ui.Run(ui =>
            {
                frmMaster master = View(ui, SavedNotes.TwoNotebooks());
                // Ticking a notebook ticks each of its pages.
                Ui.ClickCell(master, Row(master, "alice_1").Index, 1);
                Assert.True((bool)Row(master, "alice_1").Cells["Select"].Value);
                Assert.True((bool)Row(master, "Page_1_1").Cells["Select2"].Value);
                Assert.True((bool)Row(master, "Page_1_2").Cells["Select2"].Value);

                // Unticking one page clears the notebook tick, and ticking it again restores that
                // tick while its sibling stays ticked.
                Ui.ClickCell(master, Row(master, "Page_1_2").Index, 2);
                Assert.False((bool)Row(master, "Page_1_2").Cells["Select2"].Value);
                Assert.False((bool)Row(master, "alice_1").Cells["Select"].Value);

                Ui.ClickCell(master, Row(master, "Page_1_2").Index, 2);
                Assert.True((bool)Row(master, "alice_1").Cells["Select"].Value);
            });
        }

        [Fact]
        public void EachPageKeepsItsOwnTickWhateverItsNumbers()
        {
            Ui.Run(ui =>
            {
                string folder = SavedNotes.Folder();
                // Pages 1_12, 11_2 and 4000_1; 1_12 and 11_2 share the digits 112, yet only 11_2
                // is ticked below.
                SavedNotes.Notebook(folder, "AA_carol_3", "AA_carol_3", "1_12", "", "11_2", "", "4000_1", "");
                frmMaster master = View(ui, folder);
                Ui.ClickCell(master, Row(master, "carol_3").Index, 3);
                Ui.ClickCell(master, Row(master, "Page_11_2").Index, 2);
                Ui.ClickCell(master, Row(master, "Page_4000_1").Index, 2);
                // Collapsing and expanding again must keep each page's own tick.
                Ui.ClickCell(master, Row(master, "carol_3").Index, 3);
                Ui.ClickCell(master, Row(master, "carol_3").Index, 3);
                Assert.False((bool)Row(master, "Page_1_12").Cells["Select2"].Value);
                Assert.True((bool)Row(master, "Page_11_2").Cells["Select2"].Value);
                Assert.True((bool)Row(master, "Page_4000_1").Cells["Select2"].Value);
            });
        }

        [Fact]
        public void ClickingAPageDrawsItsStrokes()
        {
            Ui.Run(ui =>
            {
                frmMaster master = View(ui, SavedNotes.TwoNotebooks());
                Ui.ClickCell(master, Row(master, "alice_1").Index, 3);
                // Column 0 on a page row draws it, here two strokes starting at ink (1530, 1530)
                // with the second one red, and turns on the play controls.
                Ui.ClickCell(master, Row(master, "Page_1_1").Index, 0);
                Stroke[] strokes = Ui.Get<InkOverlay>(master, "oInkOverlay").Ink.Strokes.ToArray();
                Assert.Equal(2, strokes.Length);
                Assert.Equal(new Point(1530, 1530), strokes[0].GetPoints()[0]);
                Assert.Equal(Color.FromArgb(SavedNotes.Red), strokes[1].DrawingAttributes.Color);
                Assert.True(Ui.Get<GroupBox>(master, "grpBoxPlay").Enabled);
            });
        }

        [Fact]
        public void ExportWritesOnePdfPageForEachNotePage()
        {
            string folder = SavedNotes.TwoNotebooks();
            Ui.Run(ui =>
            {
                frmMaster master = View(ui, folder);
                // Ticking alice_1 selects both of its pages, so its PDF has two pages; bob_2 stays
                // unticked and gets no PDF.
                Ui.ClickCell(master, Row(master, "alice_1").Index, 1);
                Ui.Click(master, "btnExportPdf");
                Assert.Equal(new[] { "PDF(s) Generated" }, ui.Messages);
            });
            // The PDF is written inside the notebook's folder under that folder's name.
            Assert.Equal(2, PdfReader.Open(Path.Combine(folder, "AA_alice_1", "AA_alice_1.pdf"), PdfDocumentOpenMode.Import).PageCount);
            Assert.False(File.Exists(Path.Combine(folder, "BB_bob_2", "BB_bob_2.pdf")));
        }

        [Fact]
        public void ExportWithNothingTickedSaysSo()
        {
            Ui.Run(ui =>
            {
                Settings.Default.OutputPath = SavedNotes.TwoNotebooks();
                frmMaster master = ui.Start();
                // Export gives the same message before View, with no grid loaded, and after it
                // with nothing ticked.
                Ui.Click(master, "btnExportPdf");
                Ui.Click(master, "btnViewSavedData");
                Ui.Click(master, "btnExportPdf");
                Assert.Equal(new[] { "No Note(s) Selected", "No Note(s) Selected" }, ui.Messages);
            });
        }

        [Fact]
        public void ARecordIsReadIntoItsFields()
        {
            Ui.Run(ui =>
            {
                // Calls the private AddPagetoNoteBook: category 3_2 gives note 3 and page 2, and a
                // record splits on | into state, two coordinates, a timestamp and a colour, ending
                // with $.
                NoteBook noteBook = (NoteBook)Ui.Call(ui.Start(), "AddPagetoNoteBook", new NoteBook(), "3_2", "1|120|340|20261213101010123|-65536$", 0);
                PageNote page = noteBook.PageNotes.Single();
                Assert.Equal(3, page.NoteNumber);
                Assert.Equal(2, page.PageNumber);
                PointState point = page.Data.Single();
                Assert.Equal(1, point.State);
                Assert.Equal(340, point.X);
                // Field 1 becomes Y as 14335 minus it, so 120 gives 14215, while field 2 becomes
                // X.
                Assert.Equal(14335 - 120, point.Y);
                // The seventeen-digit stamp reads as year, month, day, hour, minute, second and
                // milliseconds.
                Assert.Equal(new DateTime(2026, 12, 13, 10, 10, 10, 123), point.PointDateTime);
                Assert.Equal(SavedNotes.Red, point.PenColor);
            });
        }
    }
}
