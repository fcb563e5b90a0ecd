/*
 * Drives the main window as if a pen were attached. Connect writes sample lines to a fresh
 * temporary file, names it in EPEN_SAMPLES and presses Connect; Write appends more lines to that
 * same file and waits for them to arrive as records on the current page. Each line holds a status
 * and two coordinates, where status 17 becomes a pen-down or a move and 0 a pen-up. Waits are
 * Ui.Pump loops on record counts rather than fixed delays.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using iScribe.Online;
using iScribe.PageNoteData;
using iScribe.Properties;
using Microsoft.Ink;
using Xunit;

namespace iScribe.Tests
{
    public class OnlineTests
    {
        /// <summary>
        /// The MAC the connected pen reports; it is shown in lblMacID and begins each saved folder
        /// name.
        /// </summary>
        const string Mac = "00E04C5A3B1F";
        /// <summary>
        /// Two touching samples and a lift, recorded as states 1, 2 and 3.
        /// </summary>
        internal const string Stroke = "17 335 100\n17 400 200\n0 0 0\n";

        /// <summary>Points the pen stand-in at a new samples file and connects.</summary>
        internal static frmMaster Connect(Ui ui, string samples)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, samples);
            Environment.SetEnvironmentVariable("EPEN_SAMPLES", file);
            frmMaster master = ui.Start();
            Ui.Click(master, "btnConnect");
            return master;
        }

        /// <summary>Connects and waits until page 1 holds the samples of one stroke.</summary>
        internal static frmMaster ConnectAndWrite(Ui ui)
        {
            frmMaster master = Connect(ui, Stroke);
            // Waits for a single page holding the three records of Stroke.
            Ui.Pump(() => Ui.Get<NoteBook>(master, "CurrentNoteBook").PageNotes.Count == 1 && Page(master).Data.Count == 3);
            return master;
        }

        /// <summary>Answers the next save dialog with a name and OK.</summary>
        internal static void AnswerName(Ui ui, string name)
        {
            // The answer goes to the next modal form that is not a message box, so it must be
            // queued before the click that opens the dialog.
            ui.Answer(dialog =>
            {
                Ui.Get<TextBox>(dialog, "txtFileName").Text = name;
                Ui.PressOk(dialog);
            });
        }

        static void Write(frmMaster master, string samples)
        {
            File.AppendAllText(Environment.GetEnvironmentVariable("EPEN_SAMPLES"), samples);
            int count = Page(master).Data.Count;
            // Every line ends in a newline, so Split gives one empty piece past the last one:
            // three lines make four pieces and a wait for three new records.
            Ui.Pump(() => Page(master).Data.Count == count + samples.Split('\n').Length - 1);
        }

        static PageNote Page(frmMaster master)
        {
            // The current index, not the last page, picks the page, so after Previous this reads
            // the earlier page.
            return Ui.Get<NoteBook>(master, "CurrentNoteBook").PageNotes[Ui.Get<int>(master, "CurrentPageIndex")];
        }

        [Fact]
        public void ConnectShowsTheMacAndDisconnectUndoesIt()
        {
            Ui.Run(ui =>
            {
                // An empty samples file still connects.
                frmMaster master = Connect(ui, "");
                Assert.Equal("Disconnect", Ui.Get<Button>(master, "btnConnect").Text);
                Assert.Equal(Mac, Ui.Get<Label>(master, "lblMacID").Text);
                Assert.True(Ui.Get<Button>(master, "btnSave").Enabled && Ui.Get<Button>(master, "btnNext").Enabled);
                // While connected, the source folder group is locked.
                Assert.False(Ui.Get<GroupBox>(master, "grpBoxSourcePath").Enabled);

                Ui.Click(master, "btnConnect");
                Assert.Equal("Connect", Ui.Get<Button>(master, "btnConnect").Text);
                Assert.Equal("-NA-", Ui.Get<Label>(master, "lblMacID").Text);
                Assert.False(Ui.Get<Button>(master, "btnSave").Enabled);
                Assert.True(Ui.Get<GroupBox>(master, "grpBoxSourcePath").Enabled);
            });
        }

        [Fact]
        public void PenSamplesAreRecordedAndDrawn()
        {
            Ui.Run(ui =>
            {
                frmMaster master = ConnectAndWrite(ui);
                // X and Y are stored as the pen sent them, untransformed.
                Assert.Equal(new[] { 1, 2, 3 }, Page(master).Data.Select(point => point.State));
                Assert.Equal(335, Page(master).Data[0].X);
                Assert.Equal(100, Page(master).Data[0].Y);
                Assert.Equal(2, Ui.Get<InkOverlay>(master, "oInkOverlay").Ink.Strokes.Count);
            });
        }

        [Fact]
        public void NextAddsAPageAfterAWrittenOneAndPreviousAndGotoReturn()
        {
            Ui.Run(ui =>
            {
                frmMaster master = ConnectAndWrite(ui);
                Ui.Click(master, "btnNext");
                // Next on a written page adds a page and moves to index 1; writing there still
                // leaves two pages.
                Assert.Equal(1, Ui.Get<int>(master, "CurrentPageIndex"));
                Write(master, "17 1000 1000\n17 1100 1100\n0 0 0\n");
                Assert.Equal(2, Ui.Get<NoteBook>(master, "CurrentNoteBook").PageNotes.Count);

                Ui.Click(master, "btnPrevious");
                Assert.Equal(0, Ui.Get<int>(master, "CurrentPageIndex"));
                // Previous redraws page 0: (1377, 21420) is device point (335, 100) in the
                // device-width layout checked in InkTests.
                Assert.Equal(new Point(1377, 21420), Ui.Get<InkOverlay>(master, "oInkOverlay").Ink.Strokes.First().GetPoints()[0]);
                // Goto list items sit one above page indexes: item 2 opens index 1 and item 1
                // opens index 0.
                Ui.Get<ComboBox>(master, "cmbGotoPageNumber").SelectedIndex = 2;
                Assert.Equal(1, Ui.Get<int>(master, "CurrentPageIndex"));
                Ui.Get<ComboBox>(master, "cmbGotoPageNumber").SelectedIndex = 1;
                Assert.Equal(0, Ui.Get<int>(master, "CurrentPageIndex"));
            });
        }

        [Fact]
        public void NextOnAnEmptyPageAddsNone()
        {
            Ui.Run(ui =>
            {
                frmMaster master = ConnectAndWrite(ui);
                Ui.Click(master, "btnNext");
                // The second Next starts on the empty page the first one made, so no third page is
                // added.
                Ui.Click(master, "btnNext");
                Assert.Equal(2, Ui.Get<NoteBook>(master, "CurrentNoteBook").PageNotes.Count);
            });
        }

        [Fact]
        public void ThePenColourReachesTheNextPoints()
        {
            Ui.Run(ui =>
            {
                frmMaster master = Connect(ui, "");
                // The dialog's colour is set and its OK queued before the picker opens it, so the
                // picker takes red.
                Ui.Get<ColorDialog>(master, "PenColorDialog").Color = Color.Red;
                ui.Answer(Ui.PressOk);
                Ui.Click(master, "btnColorPicker");
                Assert.Equal(Color.Red.ToArgb(), Ui.Get<int>(master, "PenColor"));
                // Samples sent after the change carry red in every record, the pen-up included.
                File.AppendAllText(Environment.GetEnvironmentVariable("EPEN_SAMPLES"), Stroke);
                Ui.Pump(() => Ui.Get<NoteBook>(master, "CurrentNoteBook").PageNotes.Count == 1 && Page(master).Data.Count == 3);
                Assert.All(Page(master).Data, point => Assert.Equal(Color.Red.ToArgb(), point.PenColor));
            });
        }

        [Fact]
        public void SaveWritesTheNotebookUnderItsNameAndDisconnects()
        {
            // A fresh folder, so the checks after Run see only this save.
            string folder = SavedNotes.Folder();
            Ui.Run(ui =>
            {
                Settings.Default.OutputPath = folder;
                frmMaster master = ConnectAndWrite(ui);
                Ui.Click(master, "btnNext");
                Write(master, Stroke);
                // Save asks for the notebook name in a dialog, answered here with trip.
                AnswerName(ui, "trip");
                Ui.Click(master, "btnSave");
                Assert.Equal(new[] { "Valid Data Saved Succesfully." }, ui.Messages);
                // Saving also disconnects the pen.
                Assert.Equal("Connect", Ui.Get<Button>(master, "btnConnect").Text);
                Ui.Click(master, "btnViewSavedData");
                // The list shows the notebook as trip_ and more text, without the MAC that starts
                // its folder name; Row then requires a Page_2_1 row once it is expanded.
                DataGridViewRow trip = Assert.Single(Ui.Get<DataGridView>(master, "NestedDG").Rows.Cast<DataGridViewRow>(), row => ((string)row.Cells[0].Value).StartsWith("trip_"));
                Ui.ClickCell(master, trip.Index, 3);
                SavedDataTests.Row(master, "Page_2_1");
            });
            // A single folder is named with the MAC, trip and more text; its XML shares the folder
            // name, repeats it as DeviceID and holds one Note per written page.
            string saved = Directory.GetDirectories(folder, Mac + "_trip_*").Single();
            XmlDocument xml = new XmlDocument();
            xml.Load(Path.Combine(saved, Path.GetFileName(saved) + ".xml"));
            Assert.Equal(Path.GetFileName(saved), xml.SelectSingleNode("//DeviceID").InnerText);
            Assert.Equal(2, xml.SelectNodes("//Note").Count);
        }

        [Fact]
        public void SaveWithNothingWrittenOrNoNameSavesNothing()
        {
            string folder = SavedNotes.Folder();
            Ui.Run(ui =>
            {
                Settings.Default.OutputPath = folder;
                frmMaster master = Connect(ui, "");
                // With nothing written, Save only shows a message and asks for no name.
                Ui.Click(master, "btnSave");
                master = ConnectAndWrite(ui);
                // Pressing OK with the name box left untouched is refused as an invalid name.
                ui.Answer(Ui.PressOk);
                Ui.Click(master, "btnSave");
                Assert.Equal(new[] { "No Valid Data to Save.", "Invalid file name." }, ui.Messages);
            });
            // Neither refused save leaves anything in the folder.
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }

        [Fact]
        public void OnePenUpIsRecordedForEachStrokeAndPageOneStartsItself()
        {
            Ui.Run(ui =>
            {
                Label label;
                InkOverlay overlay = Ui.Overlay(out label);
                NoteBook noteBook = new NoteBook();
                // Index -1 means no page yet; the first pen-down creates page number 1 and moves
                // to index 0.
                int pageIndex = -1;
                cOnline online = new cOnline();
                // The leading 0 and the repeated 0s add nothing; a 17 after a lift records state
                // 1, a further 17 state 2, and the first 0 after them state 3.
                foreach (int status in new[] { 0, 17, 17, 0, 0, 0, 17, 0 })
                    online.DrawStrokes(status, 100, 100, ref noteBook, ref pageIndex, ref overlay, ref label, 0);
                Assert.Equal(0, pageIndex);
                Assert.Equal(1, noteBook.PageNotes.Single().PageNumber);
                Assert.Equal(new[] { 1, 2, 3, 1, 3 }, noteBook.PageNotes[0].Data.Select(point => point.State));
            });
        }
    }
}
