/*
 * Builds a Word document from recognized text on a BackgroundWorker while a marquee dialog is
 * shown. The constructor starts the work at once. cOutputManager.GenerateOutputFile fills document
 * and may clear IsSuccess, and on completion the form sets OK or Cancel and disposes itself. The
 * caller then reads the document through GetResultFile, and a user close while busy yields Abort.
 */
using iScribe.PageLayout;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace iScribe.MyScriptEngine
{
    public partial class frmOutputBGWorker : Form
    {
        readonly BackgroundWorker oBackgroundWorker = new BackgroundWorker();
        List<StringBuilder> myResult;
        string TypeOfContentPart;
        private Microsoft.Office.Interop.Word.Application winword;
        private Microsoft.Office.Interop.Word.Document document;
        private bool IsSuccess = true;
        public frmOutputBGWorker(List<StringBuilder> ResultList, string ContentPartType, ref Microsoft.Office.Interop.Word.Application winwordApp)
        {
            InitializeComponent();
            myResult = ResultList;
            TypeOfContentPart = ContentPartType;
            // The ref parameter is copied into the field, so later ref updates during the work
            // reach the field, not the caller's variable.
            winword = winwordApp;
            InitializeOutputProgressBar();
        }
        public void InitializeOutputProgressBar()
        {
            this.oBackgroundWorker.DoWork += new DoWorkEventHandler(DoWork_Output);
            this.oBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerRunWorkerCompleted);
            ShowProgress();
        }
        private void ShowProgress()
        {
            this.progressBarSave.Show();
            this.oBackgroundWorker.RunWorkerAsync();
        }
        private void DoWork_Output(Object sender, DoWorkEventArgs doWorkEventArgs)
        {
            cOutputManager outputManager = new cOutputManager();
            // If GenerateOutputFile throws, document keeps its old value and the exception arrives
            // as e.Error, which gives Cancel.
            document = outputManager.GenerateOutputFile(myResult, TypeOfContentPart, ref winword, ref IsSuccess);
        }
        private void BackgroundWorkerRunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            progressBarSave.Hide();
            // An exception thrown by the work fails it too.
            if (IsSuccess && e.Error == null)
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Cancel;
            Dispose();
        }
        public Microsoft.Office.Interop.Word.Document GetResultFile()
        {
            // Null until the work assigns it, and still null after a first run that threw.
            return document;
        }

        private void frmOutputBGWorker_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Mono reports every close as UserClosing, so a close once the work is done is
            // not the user's.
            if (e.CloseReason == CloseReason.UserClosing && oBackgroundWorker.IsBusy)
            {
                progressBarSave.Hide();
                // Abort marks a user close while saving, distinct from the Cancel of a failed
                // save.
                DialogResult = DialogResult.Abort;
                Dispose();
            }
        }
    }
}
