using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using iScribe.MyScriptEngine;
using iScribe.PageNoteData;
using iScribe.Properties;
using MyScript.IInk;
using Xunit;

namespace iScribe.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// These take the ref outputs of Recognise and LoadPointerEvents, and no test reads them.
        /// </summary>
        static string message, trace, method;

        /// <summary>
        /// Behind the licence check: a stand-in engine given to cMyScriptEngine where
        /// InitializeEngine would have stored it, and its editor.
        /// </summary>
        static Editor Editor(cMyScriptEngine recogniser)
        {
            // Built directly, so Engine.Create and its certificate check are never reached.
            Engine engine = new Engine();
            Ui.Set(recogniser, "_engine", engine);
            return engine.CreateEditor(engine.CreateRenderer(1500f, 1650f, null));
        }

        static List<StringBuilder> Recognise(string contentPart, NoteBook noteBook)
        {
            cMyScriptEngine recogniser = new cMyScriptEngine();
            bool success = false;
            return recogniser.Recognise(Editor(recogniser), contentPart, noteBook, 14335, ref success, ref message, ref trace, ref method, false);
        }

        /// <summary>
        /// Clicks column 1 of the alice_1 row in the saved-data view, which ticks that notebook for
        /// conversion.
        /// </summary>
        static frmMaster ViewAndTickAlice(Ui ui, string folder)
        {
            frmMaster master = SavedDataTests.View(ui, folder);
            Ui.ClickCell(master, SavedDataTests.Row(master, "alice_1").Index, 1);
            return master;
        }

        [Fact]
        public void RecognitionBehindTheCheckWritesOneResultAPageInPageOrder()
        {
            string folder = SavedNotes.TwoNotebooks();
            string output = Path.Combine(folder, "alice");
            Ui.Run(ui =>
            {
                frmMaster master = ViewAndTickAlice(ui, folder);
                // The notebook's key is the same name as its saved folder, AA_alice_1.
                NoteBook noteBook = Ui.Get<ConcurrentDictionary<string, NoteBook>>(master, "DeviceMacNoteBookDictionary")["AA_alice_1"];
                bool success = false;
                master.SaveOutputFile(Recognise("Text", noteBook), "Text", output, ref success);
                Assert.True(success);
            });
            // The Word stub writes plain text, so the .docx reads back one line a page: the first
            // page has 2 UP events among 7, the second 1 among 3.
            Assert.Equal(new[] { "2 strokes, 7 points", "1 strokes, 3 points" }, File.ReadAllLines(output + ".docx"));
        }

        [Fact]
        public void ConvertInTheProgramIsRefusedByTheLicenceCheck()
        {
            string folder = SavedNotes.TwoNotebooks();
            Ui.Run(ui =>
            {
                frmMaster master = ViewAndTickAlice(ui, folder);
                // A language is chosen, so the click gets past the language check and fails at the
                // engine instead.
                Ui.Get<ComboBox>(master, "cmbRecogLanguage").SelectedIndex = 1;
                Ui.Click(master, "btnConvert");
                Assert.Equal(new[] { "Data Conversion Unsuccessful!" }, ui.Messages);
            });
            Assert.Empty(Directory.GetFiles(Path.Combine(folder, "AA_alice_1"), "*.docx"));
        }

        [Fact]
        public void ConvertWithoutALanguageSaysSo()
        {
            Ui.Run(ui =>
            {
                Ui.Click(ViewAndTickAlice(ui, SavedNotes.TwoNotebooks()), "btnConvert");
                Assert.Equal(new[] { "Please select Language and Data type to convert." }, ui.Messages);
            });
        }

        [Fact]
        public void PointerEventsFollowTheStatesAndOnlineDataIsRotated()
        {
            PageNote page = new PageNote();
            // These five states yield only three events, DOWN, MOVE and UP, in that order.
            foreach (int state in new[] { 1, 2, 0, 3, 4 })
                page.Data.Add(new PointState { State = state, X = 335, Y = 100 });
            bool success = false;
            PointerEvent[] stored = new cMyScriptEngine().LoadPointerEvents(page, 14335, ref success, ref message, ref trace, ref method, false);
            PointerEvent[] online = new cMyScriptEngine().LoadPointerEvents(page, 14335, ref success, ref message, ref trace, ref method, true);
            Assert.Equal(new[] { PointerEventType.DOWN, PointerEventType.MOVE, PointerEventType.UP }, stored.Select(e => e.EventType).ToArray());
            Assert.All(stored, e => Assert.Equal(new[] { 335f, 100f }, new[] { e.X, e.Y }));
            // Online points are rotated, (X, Y) to (Y, 14335 − X), so (335, 100) becomes (100,
            // 14000).
            Assert.All(online, e => Assert.Equal(new[] { 100f, 14000f }, new[] { e.X, e.Y }));
        }

        [Fact]
        public void MathIsExportedAsMathMlAndTextAsText()
        {
            NoteBook noteBook = new NoteBook();
            noteBook.PageNotes.Add(new PageNote());
            Assert.StartsWith("<math>", Recognise("Math", noteBook).Single().ToString());
            Assert.Equal("0 strokes, 0 points", Recognise("Text", noteBook).Single().ToString());
        }

        [Fact]
        public void ShowPutsEveryPageOnTheClipboard()
        {
            Ui.Run(ui =>
            {
                // Each page is followed by a newline on the clipboard.
                new cOutputManager().Show(new List<StringBuilder> { new StringBuilder("one"), new StringBuilder("two") });
                Assert.Equal("one" + System.Environment.NewLine + "two" + System.Environment.NewLine, Clipboard.GetText());
                // No assertion follows this call, so it only has to get through a single empty
                // page.
                new cOutputManager().Show(new List<StringBuilder> { new StringBuilder() });
            });
        }

        [Fact]
        public void SaveAndConvertWithNothingWrittenLeavesAPlainSaveAsItWas()
        {
            Ui.Run(ui =>
            {
                Settings.Default.OutputPath = SavedNotes.Folder();
                frmMaster master = OnlineTests.Connect(ui, "");
                Ui.Get<ComboBox>(master, "cmbRecogLanguage").SelectedIndex = 1;
                Ui.Click(master, "btnSaveConvert");
                File.AppendAllText(System.Environment.GetEnvironmentVariable("EPEN_SAMPLES"), OnlineTests.Stroke);
                // Waits until the stroke's three samples reach the live notebook.
                Ui.Pump(() => Ui.Get<NoteBook>(master, "CurrentNoteBook").PageNotes.Sum(page => page.Data.Count) == 3);
                OnlineTests.AnswerName(ui, "notes");
                Ui.Click(master, "btnSave");
                Assert.Equal(new[] { "No Valid Data to Save.", "Valid Data Saved Succesfully." }, ui.Messages);
            });
        }

        [Fact]
        public void SaveAndConvertSavesTheLiveNotebookFirst()
        {
            string folder = SavedNotes.Folder();
            Ui.Run(ui =>
            {
                Settings.Default.OutputPath = folder;
                frmMaster master = OnlineTests.ConnectAndWrite(ui);
                Ui.Get<ComboBox>(master, "cmbRecogLanguage").SelectedIndex = 1;
                OnlineTests.AnswerName(ui, "lecture");
                Ui.Click(master, "btnSaveConvert");
                Assert.Equal(new[] { "Data Conversion Unsuccessful!" }, ui.Messages);
                // Save and Convert leaves the pen disconnected.
                Assert.Equal("Connect", Ui.Get<Button>(master, "btnConnect").Text);
            });
            string saved = Directory.GetDirectories(folder, "*_lecture_*").Single();
            // Only the notebook's XML was saved, and the failed conversion added no document.
            Assert.Equal(new[] { Path.GetFileName(saved) + ".xml" }, Directory.GetFiles(saved).Select(Path.GetFileName));
        }
    }
}
