/*
 * Turns notebook pages of recorded pen points into recognised text or MathML with the MyScript
 * iink SDK. Convert runs the steps in order: InitializeEngine configures a new engine in _engine
 * and builds a renderer and an editor, Recognise processes the pages, and then the editor,
 * renderer and engine are disposed. For each page, DoConversion opens a fresh package and part on
 * the shared editor, feeds it events built by LoadPointerEvents and waits for recognition.
 * Recognise then exports the part, and DisposeObjects detaches and frees it before the next page.
 * Every step catches its own exceptions, sets IsSuccess false and fills the message, stack-trace
 * and method-label strings, and the caller checks IsSuccess before going on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MyScript.IInk;
using MyScript.IInk.UIReferenceImplementation;
using MyScript.Certificate;
using System.IO;

namespace iScribe.MyScriptEngine
{
    class cMyScriptEngine
    {
        /// <summary>
        /// InitializeEngine creates this, DoConversion uses it to create each page's package, and
        /// Convert disposes it at the end, so each Convert call works with a new engine.
        /// </summary>
        Engine _engine;

        /// <summary>
        /// Returns one StringBuilder per page in notebook order. Errors come back through IsSuccess
        /// and the Exception arguments instead of being thrown: a failed start returns an empty
        /// list and a failed recognition returns null. Clean-up runs after a failed recognition too.
        /// </summary>
        public List<System.Text.StringBuilder> Convert(float dpiX, float dpiY, int ViewSizeWidth, int ViewSizeHeight,  string RecogLanguage, string RecogContentPart, PageNoteData.NoteBook oNoteBook, short m_nDeviceW, bool bEnableTextguides, ref bool IsSuccess, ref string ExceptionMessage, ref string ExceptionStackTrace, ref string ExceptionClassMethod, bool IsOnlinedata)
        {
            // When engine start-up throws, this is null with IsSuccess false, and the ref strings
            // describe that failure.
            Editor editor = InitializeEngine(dpiX, dpiY, ViewSizeWidth, ViewSizeHeight, RecogLanguage, bEnableTextguides, ref IsSuccess, ref ExceptionMessage, ref ExceptionStackTrace, ref ExceptionClassMethod);
            List<System.Text.StringBuilder> myResult = new List<System.Text.StringBuilder>();
            if (IsSuccess)
            {
                myResult = Recognise(editor, RecogContentPart, oNoteBook, m_nDeviceW, ref IsSuccess, ref ExceptionMessage, ref ExceptionStackTrace, ref ExceptionClassMethod, IsOnlinedata);
                // DisposeObjects overwrites IsSuccess, so the recognition outcome is kept here and
                // combined with the clean-up outcome below; both must succeed for a true result.
                bool IsRecognised = IsSuccess;
                // This releases a part still attached to the editor. That can happen when a page
                // fails after its part was set and Recognise returns before that page's own
                // clean-up. With nothing attached, it only sets IsSuccess true.
                DisposeObjects(editor, ref IsSuccess, ref ExceptionMessage, ref ExceptionStackTrace, ref ExceptionClassMethod);
                IsSuccess = IsSuccess && IsRecognised;
                // The editor, its renderer and the engine serve this conversion alone.
                Renderer renderer = editor.Renderer;
                // The renderer was read from the editor before this call, and the engine is
                // disposed last because it created both.
                editor.Dispose();
                renderer.Dispose();
                _engine.Dispose();
            }
            return myResult;
        }

        internal Editor InitializeEngine(float dpiX, float dpiY, int ViewSizeWidth, int ViewSizeHeight, string RecogLanguage, bool bEnableTextguides, ref bool IsSuccess, ref string ExceptionMessage, ref string ExceptionStackTrace, ref string ExceptionClassMethod)
        {
            try
            {
                // Create the engine
                _engine = Engine.Create(MyCertificate.Bytes);
                // This is a relative search path for the engine's configuration files.
                _engine.Configuration.SetStringArray("configuration-manager.search-path", new string[] { "conf" });
                // This takes a code such as "en_US" from cMyScriptEngineProperties.RecogLanguage.
                _engine.Configuration.SetString("lang", RecogLanguage);

                string InkSDKTempPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);

                // On Windows this gives the local application data folder followed by
                // MyScript\tmp, which is set below as the package temp folder.
                string tmpDir = Path.Combine(InkSDKTempPath, "MyScript", "tmp");

                _engine.Configuration.SetString("content-package.temp-folder", tmpDir);

                _engine.Configuration.SetBoolean("text.guides.enable", bEnableTextguides);

                // Create a renderer with appropriate dpis
                Renderer renderer = _engine.CreateRenderer(dpiX, dpiY, null);

                // Create your editor and give it the renderer
                Editor editor = _engine.CreateEditor(renderer);

                // Manage fonts
                FontMetricsProvider fm = new FontMetricsProvider(dpiX, dpiY);
                // The provider is built with the same DPI values as the renderer.
                editor.SetFontMetricsProvider(fm);

                // Set the editor's view size
                editor.SetViewSize(ViewSizeWidth, ViewSizeHeight);
                IsSuccess = true;
                return editor;
            }
            catch (Exception e)
            {
                IsSuccess = false;
                ExceptionMessage = e.Message;
                ExceptionStackTrace = e.StackTrace;
                ExceptionClassMethod = "cMyScriptEngine.cs\\InitializeEngine";
                // Convert checks IsSuccess, not this null, before it uses the editor.
                return null;
            }
        }

        /// <summary>
        /// Walks the pages in order and runs DoConversion on each. It exports the part as MathML
        /// when RecogContentPart is Math and as plain text when it is Text; any other value adds an
        /// empty StringBuilder for that page. An empty notebook gives an empty list with IsSuccess
        /// true.
        /// </summary>
        internal List<System.Text.StringBuilder> Recognise(Editor editor, string RecogContentPart, PageNoteData.NoteBook oNoteBook, short m_nDeviceW, ref bool IsSuccess, ref string ExceptionMessage, ref string ExceptionStackTrace, ref string ExceptionClassMethod, bool IsOnlinedata)
        {
            try
            {
                List<System.Text.StringBuilder> result = new List<System.Text.StringBuilder>();
                for (int iPageIndex = 0; iPageIndex < oNoteBook.PageNotes.Count(); iPageIndex++)
                {
                    // The editor is passed by ref, but DoConversion only changes its Part.
                    DoConversion(ref editor, RecogContentPart, oNoteBook.PageNotes[iPageIndex], m_nDeviceW, ref IsSuccess, ref ExceptionMessage, ref ExceptionStackTrace, ref ExceptionClassMethod, IsOnlinedata);
                    // A page that could not be recognised fails the whole conversion.
                    if (!IsSuccess)
                        return null;
                    System.Text.StringBuilder s = new System.Text.StringBuilder();
                    // Export some result: smartguide as Text
                    if (RecogContentPart == cMyScriptEngineProperties.RecogContentPart.MATH)
                        s.Append(editor.Export_((ContentBlock)null, MimeType.MATHML));
                    else if (RecogContentPart == cMyScriptEngineProperties.RecogContentPart.TEXT)
                        s.Append(editor.Export_((ContentBlock)null, MimeType.TEXT));
                    
                    // The list index matches the page index, because a failed page ends the method
                    // instead of being skipped.
                    result.Add(s);
                    // The page's part and package are released before the next page replaces them.
                    DisposeObjects(editor, ref IsSuccess, ref ExceptionMessage, ref ExceptionStackTrace, ref ExceptionClassMethod);
                }
                IsSuccess = true;
                return result;
            }
            catch(Exception e)
            {
                IsSuccess = false;
                ExceptionMessage = e.Message;
                ExceptionStackTrace = e.StackTrace;
                ExceptionClassMethod = "cMyScriptEngine.cs\\Recognise( Editor editor, string RecogContentPart, NoteBook oNoteBook, short m_nDeviceW)";
                return null;
            }
        }

        /// <summary>
        /// Gives the editor a new package and part of type RecogContentPart for one page, feeds it
        /// the page's pen events and blocks until recognition is idle, so Recognise can export
        /// straight afterwards. The part is left attached for DisposeObjects to release.
        /// </summary>
        internal void DoConversion(ref Editor editor, string RecogContentPart, PageNoteData.PageNote oPageNote, short m_nDeviceW, ref bool IsSuccess, ref string ExceptionMessage, ref string ExceptionStackTrace, ref string ExceptionClassMethod, bool IsOnlinedata)
        {
            try
            {
                ContentPart part;
                ContentPackage package;
                // The format is day, month, year, hour, minute, second, then up to three
                // fraction-of-second digits with trailing zeros dropped, so consecutive pages
                // normally get distinct package names.
                string fileName = "Package" + DateTime.Now.ToString("ddMMyyyyHHmmssFFF") + ".iink";
                package = _engine.CreatePackage(fileName);
                // The part type comes from RecogContentPart, such as "Text" or "Math".
                part = package.CreatePart(RecogContentPart);

                // Tell the editor we want to work on this part
                editor.Part = part;

                // Provide to the editor all pointer events to be processed
                editor.PointerEvents(LoadPointerEvents(oPageNote, m_nDeviceW, ref IsSuccess, ref ExceptionMessage, ref ExceptionStackTrace, ref ExceptionClassMethod, IsOnlinedata), false);

                // Wait for the recognition to be completed
                editor.WaitForIdle();
                IsSuccess = true;
            }
            catch (Exception e)
            {
                IsSuccess = false;
                ExceptionMessage = e.Message;
                ExceptionStackTrace = e.StackTrace;
                ExceptionClassMethod = "cMyScriptEngine.cs\\DoConversion(ref Editor editor, string RecogContentPart, NoteBook oNoteBook, short m_nDeviceW)";
            }
        }

        /// <summary>
        /// Maps each stored point to an iink pointer event by State: 1 becomes Down, 2 Move and 3
        /// Up, and any other State is dropped. Online points are rotated as in the live drawing: x
        /// takes Y and y becomes m_nDeviceW minus X. With m_nDeviceW 14335, a point X 335, Y 100
        /// becomes (100, 14000). Offline points pass through unchanged.
        /// </summary>
        internal PointerEvent[] LoadPointerEvents(PageNoteData.PageNote oPageNote, short m_nDeviceW, ref bool IsSuccess, ref string ExceptionMessage, ref string ExceptionStackTrace, ref string ExceptionClassMethod, bool IsOnlinedata)
        {
            try
            {
                List<PointerEvent> pointerEvents = new List<PointerEvent>();

                for (int iArrIndex = 0; iArrIndex < oPageNote.Data.Count; iArrIndex++)
                {
                    if (oPageNote.Data[iArrIndex].State == 1)
                    {
                        int x, y;
                        if (IsOnlinedata)
                        {
                            x = oPageNote.Data[iArrIndex].Y;
                            y = m_nDeviceW - (short)oPageNote.Data[iArrIndex].X;
                        }
                        else
                        {
                            x = oPageNote.Data[iArrIndex].X;
                            y = oPageNote.Data[iArrIndex].Y;
                        }
                        pointerEvents.Add(new PointerEvent().Down(x, y));
                    }
                    else if (oPageNote.Data[iArrIndex].State == 2)
                    {
                        int x, y;
                        if (IsOnlinedata)
                        {
                            x = oPageNote.Data[iArrIndex].Y;
                            y = m_nDeviceW - (short)oPageNote.Data[iArrIndex].X;
                        }
                        else
                        {
                            x = oPageNote.Data[iArrIndex].X;
                            y = oPageNote.Data[iArrIndex].Y;
                        }
                        pointerEvents.Add(new PointerEvent().Move(x, y));
                    }
                    else if (oPageNote.Data[iArrIndex].State == 3)
                    {
                        int x, y;
                        if (IsOnlinedata)
                        {
                            x = oPageNote.Data[iArrIndex].Y;
                            y = m_nDeviceW - (short)oPageNote.Data[iArrIndex].X;
                        }
                        else
                        {
                            x = oPageNote.Data[iArrIndex].X;
                            y = oPageNote.Data[iArrIndex].Y;
                        }
                        pointerEvents.Add(new PointerEvent().Up(x, y));
                    }
                }
                IsSuccess = true;
                return pointerEvents.ToArray();
            }
            catch(Exception e)
            {
                IsSuccess = false;
                ExceptionMessage = e.Message;
                ExceptionStackTrace = e.StackTrace;
                ExceptionClassMethod = "cMyScriptEngine.cs\\LoadPointerEvents(NoteBook oNoteBook, short m_nDeviceW)";
                return null;
            }
        }

        /// <summary>
        /// Releases the part the editor holds together with its package. With no part attached it
        /// only reports success, so a second call is harmless.
        /// </summary>
        internal void DisposeObjects(Editor editor, ref bool IsSuccess, ref string ExceptionMessage, ref string ExceptionStackTrace, ref string ExceptionClassMethod)
        {
            try
            {
                // Dispose objects
                if (editor.Part != null)
                {
                    ContentPart part = editor.Part;
                    ContentPackage package = part?.Package;

                    // Detach from the editor before disposing
                    editor.Part = null;

                    // The part is disposed before the package that owns it.
                    part?.Dispose();
                    package?.Dispose();
                }
                IsSuccess = true;
            }
            catch (Exception e)
            {
                IsSuccess = false;
                ExceptionMessage = e.Message;
                ExceptionStackTrace = e.StackTrace;
                ExceptionClassMethod = "cMyScriptEngine.cs\\DisposeObjects(Editor editor)";
            }
        }
    }
}
