// Stand-in for the MyScript iink handwriting recognition engine and its certificate: the engine
// is native, for Windows, and licensed. Engine.Create refuses every certificate, as the engine
// does for one that isn't valid, so the licence check stays in force. Behind that check this
// stand-in recognises nothing: Export_ reports the strokes and points of the editor's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyScript.Certificate
{
    public static class MyCertificate
    {
        public static byte[] Bytes = new byte[0];
    }
}

namespace MyScript.IInk.UIReferenceImplementation
{
    public class FontMetricsProvider
    {
        public FontMetricsProvider(float dpiX, float dpiY)
        {
        }
    }
}

namespace MyScript.IInk
{
    using MyScript.IInk.UIReferenceImplementation;

    public enum MimeType
    {
        TEXT,
        MATHML
    }

    public class ContentBlock
    {
    }

    public class Configuration
    {
        public void SetStringArray(string key, string[] value) { }

        public void SetString(string key, string value) { }

        public void SetBoolean(string key, bool value) { }
    }

    public class Engine : IDisposable
    {
        internal Engine()
        {
        }

        public static Engine Create(byte[] certificate)
        {
            // Throws for every certificate in this stub, while the real Engine.Create returns an
            // engine when the certificate is valid.
            throw new InvalidOperationException("Invalid certificate.");
        }

        public Configuration Configuration { get; } = new Configuration();

        public Renderer CreateRenderer(float dpiX, float dpiY, object target)
        {
            return new Renderer();
        }

        public Editor CreateEditor(Renderer renderer)
        {
            return new Editor { Renderer = renderer };
        }

        public ContentPackage CreatePackage(string fileName)
        {
            return new ContentPackage();
        }

        public void Dispose()
        {
        }
    }

    public class Renderer : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class ContentPackage : IDisposable
    {
        public ContentPart CreatePart(string partType)
        {
            return new ContentPart(this);
        }

        public void Dispose()
        {
        }
    }

    public class ContentPart : IDisposable
    {
        internal readonly List<PointerEvent> Events = new List<PointerEvent>();

        internal ContentPart(ContentPackage package)
        {
            Package = package;
        }

        public ContentPackage Package { get; }

        public void Dispose()
        {
        }
    }

    internal enum PointerEventType
    {
        DOWN,
        MOVE,
        UP
    }

    public class PointerEvent
    {
        internal PointerEventType EventType;
        internal float X;
        internal float Y;

        public PointerEvent Down(float x, float y) { return Set(PointerEventType.DOWN, x, y); }

        public PointerEvent Move(float x, float y) { return Set(PointerEventType.MOVE, x, y); }

        public PointerEvent Up(float x, float y) { return Set(PointerEventType.UP, x, y); }

        private PointerEvent Set(PointerEventType eventType, float x, float y)
        {
            EventType = eventType;
            X = x;
            Y = y;
            return this;
        }
    }

    public class Editor : IDisposable
    {
        public ContentPart Part { get; set; }

        public Renderer Renderer { get; internal set; }

        public void SetFontMetricsProvider(FontMetricsProvider fontMetricsProvider)
        {
        }

        public void SetViewSize(int width, int height)
        {
        }

        public void PointerEvents(PointerEvent[] events, bool processGestures)
        {
            // Only stores the events on the part and ignores processGestures; the real editor
            // turns them into ink for recognition.
            Part.Events.AddRange(events);
        }

        public void WaitForIdle()
        {
        }

        public string Export_(ContentBlock block, MimeType mimeType)
        {
            // Counts UP events as strokes and all events as points, where the real editor exports
            // the recognised text or MathML.
            string text = Part.Events.Count(e => e.EventType == PointerEventType.UP) + " strokes, " + Part.Events.Count + " points";
            return mimeType == MimeType.MATHML ? "<math><mtext>" + text + "</mtext></math>" : text;
        }

        public void Dispose()
        {
        }
    }
}
