/*
 * Drives the scan form end to end: a test lays paper through Fixture, NewForm shows an xfrmScan,
 * Scan clicks btnScan and waits for the form's workers, then reads the invoices back from the
 * grid. Most tests log in first, since rows carry the logged-in account as scaner and deduction
 * replies come from the Server. Random invoice numbers keep one run's invoices apart from numbers
 * sent earlier, which a repeated scan reports as refused. The remaining tests cover rotation
 * boxes, blank or short codes, a stopped Server, closing the form, and the type chosen from an
 * invoice code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using MILELOR.DBEntity;
using MILELOR.MainFrame;
using Xunit;

namespace MILELOR.Tests
{
    public class ScanTests
    {
        private static readonly Random random = new Random();

        private static string NewNumber()
        {
            // Eight-digit number from 10000000 up to, but not including, 99999999.
            return random.Next(10000000, 99999999).ToString();
        }

        /// <summary>Clicks 扫描 and waits until the pages are read; gives the grid's invoices.</summary>
        internal static List<InvoiceModel> Scan(xfrmScan form)
        {
            // Deletes files starting with FpImages in the base directory before the new scan.
            foreach (string old in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "FpImages*"))
                File.Delete(old);
            var button = Fixture.Field<Button>(form, "btnScan");
            var reader = Fixture.Field<System.ComponentModel.BackgroundWorker>(form, "bgwReader");
            // Clears the Tag, so the wait cannot end on the "Finished" left by the previous scan.
            button.Tag = null;
            button.PerformClick();
            // The Tag alone is not enough; the reader worker must also be idle before the grid is
            // read.
            Fixture.Pump(() => "Finished".Equals(button.Tag) && !reader.IsBusy);
            // Gives pending messages one more pass before the grid is read.
            Application.DoEvents();
            var view = Fixture.Field<GridView>(form, "gridView1");
            var grid = Fixture.Field<DevExpress.XtraGrid.GridControl>(form, "gridControl1");
            return Enumerable.Range(0, grid.Rows.Count).Select(i => (InvoiceModel)view.GetRow(i)).ToList();
        }

        internal static xfrmScan NewForm()
        {
            // A BackgroundWorker takes the current SynchronizationContext when started; with the
            // WinForms one installed, its completion events come back to this thread and run while
            // Pump calls DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            SocketCommon.Init();
            var form = new xfrmScan();
            form.Show();
            return form;
        }

        [Fact]
        public void ScanShowsEachInvoiceWithTheDeductionReply()
        {
            Fixture.Login();
            string first = NewNumber(), second = NewNumber();
            Fixture.LayPaper(Fixture.Invoice("3100194130", first), RotateFlipType.RotateNoneFlipNone, Fixture.Invoice("031001900111", second), RotateFlipType.RotateNoneFlipNone);
            using (xfrmScan form = NewForm())
            {
                // Sorted by code, so the checks do not depend on the order the pages were read.
                List<InvoiceModel> rows = Scan(form).OrderBy(r => r.invoiceCode).ToList();
                Assert.Equal(new[] { "031001900111", "3100194130" }, rows.Select(r => r.invoiceCode));
                Assert.Equal(new[] { second, first }, rows.Select(r => r.invoiceNum));
                Assert.Equal(new[] { "电子普通发票", "专用发票" }, rows.Select(r => r.invoiceType));
                Assert.All(rows, r => Assert.Equal("抵扣成功", r.errorMsg));
                Assert.All(rows, r => Assert.Equal("admin", r.scaner));
                // Scanning the same paper again, every row's message reports the invoice as
                // already deducted.
                Assert.All(Scan(form), r => Assert.Contains("不能重复抵扣", r.errorMsg));
            }
        }

        [Fact]
        public void ScanWhilePagesAreReadWaitsForTheReader()
        {
            Fixture.Login();
            Fixture.LayPaper(Fixture.Invoice("3100194130", NewNumber()), RotateFlipType.RotateNoneFlipNone, Fixture.Invoice("3100194130", NewNumber()), RotateFlipType.RotateNoneFlipNone,
                Fixture.Invoice("3100194130", NewNumber()), RotateFlipType.RotateNoneFlipNone);
            using (xfrmScan form = NewForm())
            {
                var button = Fixture.Field<Button>(form, "btnScan");
                var scanner = Fixture.Field<System.ComponentModel.BackgroundWorker>(form, "bgwScan");
                var reader = Fixture.Field<System.ComponentModel.BackgroundWorker>(form, "bgwReader");
                button.PerformClick();
                // Waits only for the Tag, not the reader, so the second click may come while pages
                // are still being read.
                Fixture.Pump(() => "Finished".Equals(button.Tag));
                // With the paper gone, the second scan finds no pages; it must open no dialog and
                // leave the three rows of the first scan.
                Directory.Delete(Fixture.Paper, true);
                List<string> texts = Fixture.Dialogs(() =>
                {
                    button.PerformClick();
                    Fixture.Pump(() => !scanner.IsBusy && !reader.IsBusy);
                });
                Assert.Empty(texts);
                Assert.Equal(3, Fixture.Field<DevExpress.XtraGrid.GridControl>(form, "gridControl1").Rows.Count);
            }
        }

        [Fact]
        public void DoubleClickOnARowShowsThatInvoice()
        {
            Fixture.Login();
            string first = NewNumber(), second = NewNumber();
            Fixture.LayPaper(Fixture.Invoice("3100194130", first), RotateFlipType.RotateNoneFlipNone, Fixture.Invoice("3100194130", second), RotateFlipType.RotateNoneFlipNone);
            using (xfrmScan form = NewForm())
            {
                Scan(form);
                var grid = Fixture.Field<DevExpress.XtraGrid.GridControl>(form, "gridControl1");
                // Moves the cursor into a cell of row 1, so the double click, raised through the
                // protected OnDoubleClick by reflection, lands on that row.
                Rectangle cell = grid.GetCellDisplayRectangle(1, 1, false);
                Cursor.Position = grid.PointToScreen(new Point(cell.X + 5, cell.Y + 5));
                string number = ((InvoiceModel)Fixture.Field<GridView>(form, "gridView1").GetRow(1)).invoiceNum;
                List<string> texts = Fixture.Dialogs(() => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty }));
                // Exactly one dialog is expected, and its text carries row 1's invoice number.
                Assert.Contains("发票号码：" + number, Assert.Single(texts));
            }
        }

        [Fact]
        public void RotationBoxesTurnThePageBack()
        {
            Fixture.Login();
            using (xfrmScan form = NewForm())
            {
                Fixture.LayPaper(Fixture.Invoice("3100194130", NewNumber()), RotateFlipType.Rotate270FlipNone);
                // A page turned 270° gives no row until chkRotate90 is checked.
                Assert.Empty(Scan(form));
                Fixture.Field<CheckBox>(form, "chkRotate90").Checked = true;
                Assert.Single(Scan(form));
                Fixture.Field<CheckBox>(form, "chkRotate90").Checked = false;
                Fixture.Field<CheckBox>(form, "chkRotate180").Checked = true;
                Fixture.LayPaper(Fixture.Invoice("3100194130", NewNumber()), RotateFlipType.Rotate180FlipNone);
                // The new paper has a single page turned 180°, yet the grid is expected to hold
                // two rows after this scan.
                Assert.Equal(2, Scan(form).Count);
            }
        }

        [Fact]
        public void PagesWithoutAnInvoiceGiveNoRow()
        {
            Fixture.Login();
            // A blank page, and a code with only three fields and no number; neither gives a row.
            Fixture.LayPaper(null, RotateFlipType.RotateNoneFlipNone, "01,04,3100194130", RotateFlipType.RotateNoneFlipNone);
            using (xfrmScan form = NewForm())
            {
                Assert.Empty(Scan(form));
            }
        }

        [Fact]
        public void SocketErrorShowsItsMessage()
        {
            Fixture.Login();
            Fixture.LayPaper(Fixture.Invoice("3100194130", NewNumber()), RotateFlipType.RotateNoneFlipNone);
            using (xfrmScan form = NewForm())
            {
                // A first scan with the Server running, then a second one after it stops.
                Scan(form);
                Fixture.Server.Stop();
                try
                {
                    List<InvoiceModel> rows = null;
                    List<string> texts = Fixture.Dialogs(() => rows = Scan(form));
                    // The second scan shows exactly one dialog with non-empty text, and its last
                    // row has no errorMsg.
                    Assert.NotEmpty(Assert.Single(texts));
                    Assert.Null(rows.Last().errorMsg);
                }
                finally
                {
                    Fixture.Server.Start(18081, 18082);
                }
            }
        }

        [Fact]
        public void ClosingMovesStoredInvoicesToTheListTable()
        {
            InvoiceModel.getAllDataList();
            // Empties both tables, so the counts checked after closing are exact.
            Fixture.Sql("DELETE FROM invoice; DELETE FROM invoice_list");
            new InvoiceModel { invoiceCode = "3100194130", invoiceNum = "1" }.InsertRecord();
            new InvoiceModel { invoiceCode = "3100194130", invoiceNum = "2", checkStatus = true }.InsertRecord();
            using (xfrmScan form = NewForm())
            {
                // Closing through btnBack must leave invoice empty and put both records in
                // invoice_list, with checkStatus true stored as 1.
                Fixture.Field<Button>(form, "btnBack").PerformClick();
            }
            Assert.Empty(InvoiceModel.getAllDataList());
            Assert.Equal(2L, Fixture.Sql("SELECT COUNT(*) FROM invoice_list WHERE invoiceCode = '3100194130'"));
            Assert.Equal("2", Fixture.Sql("SELECT invoiceNum FROM invoice_list WHERE checkStatus = 1"));
        }

        [Fact]
        public void InvoiceTypeFollowsTheCode()
        {
            // Code to expected type; codes that match no rule, including a five-character one,
            // give an empty string.
            var types = new Dictionary<string, string>
            {
                { "3100194130", "专用发票" }, { "3100194530", "专用发票" }, { "3100194330", "普通发票" }, { "3100194630", "普通发票" },
                { "3100194230", "货物运输业专用发票" }, { "3100194730", "货物运输业专用发票" }, { "3100194930", "" },
                { "131001920004", "机动车销售统一发票" }, { "031001920011", "电子普通发票" }, { "131001900004", "普通发票" },
                { "031001900005", "普通发票" }, { "031001900006", "卷式普通发票" }, { "031001900007", "卷式普通发票" },
                { "031001900012", "通行费电子普通发票" }, { "031001900099", "" }, { "12345", "" }
            };
            foreach (var type in types)
                Assert.Equal(type.Value, new InvoiceModel { invoiceCode = type.Key }.getInvoiceType());
        }
    }
}
