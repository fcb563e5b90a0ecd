/*
 * Checks how a page's point records turn into ink strokes and how they are replayed. Page builds a
 * PageNote from flat groups of four numbers. The tests then call CreateInkStrokes directly, step a
 * cPlayStrokes against a throwaway overlay, or press Play and Stop on the main window over saved
 * notebooks.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using iScribe.PageNoteData;
using iScribe.PlayStrokes;
using Microsoft.Ink;
using Xunit;

namespace iScribe.Tests
{
    public class InkTests
    {
        /// <summary>
        /// Each group is state, X, Y and pen colour, where 1 starts a stroke, 2 continues it and 3
        /// lifts the pen; a count that is not a multiple of four throws on the last group.
        /// </summary>
        static PageNote Page(params int[] records)
        {
            PageNote page = new PageNote();
            for (int i = 0; i < records.Length; i += 4)
                page.Data.Add(new PointState { State = records[i], X = records[i + 1], Y = records[i + 2], PenColor = records[i + 3] });
            return page;
        }

        [Fact]
        public void StrokesEndAtEachPenUpInItsColour()
        {
            const int black = SavedNotes.Black, red = SavedNotes.Red;
            Ink ink = new Ink();
            // A pen-up with no stroke open makes no stroke.
            Assert.Equal(0, Page(3, 10, 10, black).CreateInkStrokes(ink).Count);

            // The stroke takes the red of its pen-up record although its points are black, and the
            // unfinished down and move at the end add no stroke. Device (200, 1000) lands at ink
            // (1530, 1530), and 100 more device units in X add 153 ink units.
            Strokes strokes = Page(1, 200, 1000, black, 2, 300, 1000, black, 3, 0, 0, red, 1, 400, 400, black, 2, 500, 500, black).CreateInkStrokes(ink);
            Stroke stroke = strokes.Single();
            Assert.Equal(Color.FromArgb(red), stroke.DrawingAttributes.Color);
            Assert.Equal(new[] { new Point(1530, 1530), new Point(1683, 1530) }, stroke.GetPoints());

            // A leading pen-up is skipped rather than ending an empty stroke.
            stroke = Page(3, 0, 0, black, 1, 200, 1000, black, 2, 300, 1000, black, 3, 0, 0, black).CreateInkStrokes(ink).Single();
            Assert.Equal(new[] { new Point(1530, 1530), new Point(1683, 1530) }, stroke.GetPoints());
        }

        [Fact]
        public void TheDeviceWidthLayoutRotates()
        {
            // With device width 14335 the point (335, 100) lands at (1377, 21420); 21420 equals
            // (14335 − 335) × 1.53.
            Stroke stroke = Page(1, 335, 100, SavedNotes.Black, 3, 0, 0, SavedNotes.Black).CreateInkStrokes(new Ink(), 14335).Single();
            Assert.Equal(new Point(1377, 21420), stroke.GetPoints().Single());
            stroke = Page(3, 0, 0, SavedNotes.Black, 1, 335, 100, SavedNotes.Black, 3, 0, 0, SavedNotes.Black).CreateInkStrokes(new Ink(), 14335).Single();
            Assert.Equal(new Point(1377, 21420), stroke.GetPoints().Single());
        }

        [Fact]
        public void ReplayDrawsAPointOrAStrokeEachCallUnlessPaused()
        {
            Ui.Run(ui =>
            {
                Label label;
                InkOverlay overlay = Ui.Overlay(out label);
                PageNote page = Page(1, 10, 10, 0, 2, 20, 20, 0, 3, 20, 20, 0, 1, 30, 30, 0, 2, 40, 40, 0, 3, 40, 40, 0);
                bool completed = false;

                // A paused call draws nothing and consumes no record, since the six calls after it
                // still draw six strokes.
                cPlayStrokes player = new cPlayStrokes { pause = true };
                player.PlayStrokes(page, ref overlay, ref label, ref completed);
                Assert.Equal(0, overlay.Ink.Strokes.Count);
                player.pause = false;
                // Each call draws one record as one stroke, pen-ups included, so completed is
                // still false after six calls and turns true on the seventh, once no record is
                // left.
                for (int call = 1; call <= page.Data.Count; call++)
                {
                    player.PlayStrokes(page, ref overlay, ref label, ref completed);
                    Assert.Equal(call, overlay.Ink.Strokes.Count);
                }
                Assert.False(completed);
                player.PlayStrokes(page, ref overlay, ref label, ref completed);
                Assert.True(completed);

                overlay.Ink.DeleteStrokes();
                completed = false;
                player = new cPlayStrokes();
                // Stroke by stroke, one call draws every record up to a pen-up, three here; two
                // more calls reach six strokes and set completed.
                player.PlayStrokes(page, ref overlay, ref label, ref completed, strokeByStroke: true);
                Assert.Equal(3, overlay.Ink.Strokes.Count);
                player.PlayStrokes(page, ref overlay, ref label, ref completed, strokeByStroke: true);
                player.PlayStrokes(page, ref overlay, ref label, ref completed, strokeByStroke: true);
                Assert.Equal(6, overlay.Ink.Strokes.Count);
                Assert.True(completed);
            });
        }

        [Fact]
        public void PlayRedrawsThePageAndStopShowsItWhole()
        {
            Ui.Run(ui =>
            {
                frmMaster master = SavedDataTests.View(ui, SavedNotes.TwoNotebooks());
                Ui.ClickCell(master, SavedDataTests.Row(master, "alice_1").Index, 3);
                Ui.ClickCell(master, SavedDataTests.Row(master, "Page_1_1").Index, 0);
                Ink ink = Ui.Get<InkOverlay>(master, "oInkOverlay").Ink;
                Button play = Ui.Get<Button>(master, "btnPlay");

                // Play clears the overlay at once and draws on timer ticks; when it is done the
                // button reads Play again and the page shows as its two whole strokes.
                play.PerformClick();
                Assert.Equal(0, ink.Strokes.Count);
                Ui.Pump(() => ink.Strokes.Count > 0);
                Ui.Pump(() => play.Text == "Play");
                Assert.Equal(2, ink.Strokes.Count);
                Assert.Equal(new Point(1530, 1530), ink.Strokes.First().GetPoints()[0]);

                play.PerformClick();
                Ui.Pump(() => ink.Strokes.Count > 0);
                Ui.Click(master, "btnStop");
                // Stop part way through shows every stroke whole, with 3 and 2 points, and stops
                // PlayTimer.
                Assert.Equal(new[] { 3, 2 }, ink.Strokes.Select(stroke => stroke.GetPoints().Length));
                Assert.Equal("Play", play.Text);
                Assert.False(Ui.Get<Timer>(master, "PlayTimer").Enabled);
            });
        }
    }
}
