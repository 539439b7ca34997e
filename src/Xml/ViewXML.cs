/*
 * Read-only, unwrapped text window for a template's XML. Assigning SetFilePath reads the whole
 * file into the box at once, so a missing file throws at that point.
 */
using System.IO;
using System.Windows.Forms;

namespace XPrintLib.Xml
{
    /// <summary>
    /// 查看模板XML代码
    /// </summary>
    public class ViewXML : Form
    {
        private TextBox tb_Xml;

        /// <summary>
        /// 要查看的XML文件路径
        /// </summary>
        public string SetFilePath
        {
            set { tb_Xml.Text = File.ReadAllText(value); }
        }

        public ViewXML()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.tb_Xml = new TextBox();
            this.SuspendLayout();
            // 
            // tb_Xml
            // 
            this.tb_Xml.Dock = DockStyle.Fill;
            this.tb_Xml.Multiline = true;
            this.tb_Xml.Name = "tb_Xml";
            this.tb_Xml.ReadOnly = true;
            this.tb_Xml.ScrollBars = ScrollBars.Both;
            this.tb_Xml.WordWrap = false;
            // 
            // ViewXML
            // 
            this.ClientSize = new System.Drawing.Size(600, 420);
            this.Controls.Add(this.tb_Xml);
            this.MinimizeBox = false;
            this.Name = "ViewXML";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "模板代码";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
