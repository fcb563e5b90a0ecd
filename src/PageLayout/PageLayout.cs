/*
 * Enumerations for page scaling, measurement units and orientation, each with explicit integer
 * values.
 */
using iScribe.PageNoteData;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace iScribe.PageLayout
{
    internal enum PageScaleMode
    {
        FitPage = 0,
        FitWidth = 1,
        ActualSize = 2,
        Custom = 3
    }

    public enum Pagesize
    {
        Screen = 0,
        HiMetric = 1,
        Inch = 2,
        Centimeter = 3,
        Milimeter = 4
    }

    public enum PageLayoutOrientation
    {
        /// <summary>
        /// Numbering starts at 1, so 0 names no orientation.
        /// </summary>
        Potrait = 1,
        Landscape = 2
    }
}
