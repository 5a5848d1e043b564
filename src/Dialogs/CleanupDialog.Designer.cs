namespace SportsDriveRecorder.Dialogs
{
    partial class CleanupDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CleanupDialog));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCheckOn = new System.Windows.Forms.Button();
            this.btnCheckOff = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblCleanupSizeTitle = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblCleanupSize = new System.Windows.Forms.Label();
            this.dgvBackup = new SportsDriveRecorder.Controls.TreeDataGridView();
            this.pnlFolderName = new System.Windows.Forms.Panel();
            this.lblFolderNameTitle = new SportsDriveRecorder.Controls.CustomLabel();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.pnlBackup = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).BeginInit();
            this.pnlFolderName.SuspendLayout();
            this.pnlBackup.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = SportsDriveRecorder.Controls.BorderStyle.None;
            this.pnlMain.Controls.Add(this.label1);
            this.pnlMain.Controls.Add(this.pnlBackup);
            this.pnlMain.Controls.Add(this.pnlFolderName);
            this.pnlMain.Controls.Add(this.lblCleanupSizeTitle);
            this.pnlMain.Controls.Add(this.lblCleanupSize);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnCheckOff);
            this.pnlMain.Controls.Add(this.btnCheckOn);
            this.pnlMain.Controls.Add(this.btnOk);
            resources.ApplyResources(this.pnlMain, "pnlMain");
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCheckOn
            // 
            this.btnCheckOn.BackColor = System.Drawing.SystemColors.Control;
            this.btnCheckOn.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnCheckOn, "btnCheckOn");
            this.btnCheckOn.Name = "btnCheckOn";
            this.btnCheckOn.UseVisualStyleBackColor = true;
            this.btnCheckOn.Click += new System.EventHandler(this.btnCheckOn_Click);
            // 
            // btnCheckOff
            // 
            this.btnCheckOff.BackColor = System.Drawing.SystemColors.Control;
            this.btnCheckOff.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnCheckOff, "btnCheckOff");
            this.btnCheckOff.Name = "btnCheckOff";
            this.btnCheckOff.UseVisualStyleBackColor = true;
            this.btnCheckOff.Click += new System.EventHandler(this.btnCheckOff_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblCleanupSizeTitle
            // 
            resources.ApplyResources(this.lblCleanupSizeTitle, "lblCleanupSizeTitle");
            this.lblCleanupSizeTitle.Name = "lblCleanupSizeTitle";
            // 
            // lblCleanupSize
            // 
            resources.ApplyResources(this.lblCleanupSize, "lblCleanupSize");
            this.lblCleanupSize.Name = "lblCleanupSize";
            // 
            // dgvBackup
            // 
            this.dgvBackup.AllowUserToAddRows = false;
            this.dgvBackup.AllowUserToDeleteRows = false;
            this.dgvBackup.AllowUserToResizeColumns = false;
            this.dgvBackup.AllowUserToResizeRows = false;
            this.dgvBackup.AutoGenerateColumns = false;
            this.dgvBackup.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvBackup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBackup.DataMember = "tblBackup";
            resources.ApplyResources(this.dgvBackup, "dgvBackup");
            this.dgvBackup.EventVisible = true;
            this.dgvBackup.MultiSelect = false;
            this.dgvBackup.Name = "dgvBackup";
            this.dgvBackup.RowHeadersVisible = false;
            this.dgvBackup.RowTemplate.Height = 21;
            this.dgvBackup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBackup.CheckedChanged += new System.EventHandler(this.dgvBackup_CheckedChanged);
            // 
            // pnlFolderName
            // 
            this.pnlFolderName.Controls.Add(this.lblFolderNameTitle);
            this.pnlFolderName.Controls.Add(this.txtFolderName);
            resources.ApplyResources(this.pnlFolderName, "pnlFolderName");
            this.pnlFolderName.Name = "pnlFolderName";
            // 
            // lblFolderNameTitle
            // 
            resources.ApplyResources(this.lblFolderNameTitle, "lblFolderNameTitle");
            this.lblFolderNameTitle.Name = "lblFolderNameTitle";
            // 
            // txtFolderName
            // 
            resources.ApplyResources(this.txtFolderName, "txtFolderName");
            this.txtFolderName.Name = "txtFolderName";
            this.txtFolderName.ReadOnly = true;
            // 
            // pnlBackup
            // 
            this.pnlBackup.Controls.Add(this.dgvBackup);
            this.pnlBackup.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.pnlBackup, "pnlBackup");
            this.pnlBackup.Name = "pnlBackup";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // CleanupDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BtnPopupVisible = false;
            this.Name = "CleanupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).EndInit();
            this.pnlFolderName.ResumeLayout(false);
            this.pnlFolderName.PerformLayout();
            this.pnlBackup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCheckOff;
        private System.Windows.Forms.Button btnCheckOn;
        private System.Windows.Forms.Button btnCancel;
        private SportsDriveRecorder.Controls.CustomLabel lblCleanupSizeTitle;
        private System.Windows.Forms.Label lblCleanupSize;
        private SportsDriveRecorder.Controls.TreeDataGridView dgvBackup;
        private System.Windows.Forms.Panel pnlFolderName;
        private SportsDriveRecorder.Controls.CustomLabel lblFolderNameTitle;
        private System.Windows.Forms.TextBox txtFolderName;
        private System.Windows.Forms.Panel pnlBackup;
        private System.Windows.Forms.Label label1;
    }
}
