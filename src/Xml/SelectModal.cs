/*
 * Dialog that lists the templates found as .xml files in SaveTarPath, sorted, and shows their
 * names without the extension. On OK it reads the chosen template into SelectAModal: its name, its
 * XML text and, when a .jpg of the same name sits beside it, the picture bytes. SelectAModal stays
 * null unless the dialog closes with OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace XPrintLib.Xml
{
    /// <summary>
    /// 从模板文件夹中选择一个已保存的模板
    /// </summary>
    public class SelectModal : Form
    {
        private ListBox lb_Modals;
        private Button bt_OK;
        private Button bt_Cancel;

        /// <summary>
        /// 使用软件的权限
        /// </summary>
        public string PopedomString = string.Empty;
        /// <summary>
        /// 存储模板的文件夹
        /// </summary>
        public string SaveTarPath = string.Empty;
        /// <summary>
        /// 选中的模板
        /// </summary>
        public ModalObject SelectAModal = null;

        public SelectModal(bool flag)
        {
            InitializeComponent();
        }

        private void SelectModal_Load(object sender, EventArgs e)
        {
            // A missing folder leaves the list empty without an error.
            if (!Directory.Exists(SaveTarPath)) return;
            string[] files = Directory.GetFiles(SaveTarPath, "*.xml");
            Array.Sort(files);
            foreach (string file in files)
            {
                lb_Modals.Items.Add(Path.GetFileNameWithoutExtension(file));
            }
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            if (lb_Modals.SelectedItem == null)
            {
                MessageBox.Show("请先选择一个模板.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string name = lb_Modals.SelectedItem.ToString();
            string imgPath = Path.Combine(SaveTarPath, name + ".jpg");
            SelectAModal = new ModalObject();
            SelectAModal.PrintModalName = name;
            SelectAModal.XmlModal = File.ReadAllText(Path.Combine(SaveTarPath, name + ".xml"));
            // Without a picture file, BackImg is null.
            SelectAModal.BackImg = File.Exists(imgPath) ? File.ReadAllBytes(imgPath) : null;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lb_Modals = new ListBox();
            this.bt_OK = new Button();
            this.bt_Cancel = new Button();
            this.SuspendLayout();
            // 
            // lb_Modals
            // 
            this.lb_Modals.Location = new System.Drawing.Point(12, 12);
            this.lb_Modals.Name = "lb_Modals";
            this.lb_Modals.Size = new System.Drawing.Size(256, 184);
            this.lb_Modals.TabIndex = 0;
            // 
            // bt_OK
            // 
            this.bt_OK.Location = new System.Drawing.Point(112, 206);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(75, 27);
            this.bt_OK.TabIndex = 1;
            this.bt_OK.Text = "打开(&O)";
            this.bt_OK.Click += new EventHandler(this.bt_OK_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.DialogResult = DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(193, 206);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(75, 27);
            this.bt_Cancel.TabIndex = 2;
            this.bt_Cancel.Text = "取消(&C)";
            // 
            // SelectModal
            // 
            this.AcceptButton = this.bt_OK;
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(284, 245);
            this.Controls.Add(this.lb_Modals);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectModal";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "打开模板";
            this.Load += new EventHandler(this.SelectModal_Load);
            this.ResumeLayout(false);
        }
    }
}
