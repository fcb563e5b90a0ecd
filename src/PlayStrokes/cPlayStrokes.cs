/*
 * Replays a PageNote's recorded points onto a label. The cursor currentid lets repeated calls
 * continue where the last one stopped. The first overload draws one point per call, and the second
 * draws up to and including the next pen-up. While pause is true a call returns without drawing,
 * and once the cursor reaches Data.Count a call sets IsPlayCompleted true instead. Points are
 * placed at (X + 800) * 1.53 and Y * 1.53 with no rotation, the same mapping the first
 * CreateInkStrokes overload gives.
 */
using System;

namespace iScribe.PlayStrokes
{
    public class cPlayStrokes
    {
        /// <summary>
        /// This is the index of the next point to draw, kept on the instance across calls.
        /// </summary>
        int currentid = 0;
        public bool pause = false;
        System.Drawing.Point PreviousPoint = new System.Drawing.Point();
        int X_Adjust = 800;
        float PointScale = 1.53f;

        public void PlayStrokes(PageNoteData.PageNote oPageNote, ref Microsoft.Ink.InkOverlay oInkOverlay, ref System.Windows.Forms.Label PictureBoxlabel1, ref bool IsPlayCompleted)
        {
            // Reaching the end is reported only on the call after the last point was drawn.
            if (currentid != oPageNote.Data.Count)
            {
                if (!pause)
                {

                    // The unconditional break below makes this loop run once, so each call draws
                    // one point. Four points down, move, move, up take four calls, and a fifth
                    // sets IsPlayCompleted.
                    for (int iArrIndex = currentid; iArrIndex < oPageNote.Data.Count; iArrIndex++)
                    {

                        if (oPageNote.Data[iArrIndex].State == 1)
                        {
                            // A pen-down starts from itself, so its segment has zero length and is
                            // not joined to the previous stroke.
                            PreviousPoint = new System.Drawing.Point((int)((oPageNote.Data[iArrIndex].X + X_Adjust) * PointScale), (int)(oPageNote.Data[iArrIndex].Y * PointScale));
                            DrawInkStrokeGraphics(new System.Drawing.Point((int)((oPageNote.Data[iArrIndex].X + X_Adjust) * PointScale), (int)(oPageNote.Data[iArrIndex].Y * PointScale)), ref oInkOverlay, ref PictureBoxlabel1, oPageNote.Data[iArrIndex].PenColor);

                        }
                        else if (oPageNote.Data[iArrIndex].State == 2)
                        {
                            DrawInkStrokeGraphics(new System.Drawing.Point((int)((oPageNote.Data[iArrIndex].X + X_Adjust) * PointScale), (int)(oPageNote.Data[iArrIndex].Y * PointScale)), ref oInkOverlay, ref PictureBoxlabel1, oPageNote.Data[iArrIndex].PenColor);
                        }
                        else if (oPageNote.Data[iArrIndex].State == 3)
                        {
                            // A pen-up with Y of 0 or less is not drawn, but the cursor still
                            // moves past it.
                            if (oPageNote.Data[iArrIndex].Y > 0)
                                DrawInkStrokeGraphics(new System.Drawing.Point((int)((oPageNote.Data[iArrIndex].X + X_Adjust) * PointScale), (int)(oPageNote.Data[iArrIndex].Y * PointScale)), ref oInkOverlay, ref PictureBoxlabel1, oPageNote.Data[iArrIndex].PenColor);
                        }
                        currentid = currentid + 1;
                        break;
                    }
                }
                else
                    return;
            }
            else
            {
                IsPlayCompleted=true;
            }

        }

        /// <summary>
        /// Draws every remaining point of the current stroke in one call and stops just after its
        /// pen-up, so one whole stroke appears per call. The strokeByStroke value is not read.
        /// </summary>
        public void PlayStrokes(PageNoteData.PageNote oPageNote, ref Microsoft.Ink.InkOverlay oInkOverlay, ref System.Windows.Forms.Label PictureBoxlabel1, ref bool IsPlayCompleted, bool strokeByStroke)
        {
            if (currentid != oPageNote.Data.Count)
            {
                if (!pause)
                {

                    for (int iArrIndex = currentid; iArrIndex < oPageNote.Data.Count; iArrIndex++)
                    {

                        if (oPageNote.Data[iArrIndex].State == 1)
                        {
                            PreviousPoint = new System.Drawing.Point((int)((oPageNote.Data[iArrIndex].X + X_Adjust) * PointScale), (int)(oPageNote.Data[iArrIndex].Y * PointScale));
                            DrawInkStrokeGraphics(new System.Drawing.Point((int)((oPageNote.Data[iArrIndex].X + X_Adjust) * PointScale), (int)(oPageNote.Data[iArrIndex].Y * PointScale)), ref oInkOverlay, ref PictureBoxlabel1, oPageNote.Data[iArrIndex].PenColor);

                        }
                        else if (oPageNote.Data[iArrIndex].State == 2)
                        {
                            DrawInkStrokeGraphics(new System.Drawing.Point((int)((oPageNote.Data[iArrIndex].X + X_Adjust) * PointScale), (int)(oPageNote.Data[iArrIndex].Y * PointScale)), ref oInkOverlay, ref PictureBoxlabel1, oPageNote.Data[iArrIndex].PenColor);
                        }
                        else if (oPageNote.Data[iArrIndex].State == 3)
                        {
                            if (oPageNote.Data[iArrIndex].Y > 0)
                                DrawInkStrokeGraphics(new System.Drawing.Point((int)((oPageNote.Data[iArrIndex].X + X_Adjust) * PointScale), (int)(oPageNote.Data[iArrIndex].Y * PointScale)), ref oInkOverlay, ref PictureBoxlabel1, oPageNote.Data[iArrIndex].PenColor);
                            // The cursor steps past the pen-up and stops, so the next call starts
                            // at the following stroke.
                            currentid = currentid + 1;
                            break;
                        }
                        // Down, move and unrecognised points advance the cursor and the loop goes
                        // on. Data that ends without a pen-up is drawn to its end in one call.
                        currentid = currentid + 1;
                    }
                }
                else
                    return;
            }
            else
            {
                IsPlayCompleted = true;
            }

        }

        /// <summary>
        /// Each point is drawn as a two-point stroke from PreviousPoint, which then moves to this
        /// point. The label's graphics are disposed after the draw.
        /// </summary>
        private void DrawInkStrokeGraphics(System.Drawing.Point p, ref Microsoft.Ink.InkOverlay oInkOverlay, ref System.Windows.Forms.Label PictureBoxlabel1, int PenColor)
        {
            System.Drawing.Point[] traceArray = { PreviousPoint, p };
            Microsoft.Ink.Stroke newStroke = oInkOverlay.Ink.CreateStroke(traceArray);
            PreviousPoint = p;
            
            System.Drawing.Graphics oGraphics = PictureBoxlabel1.CreateGraphics();
            Microsoft.Ink.DrawingAttributes attributes = new Microsoft.Ink.DrawingAttributes();
            attributes.Width = 20;
            attributes.Color = System.Drawing.Color.FromArgb(PenColor);
            oInkOverlay.Renderer.Draw(oGraphics, newStroke, attributes);
            oGraphics.Dispose();
        }

    }
}
