using CtlRadioButton = System.Windows.Forms.CtlRadioButton;
using LblLabel = System.Windows.Forms.LblLabel;

namespace RalnoVel.BakTracker.WindowsUI
{
    partial class FormRestoreTaskEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cboInstanceName = new System.Windows.Forms.CboComboBox();
            this.btnTestConnection = new System.Windows.Forms.BtnButton();
            this.lblInstanceName = new System.Windows.Forms.LblLabel();
            this.lblDatabaseName = new System.Windows.Forms.LblLabel();
            this.txtDatabaseName = new System.Windows.Forms.TxtTextBox();
            this.txtPassword = new System.Windows.Forms.TxtTextBox();
            this.ctlWindowsAuthentication = new System.Windows.Forms.CtlRadioButton();
            this.ctlSqlServerAuthentication = new System.Windows.Forms.CtlRadioButton();
            this.txtUserName = new System.Windows.Forms.TxtTextBox();
            this.lblDatabaseConnection = new System.Windows.Forms.LblHeadingMed();
            this.lblBackupFileName = new System.Windows.Forms.LblLabel();
            this.lblRestoreOptions = new System.Windows.Forms.LblHeadingMed();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.ctlFilePath = new Softbiz.Windows.CtlFileFolderBrowser();
            var lblLabel1 = new System.Windows.Forms.LblLabel();
            var lblLabel2 = new System.Windows.Forms.LblLabel();
            var lblLabel3 = new System.Windows.Forms.LblLabel();
            ((System.ComponentModel.ISupportInitialize)(this.bindObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ewiProvider)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindObject
            // 
            this.bindObject.DataSource = typeof(RalnoVel.BakTracker.Business.RestoreTask);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.ctlFilePath);
            this.pnlMain.Controls.Add(this.lblBackupFileName);
            this.pnlMain.Controls.Add(this.lblRestoreOptions);
            this.pnlMain.Controls.Add(this.cboInstanceName);
            this.pnlMain.Controls.Add(this.btnTestConnection);
            this.pnlMain.Controls.Add(this.lblInstanceName);
            this.pnlMain.Controls.Add(this.lblDatabaseName);
            this.pnlMain.Controls.Add(this.txtDatabaseName);
            this.pnlMain.Controls.Add(this.txtPassword);
            this.pnlMain.Controls.Add(this.ctlWindowsAuthentication);
            this.pnlMain.Controls.Add(lblLabel1);
            this.pnlMain.Controls.Add(this.ctlSqlServerAuthentication);
            this.pnlMain.Controls.Add(lblLabel2);
            this.pnlMain.Controls.Add(lblLabel3);
            this.pnlMain.Controls.Add(this.txtUserName);
            this.pnlMain.Controls.Add(this.lblDatabaseConnection);
            this.pnlMain.Size = new System.Drawing.Size(664, 293);
            // 
            // pnlBottomBaseDialog
            // 
            this.pnlBottomBaseDialog.Location = new System.Drawing.Point(0, 293);
            this.pnlBottomBaseDialog.Size = new System.Drawing.Size(664, 35);
            // 
            // lblUserName
            // 
            lblLabel1.AutoSize = true;
            lblLabel1.Location = new System.Drawing.Point(27, 121);
            lblLabel1.Name = "lblUserName";
            lblLabel1.Size = new System.Drawing.Size(66, 15);
            lblLabel1.TabIndex = 6;
            lblLabel1.Text = "User name:";
            // 
            // lblPassword
            // 
            lblLabel2.AutoSize = true;
            lblLabel2.Location = new System.Drawing.Point(27, 150);
            lblLabel2.Name = "lblPassword";
            lblLabel2.Size = new System.Drawing.Size(60, 15);
            lblLabel2.TabIndex = 8;
            lblLabel2.Text = "Password:";
            // 
            // lblAuthentication
            // 
            lblLabel3.AutoSize = true;
            lblLabel3.Location = new System.Drawing.Point(9, 70);
            lblLabel3.Name = "lblAuthentication";
            lblLabel3.Size = new System.Drawing.Size(89, 15);
            lblLabel3.TabIndex = 3;
            lblLabel3.Text = "Authentication:";
            // 
            // cboInstanceName
            // 
            this.cboInstanceName.DataBindings.Add(new System.Windows.Forms.Binding(@"Text", this.bindObject, @"InstanceName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboInstanceName.FormattingEnabled = true;
            this.cboInstanceName.Location = new System.Drawing.Point(150, 39);
            this.cboInstanceName.Name = "cboInstanceName";
            this.cboInstanceName.Size = new System.Drawing.Size(230, 23);
            this.cboInstanceName.TabIndex = 2;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(475, 147);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(75, 23);
            this.btnTestConnection.TabIndex = 10;
            this.btnTestConnection.Text = "Test";
            this.toolTip.SetToolTip(this.btnTestConnection, "Test database connection");
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.TestConnection);
            // 
            // lblInstanceName
            // 
            this.lblInstanceName.AutoSize = true;
            this.lblInstanceName.Location = new System.Drawing.Point(9, 42);
            this.lblInstanceName.Name = "lblInstanceName";
            this.lblInstanceName.Size = new System.Drawing.Size(87, 15);
            this.lblInstanceName.TabIndex = 1;
            this.lblInstanceName.Text = "Instance name:";
            // 
            // lblDatabaseName
            // 
            this.lblDatabaseName.AutoSize = true;
            this.lblDatabaseName.Location = new System.Drawing.Point(9, 259);
            this.lblDatabaseName.Name = "lblDatabaseName";
            this.lblDatabaseName.Size = new System.Drawing.Size(91, 15);
            this.lblDatabaseName.TabIndex = 15;
            this.lblDatabaseName.Text = "Database name:";
            // 
            // txtDatabaseName
            // 
            this.txtDatabaseName.DataBindings.Add(new System.Windows.Forms.Binding(@"Text", this.bindObject, @"DatabaseName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtDatabaseName.Editable = true;
            this.txtDatabaseName.Location = new System.Drawing.Point(150, 256);
            this.txtDatabaseName.Name = "txtDatabaseName";
            this.txtDatabaseName.Size = new System.Drawing.Size(230, 23);
            this.txtDatabaseName.TabIndex = 16;
            // 
            // txtPassword
            // 
            this.txtPassword.DataBindings.Add(new System.Windows.Forms.Binding(@"Text", this.bindObject, @"Password", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtPassword.DataBindings.Add(new System.Windows.Forms.Binding(@"ReadOnly", this.bindObject, @"IntegratedSecurity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtPassword.Editable = true;
            this.txtPassword.Location = new System.Drawing.Point(150, 147);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(230, 23);
            this.txtPassword.TabIndex = 9;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // ctlWindowsAuthentication
            // 
            this.ctlWindowsAuthentication.AutoSize = true;
            this.ctlWindowsAuthentication.DataBindings.Add(new System.Windows.Forms.Binding(@"Checked", this.bindObject, @"IntegratedSecurity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ctlWindowsAuthentication.Location = new System.Drawing.Point(150, 68);
            this.ctlWindowsAuthentication.Name = "ctlWindowsAuthentication";
            this.ctlWindowsAuthentication.Size = new System.Drawing.Size(156, 19);
            this.ctlWindowsAuthentication.TabIndex = 4;
            this.ctlWindowsAuthentication.Text = "Windows Authentication";
            // 
            // ctlSqlServerAuthentication
            // 
            this.ctlSqlServerAuthentication.AutoSize = true;
            this.ctlSqlServerAuthentication.Checked = true;
            this.ctlSqlServerAuthentication.Location = new System.Drawing.Point(150, 93);
            this.ctlSqlServerAuthentication.Name = "ctlSqlServerAuthentication";
            this.ctlSqlServerAuthentication.Size = new System.Drawing.Size(163, 19);
            this.ctlSqlServerAuthentication.TabIndex = 5;
            this.ctlSqlServerAuthentication.TabStop = true;
            this.ctlSqlServerAuthentication.Text = "SQL Server Authentication";
            // 
            // txtUserName
            // 
            this.txtUserName.DataBindings.Add(new System.Windows.Forms.Binding(@"Text", this.bindObject, @"UserName", true));
            this.txtUserName.DataBindings.Add(new System.Windows.Forms.Binding(@"ReadOnly", this.bindObject, @"IntegratedSecurity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtUserName.Editable = true;
            this.txtUserName.Location = new System.Drawing.Point(150, 118);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(230, 23);
            this.txtUserName.TabIndex = 7;
            // 
            // lblDatabaseConnection
            // 
            this.lblDatabaseConnection.AutoSize = true;
            this.lblDatabaseConnection.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblDatabaseConnection.Location = new System.Drawing.Point(7, 12);
            this.lblDatabaseConnection.Name = "lblDatabaseConnection";
            this.lblDatabaseConnection.Size = new System.Drawing.Size(154, 21);
            this.lblDatabaseConnection.TabIndex = 0;
            this.lblDatabaseConnection.Text = "Database connection";
            // 
            // lblBackupFileName
            // 
            this.lblBackupFileName.AutoSize = true;
            this.lblBackupFileName.Location = new System.Drawing.Point(9, 215);
            this.lblBackupFileName.Name = "lblBackupFileName";
            this.lblBackupFileName.Size = new System.Drawing.Size(101, 15);
            this.lblBackupFileName.TabIndex = 12;
            this.lblBackupFileName.Text = "Backup file name:";
            // 
            // lblRestoreOptions
            // 
            this.lblRestoreOptions.AutoSize = true;
            this.lblRestoreOptions.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblRestoreOptions.Location = new System.Drawing.Point(7, 185);
            this.lblRestoreOptions.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.lblRestoreOptions.Name = "lblRestoreOptions";
            this.lblRestoreOptions.Size = new System.Drawing.Size(119, 21);
            this.lblRestoreOptions.TabIndex = 11;
            this.lblRestoreOptions.Text = "Restore options";
            // 
            // dlgOpen
            // 
            this.dlgOpen.Filter = "Backup files (*.bak)|*.bak|All files (*.*)|*.*";
            // 
            // ctlFilePath
            // 
            this.ctlFilePath.ErrorProvider = this.ewiProvider;
            this.ctlFilePath.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ewiProvider.SetIconPadding(this.ctlFilePath, -16);
            this.ctlFilePath.Location = new System.Drawing.Point(150, 212);
            this.ctlFilePath.Name = "ctlFilePath";
            this.ctlFilePath.Size = new System.Drawing.Size(514, 38);
            this.ctlFilePath.TabIndex = 13;
            // 
            // FormRestoreTaskEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 328);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRestoreTaskEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restore Database";
            ((System.ComponentModel.ISupportInitialize)(this.bindObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ewiProvider)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CboComboBox cboInstanceName;
        private System.Windows.Forms.BtnButton btnTestConnection;
        private System.Windows.Forms.LblLabel lblInstanceName;
        private System.Windows.Forms.LblLabel lblDatabaseName;
        private System.Windows.Forms.TxtTextBox txtDatabaseName;
        private System.Windows.Forms.TxtTextBox txtPassword;
        private System.Windows.Forms.CtlRadioButton ctlWindowsAuthentication;
        private System.Windows.Forms.CtlRadioButton ctlSqlServerAuthentication;
        private System.Windows.Forms.TxtTextBox txtUserName;
        private System.Windows.Forms.LblHeadingMed lblDatabaseConnection;
        private System.Windows.Forms.LblLabel lblBackupFileName;
        private System.Windows.Forms.LblHeadingMed lblRestoreOptions;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private Softbiz.Windows.CtlFileFolderBrowser ctlFilePath;
    }
}
