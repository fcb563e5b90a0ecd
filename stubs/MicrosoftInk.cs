// Replacement for Microsoft.Ink, the Windows Tablet PC ink library, which needs Windows and COM.
// It holds strokes in HIMETRIC units (hundredths of a millimetre) and draws them with
// System.Drawing; only the members that iScribe calls are here.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Ink
{
    public class DrawingAttributes
    {
        public float Width { get; set; }
        public Color Color { get; set; } = Color.Black;
    }

    public class Stroke
    {
        private readonly Point[] points;

        internal Stroke(Point[] points)
        {
            this.points = (Point[])points.Clone();
        }

        public DrawingAttributes DrawingAttributes { get; } = new DrawingAttributes();

        public Point[] GetPoints()
        {
            return (Point[])points.Clone();
        }

        public void Transform(Matrix matrix)
        {
            matrix.TransformPoints(points);
        }
    }

    public class Strokes : IEnumerable<Stroke>
    {
        private readonly List<Stroke> items = new List<Stroke>();

        public int Count { get { return items.Count; } }

        public void Add(Stroke stroke)
        {
            items.Add(stroke);
        }

        internal void Clear()
        {
            items.Clear();
        }

        public IEnumerator<Stroke> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Ink
    {
        public Strokes Strokes { get; } = new Strokes();

        public Stroke CreateStroke(Point[] points)
        {
            Stroke stroke = new Stroke(points);
            Strokes.Add(stroke);
            return stroke;
        }

        public Strokes CreateStrokes()
        {
            return new Strokes();
        }

        public void DeleteStrokes()
        {
            Strokes.Clear();
        }
    }

    public class Renderer
    {
        private Matrix viewTransform = new Matrix();

        public void SetViewTransform(Matrix matrix)
        {
            viewTransform = matrix.Clone();
        }

        /// <summary>
        /// Applies the view transform, converts HIMETRIC to pixels at the Graphics' DPI and joins
        /// the points with lines.
        /// </summary>
        public void Draw(Graphics graphics, Stroke stroke, DrawingAttributes attributes)
        {
            PointF[] points = stroke.GetPoints().Select(p => (PointF)p).ToArray();
            if (points.Length < 2)
                return;
            using (Matrix toPixels = viewTransform.Clone())
            using (Pen pen = new Pen(attributes.Color, System.Math.Max(1f, attributes.Width * graphics.DpiX / 2540f)))
            {
                toPixels.Scale(graphics.DpiX / 2540f, graphics.DpiY / 2540f, MatrixOrder.Append);
                toPixels.TransformPoints(points);
                graphics.DrawLines(pen, points);
            }
        }
    }

    /// <summary>
    /// Draws every stroke of its Ink onto the control whenever the control paints.
    /// </summary>
    public class InkOverlay
    {
        public InkOverlay(Control control)
        {
            control.Paint += (sender, e) =>
            {
                foreach (Stroke stroke in Ink.Strokes)
                    Renderer.Draw(e.Graphics, stroke, stroke.DrawingAttributes);
            };
        }

        public Ink Ink { get; } = new Ink();

        public Renderer Renderer { get; } = new Renderer();
    }
}
