namespace GoldenEye
{
    partial class GoldenEye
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GoldenEye));
            this.label1 = new System.Windows.Forms.Label();
            this.lblPercentAbove = new System.Windows.Forms.Label();
            this.pnlOriginal = new System.Windows.Forms.Panel();
            this.pboxOriginal = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlResult = new System.Windows.Forms.Panel();
            this.pboxResult = new System.Windows.Forms.PictureBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.rbtnCuAl = new System.Windows.Forms.RadioButton();
            this.rbtnAuAl = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cboxOriginalInBG = new System.Windows.Forms.CheckBox();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.lblSavedAs = new System.Windows.Forms.Label();
            this.lblBuild = new System.Windows.Forms.Label();
            this.pnlHelp = new System.Windows.Forms.Panel();
            this.lblSource = new System.Windows.Forms.Label();
            this.btnCloseHelp = new System.Windows.Forms.Button();
            this.lblHelp = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pboxHist = new System.Windows.Forms.PictureBox();
            this.pnlOriginal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxOriginal)).BeginInit();
            this.pnlResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxResult)).BeginInit();
            this.pnlHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxHist)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 637);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Histogram of selection";
            // 
            // lblPercentAbove
            // 
            this.lblPercentAbove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPercentAbove.AutoSize = true;
            this.lblPercentAbove.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercentAbove.Location = new System.Drawing.Point(636, 655);
            this.lblPercentAbove.Name = "lblPercentAbove";
            this.lblPercentAbove.Size = new System.Drawing.Size(85, 20);
            this.lblPercentAbove.TabIndex = 5;
            this.lblPercentAbove.Text = "Au-Al: IMC";
            // 
            // pnlOriginal
            // 
            this.pnlOriginal.AllowDrop = true;
            this.pnlOriginal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOriginal.BackColor = System.Drawing.SystemColors.Control;
            this.pnlOriginal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlOriginal.Controls.Add(this.pboxOriginal);
            this.pnlOriginal.Controls.Add(this.label2);
            this.pnlOriginal.Location = new System.Drawing.Point(14, 16);
            this.pnlOriginal.Name = "pnlOriginal";
            this.pnlOriginal.Size = new System.Drawing.Size(610, 563);
            this.pnlOriginal.TabIndex = 6;
            this.pnlOriginal.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlOriginal_DragDrop);
            this.pnlOriginal.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlOriginal_DragEnter);
            // 
            // pboxOriginal
            // 
            this.pboxOriginal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pboxOriginal.BackColor = System.Drawing.SystemColors.Control;
            this.pboxOriginal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pboxOriginal.Location = new System.Drawing.Point(75, 326);
            this.pboxOriginal.Name = "pboxOriginal";
            this.pboxOriginal.Size = new System.Drawing.Size(600, 553);
            this.pboxOriginal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboxOriginal.TabIndex = 0;
            this.pboxOriginal.TabStop = false;
            this.pboxOriginal.Visible = false;
            this.pboxOriginal.Paint += new System.Windows.Forms.PaintEventHandler(this.pbox_Paint);
            this.pboxOriginal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbox_MouseDown);
            this.pboxOriginal.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbox_MouseMove);
            this.pboxOriginal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbox_MouseUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(243, 254);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 52);
            this.label2.TabIndex = 1;
            this.label2.Text = "Drag and drop image file\r\n\r\n\r\n(Press F1 for help)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlResult
            // 
            this.pnlResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlResult.BackColor = System.Drawing.SystemColors.Control;
            this.pnlResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlResult.Controls.Add(this.pboxResult);
            this.pnlResult.Location = new System.Drawing.Point(640, 16);
            this.pnlResult.Name = "pnlResult";
            this.pnlResult.Size = new System.Drawing.Size(610, 563);
            this.pnlResult.TabIndex = 7;
            // 
            // pboxResult
            // 
            this.pboxResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pboxResult.BackColor = System.Drawing.SystemColors.Control;
            this.pboxResult.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pboxResult.Location = new System.Drawing.Point(36, 352);
            this.pboxResult.Name = "pboxResult";
            this.pboxResult.Size = new System.Drawing.Size(598, 551);
            this.pboxResult.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboxResult.TabIndex = 1;
            this.pboxResult.TabStop = false;
            this.pboxResult.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pboxResult_MouseDown);
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Location = new System.Drawing.Point(1151, 709);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(99, 38);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // rbtnCuAl
            // 
            this.rbtnCuAl.AutoSize = true;
            this.rbtnCuAl.Checked = true;
            this.rbtnCuAl.Location = new System.Drawing.Point(100, 584);
            this.rbtnCuAl.Name = "rbtnCuAl";
            this.rbtnCuAl.Size = new System.Drawing.Size(50, 17);
            this.rbtnCuAl.TabIndex = 9;
            this.rbtnCuAl.TabStop = true;
            this.rbtnCuAl.Text = "Cu-Al";
            this.rbtnCuAl.UseVisualStyleBackColor = true;
            this.rbtnCuAl.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // rbtnAuAl
            // 
            this.rbtnAuAl.AutoSize = true;
            this.rbtnAuAl.Location = new System.Drawing.Point(169, 584);
            this.rbtnAuAl.Name = "rbtnAuAl";
            this.rbtnAuAl.Size = new System.Drawing.Size(50, 17);
            this.rbtnAuAl.TabIndex = 10;
            this.rbtnAuAl.Text = "Au-Al";
            this.rbtnAuAl.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 586);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Intermetallic :";
            // 
            // cboxOriginalInBG
            // 
            this.cboxOriginalInBG.AutoSize = true;
            this.cboxOriginalInBG.Checked = true;
            this.cboxOriginalInBG.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cboxOriginalInBG.Location = new System.Drawing.Point(640, 585);
            this.cboxOriginalInBG.Name = "cboxOriginalInBG";
            this.cboxOriginalInBG.Size = new System.Drawing.Size(132, 17);
            this.cboxOriginalInBG.TabIndex = 12;
            this.cboxOriginalInBG.Text = "Original in background";
            this.cboxOriginalInBG.UseVisualStyleBackColor = true;
            this.cboxOriginalInBG.CheckedChanged += new System.EventHandler(this.cboxOriginalInBG_CheckedChanged);
            // 
            // lblSavedAs
            // 
            this.lblSavedAs.AutoSize = true;
            this.lblSavedAs.Location = new System.Drawing.Point(1186, 586);
            this.lblSavedAs.Name = "lblSavedAs";
            this.lblSavedAs.Size = new System.Drawing.Size(64, 13);
            this.lblSavedAs.TabIndex = 13;
            this.lblSavedAs.Text = "Saved as ...";
            // 
            // lblBuild
            // 
            this.lblBuild.AutoSize = true;
            this.lblBuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuild.Location = new System.Drawing.Point(148, 283);
            this.lblBuild.Name = "lblBuild";
            this.lblBuild.Size = new System.Drawing.Size(71, 12);
            this.lblBuild.TabIndex = 2;
            this.lblBuild.Text = "GoldenEye build";
            // 
            // pnlHelp
            // 
            this.pnlHelp.Controls.Add(this.lblSource);
            this.pnlHelp.Controls.Add(this.btnCloseHelp);
            this.pnlHelp.Controls.Add(this.lblHelp);
            this.pnlHelp.Controls.Add(this.label6);
            this.pnlHelp.Controls.Add(this.pictureBox1);
            this.pnlHelp.Controls.Add(this.label5);
            this.pnlHelp.Controls.Add(this.lblBuild);
            this.pnlHelp.Location = new System.Drawing.Point(1231, 675);
            this.pnlHelp.Name = "pnlHelp";
            this.pnlHelp.Size = new System.Drawing.Size(1264, 696);
            this.pnlHelp.TabIndex = 15;
            this.pnlHelp.Visible = false;
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(310, 369);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(41, 13);
            this.lblSource.TabIndex = 11;
            this.lblSource.Text = "Source";
            // 
            // btnCloseHelp
            // 
            this.btnCloseHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseHelp.Location = new System.Drawing.Point(150, 428);
            this.btnCloseHelp.Name = "btnCloseHelp";
            this.btnCloseHelp.Size = new System.Drawing.Size(99, 38);
            this.btnCloseHelp.TabIndex = 9;
            this.btnCloseHelp.Text = "Close";
            this.btnCloseHelp.UseVisualStyleBackColor = true;
            this.btnCloseHelp.Click += new System.EventHandler(this.btnCloseHelp_Click);
            // 
            // lblHelp
            // 
            this.lblHelp.AutoSize = true;
            this.lblHelp.Location = new System.Drawing.Point(310, 236);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(522, 91);
            this.lblHelp.TabIndex = 10;
            this.lblHelp.Text = resources.GetString("lblHelp.Text");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(309, 205);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(92, 20);
            this.label6.TabIndex = 5;
            this.label6.Text = "Instructions";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::GoldenEye.Properties.Resources.icon_goldeneye;
            this.pictureBox1.Location = new System.Drawing.Point(150, 150);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(130, 130);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(303, 145);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(188, 39);
            this.label5.TabIndex = 3;
            this.label5.Text = "GoldenEye";
            // 
            // pboxHist
            // 
            this.pboxHist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pboxHist.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pboxHist.Location = new System.Drawing.Point(14, 655);
            this.pboxHist.Name = "pboxHist";
            this.pboxHist.Size = new System.Drawing.Size(607, 92);
            this.pboxHist.TabIndex = 3;
            this.pboxHist.TabStop = false;
            this.pboxHist.Paint += new System.Windows.Forms.PaintEventHandler(this.pboxHist_Paint);
            this.pboxHist.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pboxHist_MouseClick);
            // 
            // GoldenEye
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 762);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.pnlHelp);
            this.Controls.Add(this.lblSavedAs);
            this.Controls.Add(this.cboxOriginalInBG);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rbtnAuAl);
            this.Controls.Add(this.rbtnCuAl);
            this.Controls.Add(this.pnlResult);
            this.Controls.Add(this.pnlOriginal);
            this.Controls.Add(this.lblPercentAbove);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pboxHist);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "GoldenEye";
            this.Text = "GoldenEye";
            this.Load += new System.EventHandler(this.GoldenEye_Load);
            this.pnlOriginal.ResumeLayout(false);
            this.pnlOriginal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxOriginal)).EndInit();
            this.pnlResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pboxResult)).EndInit();
            this.pnlHelp.ResumeLayout(false);
            this.pnlHelp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxHist)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pboxOriginal;
        private System.Windows.Forms.PictureBox pboxResult;
        private System.Windows.Forms.PictureBox pboxHist;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPercentAbove;
        private System.Windows.Forms.Panel pnlOriginal;
        private System.Windows.Forms.Panel pnlResult;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.RadioButton rbtnCuAl;
        private System.Windows.Forms.RadioButton rbtnAuAl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cboxOriginalInBG;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.Label lblSavedAs;
        private System.Windows.Forms.Label lblBuild;
        private System.Windows.Forms.Panel pnlHelp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnCloseHelp;
        private System.Windows.Forms.Label lblHelp;
        private System.Windows.Forms.Label lblSource;
    }
}
