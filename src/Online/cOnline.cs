/*
 * Records live pen samples into the current page of a notebook and draws them on a label through
 * an ink overlay as they arrive. DrawStrokes creates a first page when CurrentPageIndex is -1,
 * then uses iFlags to turn the pen status into stroke steps: the first non-zero status after a
 * release is a pen-down, later non-zero ones are moves, and 0 is a pen-up. Points are stored in
 * raw device coordinates with state 1, 2 or 3; only the drawn copy is rotated, shifted and scaled.
 * PreviousPoint carries the last drawn point between calls, so each new sample is drawn as a
 * two-point segment from it.
 */
using System;
using System.Drawing;

namespace iScribe.Online
{
    public class cOnline
    {
        /// <summary>
        /// This is subtracted from the raw X to rotate points for drawing, the same role m_nDeviceW
        /// plays in LoadPointerEvents for online data.
        /// </summary>
        short m_nDeviceW = 14335;
        /// <summary>
        /// A value of 0 means no stroke is in progress, so the next non-zero status starts one.
        /// </summary>
        int iFlags = 0;

        Point PreviousPoint = new Point();
        
        /// <summary>
        /// A pen-up is stored only after a pen-down, so a run of zero statuses adds at most one
        /// state-3 point.
        /// </summary>
        bool PenDown = false;

		int X_Adjust = 800;
        float PointScaleX = 1.69f;
        float PointScaleY = 1.53f;

        public void DrawStrokes(int iPenStatus, int x, int y, ref PageNoteData.NoteBook CurrentNoteBook, ref int CurrentPageIndex, ref Microsoft.Ink.InkOverlay oInkOverlay, ref System.Windows.Forms.Label PictureBoxlabel1, int PenColor)
        {
            // The page is created on demand, and the ref index is set to it so the caller keeps
            // using that page.
            if (CurrentPageIndex == -1)
            {
                PageNoteData.PageNote oPageNote = new PageNoteData.PageNote();
                oPageNote.NoteDateTime = DateTime.Now;
                oPageNote.PageNumber = 1;
                oPageNote.NoteNumber = 1;
                CurrentNoteBook.PageNotes.Add(oPageNote);
                CurrentPageIndex = CurrentNoteBook.PageNotes.Count - 1;
            }
            // Resetting iFlags here makes the next non-zero status a new pen-down.
            if (iPenStatus == 0)
            {
                OnPenUp(x, y, CurrentNoteBook.PageNotes[CurrentPageIndex], ref oInkOverlay, ref PictureBoxlabel1, PenColor);
                iFlags = 0;
            }
            else
            {
                if (iFlags == 0)
                {
                    iFlags = 1;
                    OnPenDown(x, y, CurrentNoteBook.PageNotes[CurrentPageIndex], ref oInkOverlay, ref PictureBoxlabel1, PenColor);
                }
                else
                {
                    OnPenMove(x, y, CurrentNoteBook.PageNotes[CurrentPageIndex], ref oInkOverlay, ref PictureBoxlabel1, PenColor);
                }
                
            }
        }

        private void OnPenDown(int x, int y, PageNoteData.PageNote oPageNote, ref Microsoft.Ink.InkOverlay oInkOverlay, ref System.Windows.Forms.Label PictureBoxlabel1, int PenColor)
        {
            PageNoteData.PointState oPointState = new PageNoteData.PointState();
            oPointState.State = 1;
            oPointState.X = x;
            oPointState.Y = y;
            oPointState.PointDateTime = DateTime.Now;
            oPointState.PenColor = PenColor;
            oPageNote.Data.Add(oPointState);

            // For example, x 335 and y 100 give rotatedX 900 and rotatedY 14000, drawn near
            // (1521, 21420).
            int rotatedX = y + X_Adjust;
            int rotatedY = m_nDeviceW - (short)x;

            PenDown = true;

            // PreviousPoint is set to the new point itself, so the first segment has zero length
            // and is not joined to the end of the previous stroke.
            PreviousPoint = new System.Drawing.Point((int)(rotatedX * PointScaleX), (int)(rotatedY * PointScaleY));
            DrawInkStrokeGraphics(new System.Drawing.Point((int)(rotatedX * PointScaleX), (int)(rotatedY * PointScaleY)), ref oInkOverlay, ref PictureBoxlabel1, PenColor);
        }

        private void OnPenMove(int x, int y, PageNoteData.PageNote oPageNote, ref Microsoft.Ink.InkOverlay oInkOverlay, ref System.Windows.Forms.Label PictureBoxlabel1, int PenColor)
        {
            PageNoteData.PointState oPointState = new PageNoteData.PointState();
            oPointState.State = 2;
            oPointState.X = x;
            oPointState.Y = y;
            oPointState.PointDateTime = DateTime.Now;
            oPointState.PenColor = PenColor;
            oPageNote.Data.Add(oPointState);

            int rotatedX = y + X_Adjust;
            int rotatedY = m_nDeviceW - (short)x;

            DrawInkStrokeGraphics(new System.Drawing.Point((int)(rotatedX * PointScaleX), (int)(rotatedY * PointScaleY)), ref oInkOverlay, ref PictureBoxlabel1, PenColor);
        }

        /// <summary>
        /// The pen-up point is stored raw and nothing is drawn for it.
        /// </summary>
        private void OnPenUp(int x, int y, PageNoteData.PageNote oPageNote, ref Microsoft.Ink.InkOverlay oInkOverlay, ref System.Windows.Forms.Label PictureBoxlabel1, int PenColor)
        {
            if (PenDown)
            {
                PageNoteData.PointState oPointState = new PageNoteData.PointState();
                oPointState.State = 3;
                oPointState.X = x;
                oPointState.Y = y;
                oPointState.PointDateTime = DateTime.Now;
                oPointState.PenColor = PenColor;
                oPageNote.Data.Add(oPointState);

                PenDown = false;
            }
        }

        private void DrawInkStrokeGraphics(System.Drawing.Point CurrentPoint, ref Microsoft.Ink.InkOverlay oInkOverlay, ref System.Windows.Forms.Label PictureBoxlabel1, int PenColor)
        {
            System.Drawing.Point[] traceArray = { PreviousPoint, CurrentPoint };
            // Each segment becomes its own stroke in the overlay's ink, and the current point
            // becomes the start of the next segment.
            Microsoft.Ink.Stroke newStroke = oInkOverlay.Ink.CreateStroke(traceArray);
            PreviousPoint = CurrentPoint;

            // The segment is painted straight onto the label's graphics, which are disposed after
            // the draw.
            System.Drawing.Graphics oGraphics = PictureBoxlabel1.CreateGraphics();
            Microsoft.Ink.DrawingAttributes attributes = new Microsoft.Ink.DrawingAttributes();

            attributes.Width = 20;
            attributes.Color = Color.FromArgb(PenColor);
            oInkOverlay.Renderer.Draw(oGraphics, newStroke, attributes);
            oGraphics.Dispose();
        }

    }
}
