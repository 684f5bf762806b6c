/*
 * A test form that drives a scanner control to save scanned pages as BMP files in a scanTemp
 * folder beside the executable. A second button reads the QR code in each BMP, turns the
 * comma-separated text into InvoiceModel rows, stores each row and shows them in a grid. The
 * scanTemp folder is the only state the two handlers share, so decoding finds files only after a
 * scan has written them there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using MILELOR.Common;
using MILELOR.DBEntity;

namespace MILELOR.MainFrame
{
    public class xfrmTest : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton sbScan;
        private AxAdminLibCtl.AxImgAdmin axImgAdmin1;
        /// <summary>
        /// Scanner control that sbScan_Click configures and starts; the saved pages are the input
        /// that sbDecoder_Click reads.
        /// </summary>
        private AxScanLibCtl.AxImgScan axImgScanCommon;
        private DevExpress.XtraEditors.SimpleButton sbDecoder;
        private DevExpress.XtraEditors.SimpleButton sbOCR;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Typed to InvoiceModel so the grid's columns have a schema before any rows exist;
        /// sbDecoder_Click later replaces the grid's DataSource with a BindingList.
        /// </summary>
        private System.Windows.Forms.BindingSource invoiceModelBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colfpdm;
        private DevExpress.XtraGrid.Columns.GridColumn colfphm;
        private DevExpress.XtraGrid.Columns.GridColumn colje;
        private DevExpress.XtraGrid.Columns.GridColumn colkprq;
        private DevExpress.XtraGrid.Columns.GridColumn colnsrsbh;
        private DevExpress.XtraEditors.SimpleButton sbReadQr;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;

        public xfrmTest()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each grid column binds through FieldName to an InvoiceModel property, so renaming one of
        /// those properties leaves its column empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xfrmTest));
            this.sbScan = new DevExpress.XtraEditors.SimpleButton();
            this.axImgAdmin1 = new AxAdminLibCtl.AxImgAdmin();
            this.axImgScanCommon = new AxScanLibCtl.AxImgScan();
            this.sbDecoder = new DevExpress.XtraEditors.SimpleButton();
            this.sbOCR = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.invoiceModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colfpdm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colfphm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colje = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colkprq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colnsrsbh = new DevExpress.XtraGrid.Columns.GridColumn();
            this.sbReadQr = new DevExpress.XtraEditors.SimpleButton();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.axImgAdmin1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axImgScanCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceModelBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // sbScan
            // 
            this.sbScan.Location = new System.Drawing.Point(13, 12);
            this.sbScan.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.sbScan.Name = "sbScan";
            this.sbScan.Size = new System.Drawing.Size(295, 53);
            this.sbScan.TabIndex = 0;
            this.sbScan.Text = "扫描";
            this.sbScan.Click += new System.EventHandler(this.sbScan_Click);
            // 
            // axImgAdmin1
            // 
            this.axImgAdmin1.Enabled = true;
            this.axImgAdmin1.Location = new System.Drawing.Point(12, 720);
            this.axImgAdmin1.Name = "axImgAdmin1";
            this.axImgAdmin1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axImgAdmin1.OcxState")));
            this.axImgAdmin1.Size = new System.Drawing.Size(34, 34);
            this.axImgAdmin1.TabIndex = 3;
            // 
            // axImgScanCommon
            // 
            this.axImgScanCommon.Enabled = true;
            this.axImgScanCommon.Location = new System.Drawing.Point(65, 721);
            this.axImgScanCommon.Name = "axImgScanCommon";
            this.axImgScanCommon.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axImgScanCommon.OcxState")));
            this.axImgScanCommon.Size = new System.Drawing.Size(32, 32);
            this.axImgScanCommon.TabIndex = 4;
            // 
            // sbDecoder
            // 
            this.sbDecoder.Location = new System.Drawing.Point(13, 82);
            this.sbDecoder.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.sbDecoder.Name = "sbDecoder";
            this.sbDecoder.Size = new System.Drawing.Size(295, 53);
            this.sbDecoder.TabIndex = 5;
            this.sbDecoder.Text = "识别";
            this.sbDecoder.Click += new System.EventHandler(this.sbDecoder_Click);
            // 
            // sbOCR
            // 
            this.sbOCR.Location = new System.Drawing.Point(13, 586);
            this.sbOCR.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.sbOCR.Name = "sbOCR";
            this.sbOCR.Size = new System.Drawing.Size(295, 53);
            this.sbOCR.TabIndex = 6;
            this.sbOCR.Text = "识别OCR";
            this.sbOCR.Click += new System.EventHandler(this.sbOCR_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.invoiceModelBindingSource;
            this.gridControl1.Location = new System.Drawing.Point(363, 12);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(1130, 740);
            this.gridControl1.TabIndex = 7;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // invoiceModelBindingSource
            // 
            this.invoiceModelBindingSource.DataSource = typeof(MILELOR.DBEntity.InvoiceModel);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colfpdm,
            this.colfphm,
            this.colje,
            this.colkprq,
            this.colnsrsbh,
            this.gridColumn1});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // colfpdm
            // 
            this.colfpdm.Caption = "发票代码";
            this.colfpdm.FieldName = "invoiceCode";
            this.colfpdm.Name = "colfpdm";
            this.colfpdm.Visible = true;
            this.colfpdm.VisibleIndex = 0;
            // 
            // colfphm
            // 
            this.colfphm.Caption = "发票号码";
            this.colfphm.FieldName = "invoiceNum";
            this.colfphm.Name = "colfphm";
            this.colfphm.Visible = true;
            this.colfphm.VisibleIndex = 1;
            // 
            // colje
            // 
            this.colje.Caption = "金额";
            this.colje.FieldName = "invoiceAmount";
            this.colje.Name = "colje";
            this.colje.Visible = true;
            this.colje.VisibleIndex = 2;
            // 
            // colkprq
            // 
            this.colkprq.Caption = "开票日期";
            this.colkprq.FieldName = "invoiceOpenDate";
            this.colkprq.Name = "colkprq";
            this.colkprq.Visible = true;
            this.colkprq.VisibleIndex = 3;
            // 
            // colnsrsbh
            // 
            this.colnsrsbh.Caption = "纳税人识别号";
            this.colnsrsbh.FieldName = "invoiceSpotCode";
            this.colnsrsbh.Name = "colnsrsbh";
            this.colnsrsbh.Visible = true;
            this.colnsrsbh.VisibleIndex = 4;
            // 
            // sbReadQr
            // 
            this.sbReadQr.Location = new System.Drawing.Point(13, 168);
            this.sbReadQr.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.sbReadQr.Name = "sbReadQr";
            this.sbReadQr.Size = new System.Drawing.Size(295, 53);
            this.sbReadQr.TabIndex = 8;
            this.sbReadQr.Text = "扫描枪识别";
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "发票类型";
            this.gridColumn1.FieldName = "invoiceType";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 5;
            // 
            // xfrmTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1505, 764);
            this.Controls.Add(this.sbReadQr);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.sbOCR);
            this.Controls.Add(this.sbDecoder);
            this.Controls.Add(this.axImgScanCommon);
            this.Controls.Add(this.axImgAdmin1);
            this.Controls.Add(this.sbScan);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "xfrmTest";
            this.Text = "xfrmTest";
            ((System.ComponentModel.ISupportInitialize)(this.axImgAdmin1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axImgScanCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceModelBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }

        //调用扫描
        private void sbScan_Click(object sender, EventArgs e)
        {
            int showSelectScanner = axImgScanCommon.ShowSelectScanner();
            // A return of 0x2411 from the selection dialog ends the click before the scanner is
            // opened.
            if (showSelectScanner == 0x2411)
            {
                return;
            }
            int openScanner = axImgScanCommon.OpenScanner();
            // A return of 0 is still checked with ScannerAvailable. Code 0x2403 shows a message
            // and stops. Any other code goes on to the scan settings.
            if (openScanner == 0)
            {
                if (!axImgScanCommon.ScannerAvailable())
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("扫描仪没有正确连接，请检查!", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else if (openScanner == 0x2403)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("系统没有安装扫描仪或扫描仪没有正确连接!", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            axImgScanCommon.ScanTo = ScanLibCtl.ScanToConstants.miscTONetImage;
            // Pages are written as files, not held in memory, using the scan* name template inside
            // scanTemp, which the decoder reads from.
            axImgScanCommon.Image = Application.StartupPath + @"\scanTemp\scan*";
            //扫描文档页面类型
            axImgScanCommon.PageType = ScanLibCtl.PageTypeConstants.miscA4;
            //设置扫描参数
            axImgScanCommon.PageOption = ScanLibCtl.PageOptionConstants.miscPortrait;
            //扫描文件保存文件类型 保存为BMP
            axImgScanCommon.FileType = ScanLibCtl.FileTypeConstants.miscBMP;
            //可以扫描多张 或者多页
            axImgScanCommon.MultiPage = true;
            //开始扫描 扫描全部内容
            axImgScanCommon.StartScan();
        }

        private void sbDecoder_Click(object sender, EventArgs e)
        {
            BindingList<InvoiceModel> invoiceModels = new BindingList<InvoiceModel>();
            //获取文件夹下所有bmp文件  解析二维码 显示到表格里面
            if (!System.IO.Directory.Exists(Application.StartupPath + @"\scanTemp"))
            {
                return;
            }
            // Only .bmp files directly in scanTemp are read. With none found, the grid keeps
            // whatever it showed before.
            string[] files = System.IO.Directory.GetFiles(Application.StartupPath + @"\scanTemp", "*.bmp", System.IO.SearchOption.TopDirectoryOnly);
            if (files.Length > 0)
            {
                foreach (string f in files)
                {
                    QRCodeHelper qrCodeHelper = new QRCodeHelper();
                    string decoderQR = qrCodeHelper.Decoder(f);

                    // For example, decoded text "a,b,C,N,A,D,S,x" splits into 8 parts and passes
                    // the length check. Indexes 2 to 6 then fill the code, number, amount, date
                    // and spot code. Text with 7 or fewer parts adds no row.
                    string[] decoderQRArray = decoderQR.Split(new char[] { ',' });
                    try
                    {
                        if (decoderQRArray.Length > 7)//长度大于7 说明为发票信息
                        {
                            InvoiceModel invoice = new InvoiceModel();
                            invoice.invoiceCode = decoderQRArray[2];
                            invoice.invoiceNum = decoderQRArray[3];
                            invoice.invoiceAmount = decoderQRArray[4];
                            invoice.invoiceOpenDate = decoderQRArray[5];
                            invoice.invoiceSpotCode = decoderQRArray[6];
                            invoice.invoiceType = invoice.getInvoiceType();

                            // The invoice is stored before it is added to the grid list, so a row
                            // whose InsertRecord throws is not shown. The empty catch lets the
                            // loop go on to the next file.
                            //发票入库
                            invoice.InsertRecord();
                            invoiceModels.Add(invoice);
                        }
                    }
                    catch (Exception)
                    {
                    }                    
                }
                // Replacing the DataSource drops rows from earlier clicks, so the grid shows only
                // this run's invoices.
                this.gridControl1.DataSource = invoiceModels;
            }            
        }

        private void sbOCR_Click(object sender, EventArgs e)
        {
        }
        
    }
}
