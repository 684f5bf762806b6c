// Stand-in for the scanner's image administration ActiveX control (AdminLib, not here): the
// program only places it on a form.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxAdminLibCtl
{
    public class AxImgAdmin : Control, ISupportInitialize
    {
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
