/*
 * Covers xfrmTest and the socket helpers it relies on. The first test clicks sbScan to write one
 * bmp per page into scanTemp under the startup path, then sbDecoder to read those files into the
 * grid and the invoice table, and once more under a trigger that refuses inserts. The second test
 * removes the paper, so xfrmScan gives no rows and xfrmTest shows its no-scanner message. The last
 * checks what ServiceCommon.Start hands its callback after a Send that failed and after one that
 * reached the Server.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using MILELOR.DBEntity;
using MILELOR.MainFrame;
using MILELOR.Socket;
using MILELOR.ViewModel.Socket;
using Xunit;

namespace MILELOR.Tests
{
    public class TestFormTests
    {
        [Fact]
        public void ScanThenDecodeShowsAndStoresTheInvoices()
        {
            // Removes scanTemp, so the bmp count covers this scan only.
            string scanTemp = Application.StartupPath + @"\scanTemp";
            if (Directory.Exists(scanTemp))
                Directory.Delete(scanTemp, true);
            InvoiceModel.getAllDataList();
            Fixture.Sql("DELETE FROM invoice");
            Fixture.LayPaper(Fixture.Invoice("3100194130", "11111111"), RotateFlipType.RotateNoneFlipNone, null, RotateFlipType.RotateNoneFlipNone,
                Fixture.Invoice("031001900111", "22222222"), RotateFlipType.RotateNoneFlipNone);
            using (var form = new xfrmTest())
            {
                form.Show();
                // Decoding before any scan, with no scanTemp folder, must not throw.
                Fixture.Field<Button>(form, "sbDecoder").PerformClick();
                Fixture.Field<Button>(form, "sbScan").PerformClick();
                // One bmp per laid page, the blank one included.
                Assert.Equal(3, Directory.GetFiles(scanTemp, "*.bmp").Length);
                Fixture.Field<Button>(form, "sbDecoder").PerformClick();
                var rows = (IList<InvoiceModel>)Fixture.Field<GridControl>(form, "gridControl1").DataSource;
                // The blank page gives no invoice, so two numbers remain.
                Assert.Equal(new[] { "11111111", "22222222" }, rows.Select(r => r.invoiceNum).OrderBy(n => n));
                // The trigger aborts every insert into invoice; the next decode is expected to
                // show an empty grid. It is dropped in finally so later tests can insert.
                Fixture.Sql("CREATE TRIGGER refuse BEFORE INSERT ON invoice BEGIN SELECT RAISE(ABORT, 'refused'); END");
                try
                {
                    Fixture.Field<Button>(form, "sbDecoder").PerformClick();
                    Assert.Empty((IList<InvoiceModel>)Fixture.Field<GridControl>(form, "gridControl1").DataSource);
                }
                finally
                {
                    Fixture.Sql("DROP TRIGGER refuse");
                }
            }
            // Only the two rows from the second decode stay in the table.
            Assert.Equal(2, InvoiceModel.getAllDataList().Count);
        }

        [Fact]
        public void NoScannerScansNothingAndTheTestFormSaysSo()
        {
            Fixture.Login();
            Fixture.LayPaper(Fixture.Invoice("3100194130", "33333333"), RotateFlipType.RotateNoneFlipNone);
            // Paper is laid and then deleted, so no paper folder exists at all.
            Directory.Delete(Fixture.Paper, true);
            using (xfrmScan form = ScanTests.NewForm())
            {
                Assert.Empty(ScanTests.Scan(form));
            }
            using (var form = new xfrmTest())
            {
                form.Show();
                List<string> texts = Fixture.Dialogs(() => Fixture.Field<Button>(form, "sbScan").PerformClick());
                Assert.Equal("系统没有安装扫描仪或扫描仪没有正确连接!", Assert.Single(texts));
            }
        }

        [Fact]
        public void StartWaitsForTheSocketReply()
        {
            List<object> result = new List<object>();
            SocketCommon.BeforeSend(message => { }, exception => { });
            Fixture.Server.Stop();
            try
            {
                // Sends while the Server is stopped; the no-op handlers set by BeforeSend receive
                // the outcome.
                SocketCommon.Send(new FpdkRequestViewModel());
            }
            finally
            {
                Fixture.Server.Start(18081, 18082);
            }
            ServiceCommon.Start<object>(list => result = list);
            // result began as a new list, so being null here shows Start called the callback with
            // null.
            Assert.Null(result);
            SocketCommon.Init();
            SocketCommon.Send(new FpdkRequestViewModel());
            ServiceCommon.Start<object>(list => result = list);
            // After Init and a Send that reaches the Server, the callback gets an empty list.
            Assert.Empty(result);
        }
    }
}
