/*
 * These are string constants passed to the recognizer: language codes for the engine's "lang"
 * setting and the part types Recognise checks.
 */
namespace iScribe.MyScriptEngine
{
    class cMyScriptEngineProperties
    {
        public static class RecogLanguage
        {
            public const string English_US = "en_US";
            public const string Hindi_India = "hi_IN";
        }

        public static class RecogContentPart
        {
            public const string TEXT = "Text";
            public const string MATH = "Math";
        }
    }
}
