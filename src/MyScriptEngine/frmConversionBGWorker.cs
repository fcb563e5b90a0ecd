/*
 * Runs a MyScript conversion of a notebook on a BackgroundWorker while a marquee dialog is shown,
 * then reports the outcome through DialogResult. The constructor stores the inputs and starts the
 * worker at once, so the work begins before the caller shows the form. On completion the form sets
 * OK or Cancel and disposes itself, and the caller reads the recognized text through GetResult. A
 * user close while the worker is busy yields Abort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using iScribe.PageNoteData;

namespace iScribe.MyScriptEngine
{
    public partial class frmConversionBGWorker : Form
    {
        readonly BackgroundWorker oBackgroundWorker = new BackgroundWorker();
        NoteBook oNoteBook;
        string ContentPartType;
        string RecogLanguage;
        string OutputFilePath;
        /// <summary>
        /// Static, so GetResult returns the list from the latest Convert call made by any instance;
        /// it stays null until one returns.
        /// </summary>
        static List<StringBuilder> myResult;
        private bool IsOnlinedata;
        /// <summary>
        /// Starts true and can only be cleared by Convert through its ref argument.
        /// </summary>
        private bool IsSuccess = true;
        #region DPI Variables

        /// <summary>
        /// These fixed values are handed unchanged to every Convert call.
        /// </summary>
        private float dpiX = 1500.0f;

        private float dpiY = 1650.0f;

        private int DeviceWidth = 8850;

        private int DeviceHeight = 14335;

        private short m_nDeviceW = 14335;

        #endregion DPI Variables   

        public frmConversionBGWorker(NoteBook NoteBookToConvert, string TypeOfContentPart, string RecoLanguage, string OutputFilePathOfData, bool bIsOnlineData)
        {
            InitializeComponent();
            this.oNoteBook = NoteBookToConvert;
            this.OutputFilePath = OutputFilePathOfData;
            this.ContentPartType = TypeOfContentPart;
            this.RecogLanguage = RecoLanguage;
            this.IsOnlinedata = bIsOnlineData;
            // Must follow InitializeComponent, because ShowProgress uses the progress bar and
            // starts the work.
            InitializeConversionProgressBar();
        }
        public void InitializeConversionProgressBar()
        {
            this.oBackgroundWorker.DoWork += new DoWorkEventHandler(DoWork_Convert);
            // Both handlers are attached before ShowProgress starts the worker.
            this.oBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerRunWorkerCompleted);
            ShowProgress();
        }
        private void ShowProgress()
        {
            this.progressBarConvert.Show();
            this.oBackgroundWorker.RunWorkerAsync();
        }
        private void DoWork_Convert(Object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Runs on a worker thread, so it works from the stored fields and must not touch the
            // form's controls.
            ConvertData(oNoteBook, ContentPartType, RecogLanguage, OutputFilePath, IsOnlinedata);
        }

        internal void ConvertData(NoteBook oNoteBook, string ContentPartType, string RecogLanguage, string OutputFilePath , bool IsOnlinedata)
        {
            cMyScriptEngine oMyScriptEngine = new cMyScriptEngine();
            string ExceptionMessage = string.Empty;
            string ExceptionStackTrace = string.Empty;
            string ExceptionClassMethod = string.Empty;

            // A thrown exception skips this assignment, leaving myResult unchanged, and reaches
            // RunWorkerCompleted as e.Error.
            myResult = oMyScriptEngine.Convert(dpiX, dpiY, DeviceWidth, DeviceHeight, RecogLanguage, ContentPartType, oNoteBook, m_nDeviceW, false, ref IsSuccess, ref ExceptionMessage, ref ExceptionStackTrace, ref ExceptionClassMethod, IsOnlinedata);
        }
        private void BackgroundWorkerRunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            progressBarConvert.Hide();
            // Setting DialogResult to OK or Cancel closes the modal dialog before it is disposed.
            // An exception thrown by the work fails it too.
            if (IsSuccess && e.Error == null)
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Cancel;
            Dispose();
        }
        public  List<StringBuilder> GetResult()
        {
            return myResult;
        }

        private void frmConversionBGWorker_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Mono reports every close as UserClosing, so a close once the work is done is
            // not the user's.
            if (e.CloseReason == CloseReason.UserClosing && oBackgroundWorker.IsBusy)
            {
                progressBarConvert.Hide();
                // Abort lets the caller tell a user close apart from a failed conversion, which
                // yields Cancel.
                DialogResult = DialogResult.Abort;
                Dispose();
            }
        }
    }
}
