/*
 * Builds a borderless form whose top strip is a 40-pixel orange panel holding a white,
 * left-aligned title label and a flat close button docked right. The title property keeps the
 * label and the form's own Text in step. The button's click goes to the virtual frmClose, which is
 * empty here, so the button does nothing until a derived form overrides it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace MILELOR.MainFrame
{
    /// <summary>
    /// A form without the system frame: its own 40-pixel title bar shows the title, and its close
    /// button calls frmClose.
    /// </summary>
    public class BaseForm : XtraForm
    {
        private readonly Panel pnlTitle;

        private readonly Label lblTitle;

        private readonly Button btnClose;

        public BaseForm()
        {
            this.pnlTitle = new Panel();
            this.lblTitle = new Label();
            this.btnClose = new Button();
            // Layout is held off while the controls are set up and is resumed at the end without
            // forcing an immediate layout pass.
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = Color.FromArgb(255, 102, 0);
            this.pnlTitle.Controls.Add(this.btnClose);
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Dock = DockStyle.Top;
            this.pnlTitle.Name = "pnlTitle";
            // Docking to the top makes the width follow the form, so only the 40-pixel height
            // counts.
            this.pnlTitle.Size = new Size(800, 40);
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = DockStyle.Fill;
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new Padding(10, 0, 0, 0);
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.Dock = DockStyle.Right;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.ForeColor = Color.White;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(40, 40);
            this.btnClose.Text = "×";
            this.btnClose.Click += new EventHandler(this.frmClose);
            // 
            // BaseForm
            // 
            this.Controls.Add(this.pnlTitle);
            // With no system frame, the panel's button is the only close control shown.
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "BaseForm";
            this.pnlTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public string title
        {
            get { return this.lblTitle.Text; }
            // Writing Text as well keeps the form's own caption the same as the bar; reading goes
            // to the label only.
            set { this.lblTitle.Text = value; this.Text = value; }
        }

        /// <summary>
        /// What the title bar's close button does; a form that closes overrides it.
        /// </summary>
        public virtual void frmClose(object sender, EventArgs e)
        {
        }
    }
}
