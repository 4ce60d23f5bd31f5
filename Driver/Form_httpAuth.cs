/*
 * The caller shows the dialog modally, then reads the typed name and password through GetMsgname
 * and GetMsgpass. Enter acts as OK and Esc acts as Cancel.
 */
using System;
using System.Windows.Forms;

namespace Driver
{
    /// <summary>
    /// Asks for the device's web login when the device answers 401. OK returns DialogResult.OK,
    /// Cancel returns DialogResult.Cancel.
    /// </summary>
    public class Form_httpAuth : Form
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label label_name;
        private Label label_pass;
        private TextBox textBox_name;
        private TextBox textBox_pass;
        private Button button_OK;
        private Button button_CANCEL;

        public Form_httpAuth()
        {
            InitializeComponent();
        }

        public String GetMsgname()
        {
            return textBox_name.Text;
        }

        /// <summary>
        /// Returns the text as typed, because UseSystemPasswordChar only masks what is displayed.
        /// </summary>
        public String GetMsgpass()
        {
            return textBox_pass.Text;
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label_name = new System.Windows.Forms.Label();
            this.label_pass = new System.Windows.Forms.Label();
            this.textBox_name = new System.Windows.Forms.TextBox();
            this.textBox_pass = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_CANCEL = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel1.Controls.Add(this.label_name, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBox_name, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label_pass, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBox_pass, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.button_OK, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.button_CANCEL, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
            // 
            // label_name
            // 
            this.label_name.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_name.AutoSize = true;
            this.label_name.Text = "User Name";
            // 
            // label_pass
            // 
            this.label_pass.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_pass.AutoSize = true;
            this.label_pass.Text = "Password";
            // 
            // textBox_name
            // 
            this.textBox_name.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // textBox_pass
            // 
            this.textBox_pass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_pass.UseSystemPasswordChar = true;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Text = "OK";
            // 
            // button_CANCEL
            // 
            this.button_CANCEL.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_CANCEL.Text = "Cancel";
            // 
            // Form_httpAuth
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_CANCEL;
            this.ClientSize = new System.Drawing.Size(300, 100);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_httpAuth";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
