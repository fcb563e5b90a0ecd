/*
 * Holds a physical page size in millimetres and returns it in the unit chosen with Set(Pagesize).
 * Screen units use the display DPI read at construction times a zoom factor. Both Set overloads
 * return the same instance, so calls can be chained.
 */
using System;
using System.Drawing;

namespace iScribe.PageLayout
{
    public class PageSetup
    {
        protected float RealHeight; // read-only. System saves physical pageheight.
        protected float RealWidth; // read-only. System saves physical pagewidth.

        /// <summary>
        /// Millimetres is the default, so Width and Height return the stored values unchanged until
        /// Set is called.
        /// </summary>
        private Pagesize coordinateSystem = Pagesize.Milimeter; // usage coordinate system
        private float ScreenDPI = 96f;
        private float zoom = 1f;

        public PageSetup(float RealWidth, float RealHeight)
        {
            this.RealWidth = RealWidth;
            this.RealHeight = RealHeight;
            // A null window handle gives desktop graphics, whose horizontal DPI is used for both
            // axes.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                ScreenDPI = g.DpiX;
            }
        }

        private float FromMilimeters(float mmValue)
        {
            switch (coordinateSystem)
            {
                case Pagesize.Screen:
                    // At 96 DPI and zoom 1, A4's 210 mm gives 96 / 25.4 * 210 ≈ 793.7, which Size
                    // truncates to 793.
                    return ScreenDPI / 25.4f * mmValue * zoom;
                case Pagesize.HiMetric:
                    return mmValue * 100;
                case Pagesize.Inch:
                    return mmValue / 25.4f;
                case Pagesize.Centimeter:
                    return mmValue / 10;
                case Pagesize.Milimeter:
                    return mmValue;
            }
            // A Pagesize value not listed above yields 0.
            return 0;
        }

        public PageSetup Set(Pagesize CS)
        {
            coordinateSystem = CS;
            return this;
        }

        public PageSetup Set(float ScreenZoom)
        {
            zoom = ScreenZoom;
            return this;
        }

        /// <summary>
        /// Each access returns a new instance, so setting units on one does not affect later ones.
        /// </summary>
        public static PageSetup A4
        {
            get { return new PageSetup(210f, 297f); }
        }

        public static PageSetup Default { get { return A4; } }

        public static PageSetup A5
        {
            get { return new PageSetup(150f, 230f); }
        }

        public float Width
        {
            get { return FromMilimeters(RealWidth); }
        }

        public float Height
        {
            get { return FromMilimeters(RealHeight); }
        }

        public Size Size { get { return new Size((int)Width, (int)Height); } }

        /// <summary>
        /// This is static, so the orientation is shared by every PageSetup instance.
        /// </summary>
        private static PageLayoutOrientation _PageLayoutOrientation = PageLayoutOrientation.Potrait;

        public PageLayoutOrientation PageOrientation { get { return _PageLayoutOrientation; } set { _PageLayoutOrientation = value; } }
    }
}
