// Stand-in for the scanner's ActiveX control (ScanLib, a device that is not here). Its paper is
// the image files of the folder that the setting ScannerPaper names (relative to the program's
// folder); each scan writes every page, in name order, through the Image template.
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScanLibCtl;

namespace ScanLibCtl
{
    public enum ScanToConstants { miscTONetImage = 4 }

    public enum PageTypeConstants { miscA4 = 5 }

    public enum PageOptionConstants { miscPortrait = 0 }

    public enum FileTypeConstants { miscTIF = 1, miscBMP = 3 }
}

namespace AxScanLibCtl
{
    public class AxImgScan : Control, ISupportInitialize
    {
        /// <summary>What OpenScanner answers when no scanner is there.</summary>
        public const int NoScanner = 9219;

        public AxHost.State OcxState { get; set; }
        public ScanToConstants ScanTo { get; set; }
        /// <summary>Folder and file name of the pages; the name's * is the page number.</summary>
        public string Image { get; set; }
        public PageTypeConstants PageType { get; set; }
        public PageOptionConstants PageOption { get; set; }
        public FileTypeConstants FileType { get; set; }
        public bool ShowSetupBeforeScan { get; set; }
        public bool MultiPage { get; set; }

        private static string PaperFolder
        {
            get
            {
                string folder = ConfigurationManager.AppSettings["ScannerPaper"];
                return string.IsNullOrEmpty(folder) ? null : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            }
        }

        /// <summary>The one scanner there is is taken without asking.</summary>
        public int ShowSelectScanner()
        {
            return 0;
        }

        public int OpenScanner()
        {
            return ScannerAvailable() ? 0 : NoScanner;
        }

        public bool ScannerAvailable()
        {
            return PaperFolder != null && Directory.Exists(PaperFolder);
        }

        public int StartScan()
        {
            if (!ScannerAvailable())
                return NoScanner;
            int split = Image.LastIndexOfAny(new[] { '\\', '/' });
            string folder = Image.Substring(0, split);
            string name = Image.Substring(split + 1);
            Directory.CreateDirectory(folder);
            string[] pages = Directory.GetFiles(PaperFolder).OrderBy(f => f).ToArray();
            for (int i = 0; i < pages.Length; i++)
            {
                string file = Path.Combine(folder, name.Replace("*", (i + 1).ToString("D4")));
                using (var page = new Bitmap(pages[i]))
                {
                    if (FileType == FileTypeConstants.miscBMP)
                        page.Save(file + ".bmp", ImageFormat.Bmp);
                    else
                        page.Save(file + ".tif", ImageFormat.Tiff);
                }
            }
            return 0;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
