namespace iScribe.MyScriptEngine
{
    partial class frmOutputBGWorker
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblConversion = new System.Windows.Forms.Label();
            this.progressBarSave = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblConversion
            // 
            this.lblConversion.AutoSize = true;
            this.lblConversion.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConversion.Location = new System.Drawing.Point(33, 24);
            this.lblConversion.Name = "lblConversion";
            this.lblConversion.Size = new System.Drawing.Size(119, 17);
            this.lblConversion.TabIndex = 2;
            this.lblConversion.Text = "Saving . . . . . . . . ";
            // 
            // progressBarSave
            // 
            this.progressBarSave.Location = new System.Drawing.Point(56, 59);
            this.progressBarSave.MarqueeAnimationSpeed = 50;
            this.progressBarSave.Name = "progressBarSave";
            this.progressBarSave.Size = new System.Drawing.Size(433, 23);
            this.progressBarSave.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarSave.TabIndex = 3;
            // 
            // frmOutputBGWorker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 111);
            this.Controls.Add(this.progressBarSave);
            this.Controls.Add(this.lblConversion);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOutputBGWorker";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOutputBGWorker_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblConversion;
        private System.Windows.Forms.ProgressBar progressBarSave;
    }
}
