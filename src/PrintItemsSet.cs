/*
 * A form for designing print templates. A label container (the paper area) sits beside a property
 * grid. Selecting a label or the paper loads that object's Tag into the grid for editing. After a
 * label is selected, a text box takes focus and turns arrow keys into moves and Delete into
 * removal of the current label. Save, test print and preview all hand the container to
 * SaveToXml.Analyze, which returns an XML file path, or an empty string to stop. Opening a stored
 * template rebuilds the paper size, labels and background image from the chosen record. The
 * container's LabelContainerTag is the state shared by every handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using XPrintLib.Xml;
using XPrintLib.PrintCore;


namespace XPrintLib
{
    /// <summary>
    /// PrintItemsSet 的摘要说明。
    /// </summary>
    public class PrintItemsSet : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button bt_SaveModal;
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        /// <summary>
        /// The paper area; its Tag holds the LabelContainerTag that the handlers below cast and
        /// read or write.
        /// </summary>
        private XPrintLib.Controls.LabelContainer.LabelContainer labelContainer1;
        private System.Windows.Forms.Button bt_ToPrint;
        /// <summary>
        /// Receives keyboard input for the selected label. It is enabled and focused on label
        /// selection and disabled when the paper is clicked.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        /// <summary>
        /// Shows the current template name; an empty name makes the next save ask for a new one.
        /// </summary>
        private System.Windows.Forms.Label lb_MadalName;
        private System.Windows.Forms.Button bt_PrintView;

        /// <summary>
        /// 设置要存储的路径（泛指文件夹）
        /// </summary>
        public string SaveTarPath
        {
            set { _saveTarPath = value; }
        }

        /// <summary>
        /// 设置使用软件的权限
        /// </summary>
        public string PopedomString
        {
            // Passed on to SelectModal when a stored template is opened.
            set { _PopedomString = value; }
        }
        private string _saveTarPath = String.Empty;
        private string _PopedomString = String.Empty;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PrintItemsSet()
        {
            // Must run first, because it creates labelContainer1 and assigns its Tag; the casts
            // below would fail on a null Tag otherwise.
            InitializeComponent();
            //储存源业纸的Panel给容器属性
            ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).TopPanel_1 = labelContainer1.TopPanel1;

            //给予标签的默认尺寸
            ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).Width = 23;
            ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).Height = 13.98;
        }

        /// <summary>
        /// 打印测试
        /// </summary>
        private void bt_ToPrint_Click(object sender, System.EventArgs e)
        {
            SaveToXml xml = new SaveToXml();
            xml.LabelContainer_ = labelContainer1;

            // The empty argument means no template name is given; an empty returned path makes the
            // handler return without printing.
            string XMLConfigPath = xml.Analyze("");
            if (XMLConfigPath == String.Empty) return;

            XmlDocument xmldoc = new XmlDocument();
            // The generated file is read back, and its XML text (not the path) is what XmlPrint
            // receives.
            xmldoc.Load(XMLConfigPath);

            XmlPrint p = new XmlPrint();
            p.XmlFile = xmldoc.InnerXml;
            p.Print();



        }


        /// <summary>
        /// Same path as the test print but ends in PrintView; the designer sets this button's
        /// Visible to false.
        /// </summary>
        private void bt_PrintView_Click(object sender, EventArgs e)
        {
            SaveToXml xml = new SaveToXml();
            xml.LabelContainer_ = labelContainer1;

            string XMLConfigPath = xml.Analyze("");
            if (XMLConfigPath == String.Empty) return;

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(XMLConfigPath);

            XmlPrint p = new XmlPrint();
            p.XmlFile = xmldoc.InnerXml;
            p.PrintView();
        }

        /// <summary>
        /// 新建模板
        /// </summary>
        private void labelContainer1_CreateNewMadal(object sender, System.EventArgs e)
        {
            // Asks about saving only when the paper already has labels. The save handler ignores
            // its null arguments; when it saved nothing (name dialog cancelled or name taken), the
            // template still has no name and the paper is kept.
            if (labelContainer1.TopPanel1.Controls.Count > 0)
            {
                if (MessageBox.Show("当前打印模板还未保存,　是否保存 ?", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                {
                    bt_SaveModal_Click(null, null);
                    if (lb_MadalName.Text.Trim() == string.Empty) return;
                }
            }
            // Both the panel's image and the tag's copy are cleared, so no old background survives
            // into the new template.
            labelContainer1.TopPanel1.Controls.Clear();
            labelContainer1.TopPanel1.BackgroundImage = null;
            ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).BackGroundImage = null;

            // The third and fourth arguments are Y then X, as in the open handler's import: both
            // starter labels sit at X 148, at Y 59 and 139, with width and height 0.
            labelContainer1.AddNewLabel("Label1", "标签1", 59, 148, 0.00, 0.00);
            labelContainer1.AddNewLabel("Label2", "标签2", 139, 148, 0.00, 0.00);

            // Keeps LabelNum equal to the number of labels, as the open handler does after
            // importing.
            labelContainer1.LabelNum = 2;

            // Clearing the name makes the next save go through the name dialog as a new template.
            lb_MadalName.Text = string.Empty;

            labelContainer1.AddLabelEnabled(true);
        }


        /// <summary>
        /// 打开Xml文件
        /// </summary>
        private void labelContainer1_OpenXmlFile(object sender, System.EventArgs e)
        {
            XmlDocument xml = new XmlDocument();

            SelectModal selectModal = new SelectModal(true);
            selectModal.PopedomString = _PopedomString;
            selectModal.SaveTarPath = _saveTarPath;

            if (selectModal.ShowDialog() == DialogResult.OK)
            {
                // Parses the stored XML text; malformed text throws here before anything on the
                // paper is cleared.
                xml.LoadXml(selectModal.SelectAModal.XmlModal);

                if (xml != null)
                {
                    lb_MadalName.Text = selectModal.SelectAModal.PrintModalName;
                    labelContainer1.TopPanel1.Controls.Clear();
                    labelContainer1.TopPanel1.BackgroundImage = null;
                    ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).BackGroundImage = null;

                    ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).Width = Convert.ToDouble(xml["Setup"]["PaperSetup"]["Width"].Attributes["width"].InnerText);
                    ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).Height = Convert.ToDouble(xml["Setup"]["PaperSetup"]["Height"].Attributes["height"].InnerText);

                    #region 导入Label
                    // Each child of Setup/LabelSetup becomes one label, named after the element
                    // and read from its Text, PointY, PointX, Width and Height attributes. A
                    // missing attribute throws NullReferenceException partway through, leaving the
                    // labels added so far.
                    foreach (XmlNode node in xml["Setup"]["LabelSetup"].ChildNodes)
                    {
                        labelContainer1.AddNewLabel(node.Name, node.Attributes["Text"].InnerText, Convert.ToInt32(node.Attributes["PointY"].InnerText), Convert.ToInt32(node.Attributes["PointX"].InnerText), Convert.ToDouble(node.Attributes["Width"].InnerText), Convert.ToDouble(node.Attributes["Height"].InnerText));
                    }
                    #endregion

                    ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).OpenStyle = false;
                    ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).TopPanel_1 = labelContainer1.TopPanel1;

                    #region 导入图片
                    // The background is stored as bytes. The MemoryStream is left open because an
                    // Image from Image.FromStream needs its stream for as long as the image is
                    // used.
                    if (selectModal.SelectAModal.BackImg != null)
                    {
                        MemoryStream imgStream = new MemoryStream(selectModal.SelectAModal.BackImg);
                        Image img = Image.FromStream(imgStream);
                        ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).BackGroundImage = img;
                    }
                    #endregion

                    // Resets the label counter to the number of imported labels.
                    labelContainer1.LabelNum = labelContainer1.TopPanel1.Controls.Count;
                    ((XPrintLib.Controls.LabelContainer.LabelContainerTag)(labelContainer1.Tag)).OpenStyle = true;
                    labelContainer1.AddLabelEnabled(true);
                }
            }
        }


        /// <summary>
        /// 保存标签
        /// </summary>
        private void bt_SaveModal_Click(object sender, System.EventArgs e)
        {
            SaveToXml xml = new SaveToXml();
            xml.LabelContainer_ = labelContainer1;
            xml.SaveTarPath = _saveTarPath;

            string XMLConfigPath = string.Empty;

            // No name yet means a new template: ask for a name, then save with the true flag. The
            // label is set only when SaveXmlModal succeeds, so later saves go to the else branch
            // with false.
            if (lb_MadalName.Text.Trim() == string.Empty)
            {


                //弹出的虚框
                PrintClass.Xml.EnterXmlName inPut = new PrintClass.Xml.EnterXmlName();

                if (inPut.ShowDialog() == DialogResult.OK)
                {
                    XMLConfigPath = xml.Analyze(inPut.ModalName);
                    if (XMLConfigPath == String.Empty) return;

                    if (xml.SaveXmlModal(XMLConfigPath, inPut.ModalName, true))
                    {
                        lb_MadalName.Text = inPut.ModalName;
                    }
                }
            }
            else
            {
                // An existing template is saved again under its shown name; an empty path from
                // Analyze stops the save.
                XMLConfigPath = xml.Analyze(lb_MadalName.Text.Trim());
                if (XMLConfigPath == String.Empty) return;
                xml.SaveXmlModal(XMLConfigPath, lb_MadalName.Text, false);
            }
        }


        /// <summary>
        /// 退出
        /// </summary>
        private void bt_Exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 设置Label为当前标签,并把Label的类型传给LabelContainer.
        /// </summary>
        private void labelContainer1_SetCurLabel_CallPropertyGrid(Controls.PrintText ptText)
        {
            // The grid now edits the label's PrintTextTag. Focusing textBox1 routes the next keys
            // to textBox1_KeyDown.
            this.propertyGrid1.SelectedObject = ptText.Tag;
            // Re-reads the values when the same label is selected again after a move.
            this.propertyGrid1.Refresh();
            textBox1.Enabled = true;
            textBox1.Focus();
        }

        /// <summary>
        /// 设置源业纸为当前标签,并把源业纸的类型传给LabelContainer.
        /// </summary>
        private void labelContainer1_PaperMouseDown(object sender, System.EventArgs e)
        {
            // Selecting the paper puts the container's tag in the grid and disables the text box,
            // so arrow keys and Delete no longer act on a label.
            this.propertyGrid1.SelectedObject = labelContainer1.Tag;
            textBox1.Enabled = false;

            // The cast in the foreach expects every child of TopPanel1 to be a PrintText; any
            // other control type throws InvalidCastException.
            foreach (XPrintLib.Controls.PrintText pt in labelContainer1.TopPanel1.Controls)
            {
                pt.BackColor = Color.Transparent;
                pt.BringToFront();
            }
        }


        /// <summary>
        /// 方向键及Delete的赋值
        /// </summary>
        private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Step size in pixels: 1 normally, 10 with Ctrl held; for example, Ctrl+Up on a label
            // at Top 100 moves it to 90.
            int i = 1;
            if (e.Control)
                i = 10;

            Controls.PrintText pt;
            // Unlike KeyValue under Mono, KeyCode leaves Ctrl out.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // Relies on CurPrintText being set; the text box is only enabled after a label
                    // has been selected.
                    pt = labelContainer1.CurPrintText;
                    pt.Top = pt.Top - i;
                    break;
                case Keys.Down:
                    pt = labelContainer1.CurPrintText;
                    pt.Top = pt.Top + i;
                    break;
                case Keys.Left:
                    pt = labelContainer1.CurPrintText;
                    pt.Left = pt.Left - i;
                    break;
                case Keys.Right:
                    pt = labelContainer1.CurPrintText;
                    pt.Left = pt.Left + i;
                    break;
                case Keys.Delete:
                    labelContainer1.pop_DeleteLabel_Click(null, null);
                    break;
            }
            // After any arrow move, the container's mouse-up handling runs on the moved label with
            // null event args, so a keyboard nudge gets the same follow-up as releasing the mouse.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                labelContainer1.printText_LabelMouseUp(labelContainer1.CurPrintText, null);
            }
        }


        private void linkLabel1_Click(object sender, EventArgs e)
        {
            // Opens the help window modally, so the designer waits until it is closed.
            PrintClass.HelpForm HelpForm_obj = new PrintClass.HelpForm();
            HelpForm_obj.ShowDialog();
        }


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container before the base form disposes its
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintItemsSet));
            XPrintLib.Controls.LabelContainer.LabelContainerTag labelContainerTag1 = new XPrintLib.Controls.LabelContainer.LabelContainerTag();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.bt_SaveModal = new System.Windows.Forms.Button();
            this.bt_ToPrint = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.labelContainer1 = new XPrintLib.Controls.LabelContainer.LabelContainer();
            this.lb_MadalName = new System.Windows.Forms.Label();
            this.bt_PrintView = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid1.Location = new System.Drawing.Point(701, 12);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(236, 473);
            this.propertyGrid1.TabIndex = 6;
            // 
            // bt_Exit
            // 
            this.bt_Exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Exit.Image = global::XPrintLib.Properties.Resources.exit;
            this.bt_Exit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_Exit.Location = new System.Drawing.Point(816, 500);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(121, 39);
            this.bt_Exit.TabIndex = 4;
            this.bt_Exit.Text = "退出(&X)";
            this.bt_Exit.UseVisualStyleBackColor = true;
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // bt_SaveModal
            // 
            this.bt_SaveModal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_SaveModal.Image = global::XPrintLib.Properties.Resources.Saveas;
            this.bt_SaveModal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_SaveModal.Location = new System.Drawing.Point(689, 500);
            this.bt_SaveModal.Name = "bt_SaveModal";
            this.bt_SaveModal.Size = new System.Drawing.Size(121, 39);
            this.bt_SaveModal.TabIndex = 3;
            this.bt_SaveModal.Text = "保存(&S)";
            this.bt_SaveModal.UseVisualStyleBackColor = true;
            this.bt_SaveModal.Click += new System.EventHandler(this.bt_SaveModal_Click);
            // 
            // bt_ToPrint
            // 
            this.bt_ToPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_ToPrint.ForeColor = System.Drawing.Color.Red;
            this.bt_ToPrint.Image = global::XPrintLib.Properties.Resources.print1;
            this.bt_ToPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_ToPrint.Location = new System.Drawing.Point(562, 500);
            this.bt_ToPrint.Name = "bt_ToPrint";
            this.bt_ToPrint.Size = new System.Drawing.Size(121, 39);
            this.bt_ToPrint.TabIndex = 1;
            this.bt_ToPrint.Text = "打印测试(&P)";
            this.bt_ToPrint.UseVisualStyleBackColor = true;
            this.bt_ToPrint.Click += new System.EventHandler(this.bt_ToPrint_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(157, 417);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 21);
            this.textBox1.TabIndex = 8;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(12, 513);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(77, 12);
            this.linkLabel1.TabIndex = 10;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "模板设置说明";
            this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // labelContainer1
            // 
            this.labelContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelContainer1.AutoScroll = true;
            this.labelContainer1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.labelContainer1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("labelContainer1.BackgroundImage")));
            this.labelContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelContainer1.Location = new System.Drawing.Point(12, 12);
            this.labelContainer1.Name = "labelContainer1";
            this.labelContainer1.Size = new System.Drawing.Size(683, 473);
            this.labelContainer1.TabIndex = 7;
            labelContainerTag1.BackGroundImage = null;
            labelContainerTag1.Height = ((double)(0));
            labelContainerTag1.Width = ((double)(0));
            this.labelContainer1.Tag = labelContainerTag1;
            this.labelContainer1.CreateNewMadal += new System.EventHandler(this.labelContainer1_CreateNewMadal);
            this.labelContainer1.OpenXmlFile += new System.EventHandler(this.labelContainer1_OpenXmlFile);
            this.labelContainer1.SetCurLabel_CallPropertyGrid += new XPrintLib.Controls.LabelContainer.LabelContainer.SetCurLabelAndCallPropertyGridDelegate(this.labelContainer1_SetCurLabel_CallPropertyGrid);
            this.labelContainer1.PaperMouseDown += new System.EventHandler(this.labelContainer1_PaperMouseDown);
            // 
            // lb_MadalName
            // 
            this.lb_MadalName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lb_MadalName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lb_MadalName.Location = new System.Drawing.Point(140, 500);
            this.lb_MadalName.Name = "lb_MadalName";
            this.lb_MadalName.Size = new System.Drawing.Size(204, 36);
            this.lb_MadalName.TabIndex = 11;
            this.lb_MadalName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bt_PrintView
            // 
            this.bt_PrintView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_PrintView.Image = global::XPrintLib.Properties.Resources.print1;
            this.bt_PrintView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_PrintView.Location = new System.Drawing.Point(435, 500);
            this.bt_PrintView.Name = "bt_PrintView";
            this.bt_PrintView.Size = new System.Drawing.Size(121, 39);
            this.bt_PrintView.TabIndex = 12;
            this.bt_PrintView.Text = "打印预览(&V)";
            this.bt_PrintView.UseVisualStyleBackColor = true;
            this.bt_PrintView.Visible = false;
            this.bt_PrintView.Click += new System.EventHandler(this.bt_PrintView_Click);
            // 
            // PrintItemsSet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(949, 551);
            this.Controls.Add(this.bt_PrintView);
            this.Controls.Add(this.lb_MadalName);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.labelContainer1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.bt_SaveModal);
            this.Controls.Add(this.bt_ToPrint);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PrintItemsSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打印模板编辑软件";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
