/*
 * Dialog for a new template's name. OK closes it with DialogResult OK only when the trimmed name
 * is not empty; otherwise it warns and stays open. Cancel or Esc closes it with Cancel. ModalName
 * gives the trimmed text.
 */
using System;
using System.Windows.Forms;

namespace PrintClass.Xml
{
    /// <summary>
    /// 输入新模板的名称
    /// </summary>
    public class EnterXmlName : Form
    {
        private Label lb_Name;
        private TextBox tb_Name;
        private Button bt_OK;
        private Button bt_Cancel;

        /// <summary>
        /// 输入的模板名称
        /// </summary>
        public string ModalName { get { return tb_Name.Text.Trim(); } }

        public EnterXmlName()
        {
            InitializeComponent();
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            if (ModalName == string.Empty)
            {
                MessageBox.Show("请输入模板名称.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lb_Name = new Label();
            this.tb_Name = new TextBox();
            this.bt_OK = new Button();
            this.bt_Cancel = new Button();
            this.SuspendLayout();
            // 
            // lb_Name
            // 
            this.lb_Name.Location = new System.Drawing.Point(12, 15);
            this.lb_Name.Size = new System.Drawing.Size(70, 21);
            this.lb_Name.Text = "模板名称:";
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(88, 12);
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(180, 21);
            this.tb_Name.TabIndex = 0;
            // 
            // bt_OK
            // 
            this.bt_OK.Location = new System.Drawing.Point(112, 48);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(75, 27);
            this.bt_OK.TabIndex = 1;
            this.bt_OK.Text = "确定(&O)";
            this.bt_OK.Click += new EventHandler(this.bt_OK_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.DialogResult = DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(193, 48);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(75, 27);
            this.bt_Cancel.TabIndex = 2;
            this.bt_Cancel.Text = "取消(&C)";
            // 
            // EnterXmlName
            // 
            this.AcceptButton = this.bt_OK;
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(284, 87);
            this.Controls.Add(this.lb_Name);
            this.Controls.Add(this.tb_Name);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterXmlName";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "保存模板";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
