namespace MILELOR.MainFrame
{
    partial class xfrmScan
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xfrmScan));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.axImgScanCommon = new AxScanLibCtl.AxImgScan();
            this.chkShowSetting = new DevExpress.XtraEditors.CheckEdit();
            this.chkRotate180 = new DevExpress.XtraEditors.CheckEdit();
            this.chkRotate90 = new DevExpress.XtraEditors.CheckEdit();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.invoiceModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colinvoiceCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colinvoiceNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colinvoiceType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bgwScan = new System.ComponentModel.BackgroundWorker();
            this.bgwReader = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axImgScanCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowSetting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRotate180.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRotate90.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceModelBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl1.Controls.Add(this.btnBack);
            this.groupControl1.Controls.Add(this.btnScan);
            this.groupControl1.Controls.Add(this.axImgScanCommon);
            this.groupControl1.Controls.Add(this.chkShowSetting);
            this.groupControl1.Controls.Add(this.chkRotate180);
            this.groupControl1.Controls.Add(this.chkRotate90);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 40);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new System.Drawing.Size(846, 79);
            this.groupControl1.TabIndex = 3;
            this.groupControl1.Text = "groupControl1";
            // 
            // btnBack
            // 
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.ForeColor = System.Drawing.Color.White;
            this.btnBack.Location = new System.Drawing.Point(174, 42);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(119, 30);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "返回";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnScan
            // 
            this.btnScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScan.ForeColor = System.Drawing.Color.White;
            this.btnScan.Location = new System.Drawing.Point(33, 42);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(119, 30);
            this.btnScan.TabIndex = 5;
            this.btnScan.Text = "扫描";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.sbScan_Click);
            // 
            // axImgScanCommon
            // 
            this.axImgScanCommon.Enabled = true;
            this.axImgScanCommon.Location = new System.Drawing.Point(814, 0);
            this.axImgScanCommon.Name = "axImgScanCommon";
            this.axImgScanCommon.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axImgScanCommon.OcxState")));
            this.axImgScanCommon.Size = new System.Drawing.Size(32, 32);
            this.axImgScanCommon.TabIndex = 4;
            // 
            // chkShowSetting
            // 
            this.chkShowSetting.Location = new System.Drawing.Point(230, 17);
            this.chkShowSetting.Name = "chkShowSetting";
            this.chkShowSetting.Properties.Caption = "显示扫描仪设置";
            this.chkShowSetting.Size = new System.Drawing.Size(113, 19);
            this.chkShowSetting.TabIndex = 2;
            // 
            // chkRotate180
            // 
            this.chkRotate180.Location = new System.Drawing.Point(127, 17);
            this.chkRotate180.Name = "chkRotate180";
            this.chkRotate180.Properties.Caption = "旋转180度";
            this.chkRotate180.Size = new System.Drawing.Size(88, 19);
            this.chkRotate180.TabIndex = 1;
            // 
            // chkRotate90
            // 
            this.chkRotate90.Location = new System.Drawing.Point(31, 17);
            this.chkRotate90.Name = "chkRotate90";
            this.chkRotate90.Properties.Caption = "旋转90度";
            this.chkRotate90.Size = new System.Drawing.Size(75, 19);
            this.chkRotate90.TabIndex = 0;
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.invoiceModelBindingSource;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 119);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(846, 403);
            this.gridControl1.TabIndex = 4;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
            // 
            // invoiceModelBindingSource
            // 
            this.invoiceModelBindingSource.DataSource = typeof(MILELOR.DBEntity.InvoiceModel);
            // 
            // gridView1
            // 
            this.gridView1.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView1.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.colinvoiceCode,
            this.colinvoiceNum,
            this.colinvoiceType,
            this.gridColumn2});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "选择";
            this.gridColumn1.FieldName = "checkStatus";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // colinvoiceCode
            // 
            this.colinvoiceCode.Caption = "发票代码";
            this.colinvoiceCode.FieldName = "invoiceCode";
            this.colinvoiceCode.Name = "colinvoiceCode";
            this.colinvoiceCode.Visible = true;
            this.colinvoiceCode.VisibleIndex = 1;
            // 
            // colinvoiceNum
            // 
            this.colinvoiceNum.Caption = "发票号码";
            this.colinvoiceNum.FieldName = "invoiceNum";
            this.colinvoiceNum.Name = "colinvoiceNum";
            this.colinvoiceNum.Visible = true;
            this.colinvoiceNum.VisibleIndex = 2;
            // 
            // colinvoiceType
            // 
            this.colinvoiceType.Caption = "发票类型";
            this.colinvoiceType.FieldName = "invoiceType";
            this.colinvoiceType.Name = "colinvoiceType";
            this.colinvoiceType.Visible = true;
            this.colinvoiceType.VisibleIndex = 3;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "抵扣状态";
            this.gridColumn2.FieldName = "errorMsg";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 4;
            // 
            // bgwScan
            // 
            this.bgwScan.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwScan_DoWork);
            this.bgwScan.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwScan_RunWorkerCompleted);
            // 
            // bgwReader
            // 
            this.bgwReader.WorkerReportsProgress = true;
            this.bgwReader.WorkerSupportsCancellation = true;
            this.bgwReader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwReader_DoWork);
            this.bgwReader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwReader_ProgressChanged);
            this.bgwReader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwReader_RunWorkerCompleted);
            // 
            // xfrmScan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 522);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.groupControl1);
            this.Name = "xfrmScan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "xfrmScan";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.xfrmScan_FormClosed);
            this.Controls.SetChildIndex(this.groupControl1, 0);
            this.Controls.SetChildIndex(this.gridControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axImgScanCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowSetting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRotate180.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRotate90.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceModelBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit chkRotate90;
        private DevExpress.XtraEditors.CheckEdit chkShowSetting;
        private DevExpress.XtraEditors.CheckEdit chkRotate180;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.BindingSource invoiceModelBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn colinvoiceCode;
        private DevExpress.XtraGrid.Columns.GridColumn colinvoiceNum;
        private DevExpress.XtraGrid.Columns.GridColumn colinvoiceType;
        private AxScanLibCtl.AxImgScan axImgScanCommon;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private System.ComponentModel.BackgroundWorker bgwScan;
        private System.ComponentModel.BackgroundWorker bgwReader;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Button btnBack;
    }
}
