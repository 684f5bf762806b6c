// Stand-in for DevExpress.XtraEditors (DevExpress is not served): the editors and message box
// that the program uses, built on plain Windows Forms controls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class SimpleButton : Button
    {
    }

    public class GroupControl : Panel, ISupportInitialize
    {
        public GroupControl()
        {
            Appearance = new AppearanceObject();
            ShowCaption = true;
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>
        /// Stored only: this stub draws no caption, while a DevExpress GroupControl shows its Text
        /// in a caption bar.
        /// </summary>
        public bool ShowCaption { get; set; }

        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default; }
            set { base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Appearance.BackColor takes effect only here, once; DevExpress applies appearance changes
        /// whenever they are made.
        /// </summary>
        public void EndInit()
        {
            if (Appearance.Options.UseBackColor)
                BackColor = Appearance.BackColor;
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new CheckEditProperties(this);
        }

        public CheckEditProperties Properties { get; private set; }
    }

    public class CheckEditProperties : ISupportInitialize
    {
        private readonly CheckEdit owner;

        public CheckEditProperties(CheckEdit owner)
        {
            this.owner = owner;
        }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// A modal box of the message and an OK button (the only button the program asks for).
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Buttons and icon are ignored here, unlike DevExpress, which shows the buttons and icon
        /// passed.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var form = new XtraForm())
            {
                var label = new Label { Name = "lblMessage", Text = text, Location = new Point(20, 20), MaximumSize = new Size(400, 0), AutoSize = true };
                var ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(20, 70) };
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                form.Controls.Add(label);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.Load += (s, e) => ok.Top = label.Bottom + 20;
                return form.ShowDialog();
            }
        }
    }
}
