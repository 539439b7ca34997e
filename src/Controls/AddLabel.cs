/*
 * Dialog that asks for a new label's name and display text. SetLabel must be given the paper
 * first, because OK checks the trimmed name against the Name of every control on that panel. An
 * empty or taken name gives a warning and keeps the dialog open. Otherwise the dialog closes with
 * DialogResult OK, and the caller then reads LabelName and LabelText.
 */
using System;
using System.Windows.Forms;

namespace PrintClass.Controls
{
    /// <summary>
    /// 添加新标签: 输入标签名称和显示值
    /// </summary>
    public class AddLabel : Form
    {
        private Label lb_Name;
        private Label lb_Text;
        private TextBox tb_Name;
        private TextBox tb_Text;
        private Button bt_OK;
        private Button bt_Cancel;
        /// <summary>
        /// 纸张, 用于检查标签名称是否已经存在
        /// </summary>
        private Panel labelPanel = new Panel();

        public string LabelName { get { return tb_Name.Text.Trim(); } }
        /// <summary>
        /// Unlike LabelName, the display text is returned untrimmed, so leading and trailing spaces
        /// are kept.
        /// </summary>
        public string LabelText { get { return tb_Text.Text; } }

        public AddLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置要添加标签的纸张
        /// </summary>
        public void SetLabel(Panel panel)
        {
            this.labelPanel = panel;
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            if (LabelName == string.Empty)
            {
                MessageBox.Show("请输入标签名称.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            foreach (Control c in labelPanel.Controls)
            {
                // The == comparison is ordinal and case-sensitive, so "label1" is accepted while
                // "Label1" is on the paper.
                if (c.Name == LabelName)
                {
                    MessageBox.Show("名称已经存在, 请重新设置.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lb_Name = new Label();
            this.lb_Text = new Label();
            this.tb_Name = new TextBox();
            this.tb_Text = new TextBox();
            this.bt_OK = new Button();
            this.bt_Cancel = new Button();
            this.SuspendLayout();
            // 
            // lb_Name
            // 
            this.lb_Name.Location = new System.Drawing.Point(12, 15);
            this.lb_Name.Size = new System.Drawing.Size(70, 21);
            this.lb_Name.Text = "标签名称:";
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(88, 12);
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(180, 21);
            this.tb_Name.TabIndex = 0;
            // 
            // lb_Text
            // 
            this.lb_Text.Location = new System.Drawing.Point(12, 45);
            this.lb_Text.Size = new System.Drawing.Size(70, 21);
            this.lb_Text.Text = "标签显示值:";
            // 
            // tb_Text
            // 
            this.tb_Text.Location = new System.Drawing.Point(88, 42);
            this.tb_Text.Name = "tb_Text";
            this.tb_Text.Size = new System.Drawing.Size(180, 21);
            this.tb_Text.TabIndex = 1;
            // 
            // bt_OK
            // 
            this.bt_OK.Location = new System.Drawing.Point(112, 78);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(75, 27);
            this.bt_OK.TabIndex = 2;
            this.bt_OK.Text = "确定(&O)";
            this.bt_OK.Click += new EventHandler(this.bt_OK_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.DialogResult = DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(193, 78);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(75, 27);
            this.bt_Cancel.TabIndex = 3;
            this.bt_Cancel.Text = "取消(&C)";
            // 
            // AddLabel
            // 
            this.AcceptButton = this.bt_OK;
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(284, 117);
            this.Controls.Add(this.lb_Name);
            this.Controls.Add(this.tb_Name);
            this.Controls.Add(this.lb_Text);
            this.Controls.Add(this.tb_Text);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLabel";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "添加新标签";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
