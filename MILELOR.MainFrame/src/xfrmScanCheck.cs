/*
 * Shows one invoice in a fixed-layout modal dialog. The constructor copies the page image at the
 * model's imagePath, when there is one, into a zoomed picture box and writes seven invoice fields,
 * one per line, into a label. Dispose frees that image copy before the form's own disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MILELOR.DBEntity;

namespace MILELOR.MainFrame
{
    /// <summary>
    /// Shows a scanned invoice: its page image and its fields.
    /// </summary>
    public class xfrmScanCheck : DevExpress.XtraEditors.XtraForm
    {
        private System.Windows.Forms.PictureBox picInvoice;
        private System.Windows.Forms.Label lblInvoice;
        private DevExpress.XtraEditors.SimpleButton sbOK;

        public xfrmScanCheck(InvoiceModel invoice)
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(invoice.imagePath))
            {
                // GDI+ keeps a file open while a Bitmap loaded from it lives, so the page is
                // copied and the loaded one disposed, which leaves the file free.
                using (var page = new Bitmap(invoice.imagePath))
                {
                    this.picInvoice.Image = new Bitmap(page);
                }
            }
            this.lblInvoice.Text = string.Format("发票代码：{0}\n发票号码：{1}\n发票类型：{2}\n金额：{3}\n开票日期：{4}\n校验码：{5}\n抵扣状态：{6}",
                invoice.invoiceCode, invoice.invoiceNum, invoice.invoiceType, invoice.invoiceAmount, invoice.invoiceOpenDate, invoice.invoiceSpotCode, invoice.errorMsg);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.picInvoice.Image != null)
            {
                this.picInvoice.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.picInvoice = new System.Windows.Forms.PictureBox();
            this.lblInvoice = new System.Windows.Forms.Label();
            this.sbOK = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.picInvoice)).BeginInit();
            this.SuspendLayout();
            // 
            // picInvoice
            // 
            this.picInvoice.Location = new System.Drawing.Point(12, 12);
            this.picInvoice.Name = "picInvoice";
            this.picInvoice.Size = new System.Drawing.Size(420, 594);
            this.picInvoice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picInvoice.TabStop = false;
            // 
            // lblInvoice
            // 
            this.lblInvoice.Location = new System.Drawing.Point(450, 12);
            this.lblInvoice.Name = "lblInvoice";
            this.lblInvoice.Size = new System.Drawing.Size(300, 200);
            // 
            // sbOK
            // 
            this.sbOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.sbOK.Location = new System.Drawing.Point(450, 570);
            this.sbOK.Name = "sbOK";
            this.sbOK.Size = new System.Drawing.Size(120, 36);
            this.sbOK.Text = "确定";
            // 
            // xfrmScanCheck
            // 
            this.AcceptButton = this.sbOK;
            this.ClientSize = new System.Drawing.Size(770, 620);
            this.Controls.Add(this.sbOK);
            this.Controls.Add(this.lblInvoice);
            this.Controls.Add(this.picInvoice);
            this.Name = "xfrmScanCheck";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "发票查看";
            ((System.ComponentModel.ISupportInitialize)(this.picInvoice)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
