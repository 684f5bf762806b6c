/*
 * Scans pages into a temporary folder and turns each page into an invoice row that is checked
 * against a remote service. The scan button starts bgwScan, which clears scanTemp, drives the
 * scanner control and writes TIF pages there. Its completion handler always starts bgwReader,
 * which rotates each page and crops and decodes its QR code. It then reports each decoded invoice
 * back to the UI thread. That handler adds the row to the grid and sends a socket request, and
 * successEvent writes the reply message into the matching row's errorMsg column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MILELOR.Common;
using MILELOR.DBEntity;
using DevExpress.XtraEditors;
using MILELOR.Socket;
using MILELOR.ViewModel.Socket;

namespace MILELOR.MainFrame
{
    public partial class xfrmScan : BaseForm
    {
        //税款所属期
        private readonly string dateCircle = DateTime.Now.ToString("yyyyMM");

        public xfrmScan()
        {
            InitializeComponent();
            // Turns on WinForms' check for control access from threads other than the one that
            // created the control.
            CheckForIllegalCrossThreadCalls = true;
            //初始化View样式
            this.btnScan.BackColor = Color.FromArgb(255, 102, 0);
            this.btnBack.BackColor = Color.FromArgb(255, 102, 0);
            this.title = "扫描仪扫描";
        }
        public override void frmClose(object sender, EventArgs e)
        {
            base.frmClose(sender, e);
            this.Close();
        }
        private void sbScan_Click(object sender, EventArgs e)
        {
            // bgwReader is started from bgwScan's completion, so refusing while either is busy
            // keeps a scan and a read pass from overlapping.
            if (bgwScan.IsBusy || bgwReader.IsBusy)
            {
                return;
            }
            bgwScan.RunWorkerAsync();
        }

        private void bgwScan_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Old pages are removed first so the reader only sees this scan's output. Any
                // failure, such as a missing folder, is swallowed.
                string[] files = Directory.GetFiles(Application.StartupPath + "\\scanTemp", "*.*", System.IO.SearchOption.TopDirectoryOnly);
                for (int i = 0; i < files.Length; i++)
                {
                    File.Delete(files[i]);
                }
            }
            catch
            {
            }

            //扫描
            //选择扫描仪
            int rc = axImgScanCommon.ShowSelectScanner();
            // These return codes end the work with no Result, so the completion handler shows
            // nothing but still starts the reader.
            if (rc == 9233)
                return;
            //打开扫描仪
            rc = axImgScanCommon.OpenScanner();
            if (rc == 0)
            {
                if (!axImgScanCommon.ScannerAvailable())
                    return;
            }
            else
            {
                if (rc == 9219)
                    return;
            }
            axImgScanCommon.ScanTo = ScanLibCtl.ScanToConstants.miscTONetImage;
            // Pages are written into scanTemp as TIF, matching the "*.tif" filter bgwReader uses.
            axImgScanCommon.Image = Application.StartupPath + "\\scanTemp\\scan*";
            axImgScanCommon.PageType = ScanLibCtl.PageTypeConstants.miscA4;
            axImgScanCommon.PageOption = ScanLibCtl.PageOptionConstants.miscPortrait;
            axImgScanCommon.FileType = ScanLibCtl.FileTypeConstants.miscTIF;
            axImgScanCommon.ShowSetupBeforeScan = chkShowSetting.Checked;
            axImgScanCommon.MultiPage = true;
            try
            {
                rc = axImgScanCommon.StartScan();
                if (rc != 0)
                {
                    e.Result = "扫描仪错误，不能扫描!";
                }
            }
            catch
            {
                // A bool result is not a string, so the completion handler falls back to its
                // default error text.
                e.Result = false;
            }
        }

        private void bgwScan_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnScan.Tag = "Finished";
            // Only a non-null Result produces a message. A string is shown as is, and the false
            // set on an exception shows the default text.
            if (e.Error == null && e.Result != null)
            {
                XtraMessageBox.Show(e.Result as string ?? "扫描仪错误，不能扫描!");
            }
            // Runs after every scan, including cancelled or failed ones, and processes whatever
            // TIF files are in scanTemp.
            bgwReader.RunWorkerAsync();

        }

        private void bgwReader_DoWork(object sender, DoWorkEventArgs e)
        {
            // These counters are only incremented, and nothing in the method reads them.
            int nSuccessCnt = 0;
            int nErrorCnt = 0;
            String strImageExtPattern = "*.tif";
            string[] files = Directory.GetFiles(Application.StartupPath + "\\scanTemp", strImageExtPattern, SearchOption.TopDirectoryOnly);
            // Each file has its own try, so a failure on one page stores the exception in e.Result
            // and the loop continues. Only the last exception remains.
            foreach (var subFile in files)
            {
                try
                {
                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(subFile);
                    System.Drawing.Bitmap clonedBitMap = (System.Drawing.Bitmap)bitmap.Clone();
                    bitmap.Dispose();
                    bitmap = null;
                    //图片翻转
                    if (chkRotate90.Checked && !chkRotate180.Checked)
                    {
                        clonedBitMap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    else if (!chkRotate90.Checked && chkRotate180.Checked)
                    {
                        clonedBitMap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                    else if (chkRotate90.Checked && chkRotate180.Checked)
                    {
                        clonedBitMap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                    string parentPath = AppDomain.CurrentDomain.BaseDirectory + "FpImages";//获取项目启动目录
                    if (!Directory.Exists(parentPath))
                    {
                        Directory.CreateDirectory(parentPath);
                    }
                    //获取时间戳，保证每次文件不重名
                    var fileShortName = DateTime.Now.Ticks.ToString();
                    var fileShortExtensionName = ".tif";
                    clonedBitMap.Save(String.Format("{0}\\{1}{2}", parentPath, fileShortName, fileShortExtensionName), System.Drawing.Imaging.ImageFormat.Tiff);
                    //截取发票左上角的二维码区域
                    System.Drawing.Bitmap cleanBitMap = cutInvoiceImage(clonedBitMap);
                    cleanBitMap.Save(String.Format("{0}\\{1}Qrcode{2}", parentPath, fileShortName, fileShortExtensionName), System.Drawing.Imaging.ImageFormat.Tiff);
                    cleanBitMap.Dispose();
                    cleanBitMap = null;
                    clonedBitMap.Dispose();
                    clonedBitMap = null;
                    //截取发票的二维码
                    QRCodeHelper helper = new QRCodeHelper();
                    ImageHelper imgHelper = new ImageHelper();
                    System.Drawing.Bitmap qrcodeBitmap = new System.Drawing.Bitmap(String.Format("{0}\\{1}Qrcode{2}", parentPath, fileShortName, fileShortExtensionName));
                    var cropedImage = imgHelper.CropImage(qrcodeBitmap);
                    qrcodeBitmap.Dispose();
                    cropedImage.Save(String.Format("{0}\\{1}QrcodeCroped{2}", parentPath, fileShortName, fileShortExtensionName), System.Drawing.Imaging.ImageFormat.Tiff);
                    cropedImage.Dispose();
                    cropedImage = null;
                    //解码二维码，使用zxing
                    string decodedStr = helper.DecoderWithZxing(String.Format("{0}\\{1}QrcodeCroped{2}", parentPath, fileShortName, fileShortExtensionName));
                    // An empty decode counts as a failure and adds no row.
                    if (decodedStr == string.Empty)
                        nErrorCnt++;
                    else
                    {
                        nSuccessCnt++;
                        //生成model
                        InvoiceModel invoiceItem = genModelFromStr(decodedStr, String.Format("{0}\\{1}{2}", parentPath, fileShortName, fileShortExtensionName));
                        invoiceItem.scaner = CookieCommon.GetUserIdentity().Value;
                        // Passing the model as UserState hands it to bgwReader_ProgressChanged on
                        // the UI thread. The percentage value is unused.
                        bgwReader.ReportProgress(1, invoiceItem);
                    }
                }
                catch (Exception ex)
                {
                    e.Result = ex;

                }
            }

        }

        private void bgwReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the binding source and the grid can be changed here.
            InvoiceModel invoiceItem = (InvoiceModel)e.UserState;
            invoiceModelBindingSource.Add(invoiceItem);
            //调用抵扣接口
            var requestVM = CookieCommon.GetSocketRequestVM();
            // Handlers are registered before every send. The reply is matched to a row later
            // through the message's fpdm and fphm parameters.
            SocketCommon.BeforeSend(successEvent,errorEvent);
            SocketCommon.Send(new FpdkRequestViewModel { sh = requestVM.sh, dqbm = requestVM.dqbm, serverToken = requestVM.serverToken, fpdm = invoiceItem.invoiceCode, fphm = invoiceItem.invoiceNum,skssq = dateCircle});
        }

        private void bgwReader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        /// <summary>
        /// Cuts a fixed-proportion region from the upper left of the page.
        /// </summary>
        private Bitmap cutInvoiceImage(Bitmap mapSource)
        {
            //cut the image
            Double width = mapSource.Width;
            Double height = mapSource.Height;

            Rectangle rectangle = new Rectangle();

            // For a 2480 by 3508 image, x is 223.2, y is 70.16, w is 223.2 and h is 666.52.
            Double x = width * 0.09;
            Double y = height * 0.02;
            Double w = width * 0.09;
            Double h = height * 0.19;

            // Adds 1 to any value not divisible by 2, so the example w becomes 224.2 and h becomes
            // 667.52. The int casts then truncate to X 223, Y 70, Width 224, Height 667.
            if (w % 2 != 0)
                w++;
            if (h % 2 != 0)
                h++;

            rectangle.X = (int)(x);
            rectangle.Y = (int)(y);
            rectangle.Width = (int)(w);
            rectangle.Height = (int)(h);
            return mapSource.Clone(rectangle, mapSource.PixelFormat);
        }

        private InvoiceModel genModelFromStr(string content, string imgPath)
        {
            InvoiceModel invoiceItem = null;
            // Fields 2 to 6 are taken as code, number, amount, open date and check code. Fields 0
            // and 1 and anything past 6 are ignored.
            string[] fields = content.Split(',');
            try
            {
                if (fields.Length > 7)
                {
                    // A model is built only when there are at least eight fields. Otherwise null
                    // is returned.
                    invoiceItem = new InvoiceModel();
                    invoiceItem.invoiceCode = fields[2];
                    invoiceItem.invoiceNum = fields[3];
                    invoiceItem.invoiceAmount = fields[4];
                    invoiceItem.invoiceOpenDate = fields[5];
                    invoiceItem.invoiceSpotCode = fields[6];
                    invoiceItem.imagePath = imgPath;
                    // The type is derived by the model from the fields set above, so this line
                    // must stay after them.
                    invoiceItem.invoiceType = invoiceItem.getInvoiceType();
                    invoiceItem.authStatus = "未抵扣";
                }
            }
            catch { }
            return invoiceItem;
        }

        private void gridControl1_DoubleClick(object sender, EventArgs e)
        {
            // The screen mouse position is converted to grid coordinates so the hit test finds the
            // clicked row.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = gridView1.CalcHitInfo(((Control)sender).PointToClient(Control.MousePosition));
            if (info.InRow || info.InRowCell)
            {
                // Only non-negative row handles are used, so clicks on rows with a negative handle
                // open nothing.
                if (info != null && info.RowHandle >= 0)
                {
                    gridView1.SelectRow(info.RowHandle);
                    InvoiceModel invoice = gridView1.GetRow(gridView1.FocusedRowHandle) as InvoiceModel;
                    // Modal detail dialog for the chosen invoice, disposed when it closes.
                    using (xfrmScanCheck scanCheck = new xfrmScanCheck(invoice))
                    {
                        scanCheck.ShowDialog();
                    }
                }
            }

        }
        #region socket事件
        private void successEvent(TaskSocketMessage message)
        {
            var ret = SocketHelper.ResolveObjectResult<FpdkResultViewModel>(message.content);
            if (ret != null && ret.data != null)
            {
                // Every row whose code and number match the current request is updated, including
                // duplicates from rescanning the same invoice.
                foreach (InvoiceModel item in invoiceModelBindingSource.List)
                {
                    if (item.invoiceCode == SocketCommon.CurrentTaskSocketMessage.parameters["fpdm"] && item.invoiceNum == SocketCommon.CurrentTaskSocketMessage.parameters["fphm"])
                    {
                        // The reply message is written to errorMsg, which the grid shows in its
                        // last column.
                        item.errorMsg = ret.message;
                    }
                }
                //刷新
                gridView1.RefreshData();
            }
            
        }
        private void errorEvent(Exception exception)
        {
            // Reinitialises the socket layer before reporting the failure.
            SocketCommon.Init();
            XtraMessageBox.Show(exception.Message);
        }
        #endregion

        private void xfrmScan_FormClosed(object sender, FormClosedEventArgs e)
        {
            // On close, every stored record is moved to the list table first and then deleted, in
            // that order.
            List<InvoiceModel> list = InvoiceModel.getAllDataList();
            foreach (var item in list)
            {
                item.moveToListTable();
                item.delete();
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
