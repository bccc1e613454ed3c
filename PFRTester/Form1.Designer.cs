namespace PFRTester
{
    partial class Form1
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
            this.fileNameEdit = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.testIdxBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.resultsBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // fileNameEdit
            // 
            this.fileNameEdit.AllowDrop = true;
            this.fileNameEdit.Location = new System.Drawing.Point(12, 27);
            this.fileNameEdit.Name = "fileNameEdit";
            this.fileNameEdit.Size = new System.Drawing.Size(284, 20);
            this.fileNameEdit.TabIndex = 0;
            this.fileNameEdit.TextChanged += new System.EventHandler(this.fileNameEdit_TextChanged);
            this.fileNameEdit.DragDrop += new System.Windows.Forms.DragEventHandler(this.fileNameEdit_DragDrop);
            this.fileNameEdit.DragEnter += new System.Windows.Forms.DragEventHandler(this.fileNameEdit_DragEnter);
            this.fileNameEdit.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.fileNameEdit_GiveFeedback);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(302, 24);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(25, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // testIdxBtn
            // 
            this.testIdxBtn.Enabled = false;
            this.testIdxBtn.Location = new System.Drawing.Point(110, 53);
            this.testIdxBtn.Name = "testIdxBtn";
            this.testIdxBtn.Size = new System.Drawing.Size(75, 23);
            this.testIdxBtn.TabIndex = 2;
            this.testIdxBtn.Text = "Test Index";
            this.testIdxBtn.UseVisualStyleBackColor = true;
            this.testIdxBtn.Click += new System.EventHandler(this.testIdxBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Drop File Here";
            // 
            // resultsBox
            // 
            this.resultsBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.resultsBox.CausesValidation = false;
            this.resultsBox.DetectUrls = false;
            this.resultsBox.HideSelection = false;
            this.resultsBox.Location = new System.Drawing.Point(16, 82);
            this.resultsBox.Name = "resultsBox";
            this.resultsBox.ReadOnly = true;
            this.resultsBox.ShortcutsEnabled = false;
            this.resultsBox.Size = new System.Drawing.Size(310, 44);
            this.resultsBox.TabIndex = 4;
            this.resultsBox.Text = "";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 138);
            this.Controls.Add(this.resultsBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.testIdxBtn);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.fileNameEdit);
            this.Name = "Form1";
            this.Text = "Test PFR Index Creation";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox fileNameEdit;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button testIdxBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox resultsBox;
        private System.Threading.Thread thread;
    }
}
