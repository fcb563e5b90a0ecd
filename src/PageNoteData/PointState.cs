/*
 * Holds one pen sample as a value: state, position, time and color.
 */
using System;

namespace iScribe.PageNoteData
{
    public struct PointState
    {
        public int State;
        public int X;
        public int Y;
        public DateTime PointDateTime; //Pen DT
        public int PenColor;
    }
}
