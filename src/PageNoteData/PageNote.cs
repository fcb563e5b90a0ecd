/*
 * Holds one page's recorded pen states and turns them into Microsoft.Ink strokes. Both
 * CreateInkStrokes overloads walk Data once, put each down or move point into a buffer at the same
 * index, and at each pen-up cut the points since the previous pen-up into one stroke. That stroke
 * takes the pen-up point's colour and is scaled by the shared transform matrix. The second
 * overload rotates points the same way the live online drawing does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Microsoft.Ink;

namespace iScribe.PageNoteData
{
    public class NoteBook
    {
        public List<PageNote> PageNotes = new List<PageNote>();
    }

    public class PageNote
    {
        public int NoteNumber;
        public int PageNumber;
        public DateTime NoteDateTime;
        public List<PointState> Data = new List<PointState>();
        public Bitmap NoteImage;

		private int X_Adjust = 800;
        private static float Scale_X = 1.53f;
        private static float Scale_Y = 1.53f;
        private static Matrix penToInkTransformMatrix;

        public Microsoft.Ink.Strokes CreateInkStrokes(Microsoft.Ink.Ink ink)
        {
            Microsoft.Ink.Strokes strokes = ink.CreateStrokes();
            Point[] p = new Point[Data.Count];

            int index = 0;
            // This holds the index of the previous pen-up; -1 makes the first stroke start at
            // index 0.
            int lastLift = -1;
            foreach (PointState ps in Data)
            {
                if (ps.State == 1)
                {
                    p[index].X = ps.X + X_Adjust;
                    p[index].Y = ps.Y;
                }
                else if (ps.State == 2)
                {
                    p[index].X = ps.X + X_Adjust;
                    p[index].Y = ps.Y;
                }
                else if (ps.State == 3)
                {
                    // The length excludes the pen-up entry, whose own coordinates are never
                    // stored. For down, move, move, up at indices 0–3 with lastLift -1, the length
                    // is 3, copied from index 0.
                    Point[] pa = new Point[index - lastLift - 1];
                    Array.Copy(p, lastLift + 1, pa, 0, index - lastLift - 1);

                    // A pen-up with no points before it creates no stroke, and points after the
                    // last pen-up never form a stroke.
                    if (pa.Count() != 0)
                    {
                        Stroke s = ink.CreateStroke(pa);
                        s.DrawingAttributes.Width = 20;
                        s.DrawingAttributes.Color = Color.FromArgb(ps.PenColor);
                        // This scales both axes by 1.53 after X has been shifted by X_Adjust.
                        s.Transform(PenToInkTransformMatrix);
                        strokes.Add(s);
                    }
                    lastLift = index;
                }
                index++;
            }
            return strokes;
        }

        public Microsoft.Ink.Strokes CreateInkStrokes(Microsoft.Ink.Ink ink, int m_nDeviceW)
        {
            Microsoft.Ink.Strokes strokes = ink.CreateStrokes();
            Point[] p = new Point[Data.Count];

			int index = 0;
            int lastLift = -1;
            foreach (PointState ps in Data)
            {
                if (ps.State == 1)
                {
                    p[index].X = ps.Y + X_Adjust;
                    // The rotation maps the stored Y to x and m_nDeviceW minus X to y.
                    p[index].Y = m_nDeviceW - ps.X;
                }
                else if (ps.State == 2)
                {
                    p[index].X = ps.Y + X_Adjust;
                    p[index].Y = m_nDeviceW - ps.X;
                }
                else if (ps.State == 3)
                {
                    Point[] pa = new Point[index - lastLift - 1];
                    Array.Copy(p, lastLift + 1, pa, 0, index - lastLift - 1);

                    if (pa.Count() != 0)
                    {
                        Stroke s = ink.CreateStroke(pa);
                        s.DrawingAttributes.Width = 20;
                        s.DrawingAttributes.Color = Color.FromArgb(ps.PenColor);
                        s.Transform(PenToInkTransformMatrix);
                        strokes.Add(s);
					}
                    lastLift = index;
                }
                index++;
            }
			return strokes;
           
		}

        /// <summary>
        /// The matrix is created on first use and then shared by every page.
        /// </summary>
        internal static Matrix PenToInkTransformMatrix
        {
            get
            {
                if (penToInkTransformMatrix == null)
                {
                    penToInkTransformMatrix = new Matrix();
                    penToInkTransformMatrix.Scale(Scale_X, Scale_Y);
                }
                return penToInkTransformMatrix;
            }
        }
    }
}
