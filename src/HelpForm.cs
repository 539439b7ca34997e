/*
 * Read-only window showing the fixed guide to template settings, with vertical scrolling.
 */
using System.Windows.Forms;

namespace PrintClass
{
    /// <summary>
    /// 模板设置说明
    /// </summary>
    public class HelpForm : Form
    {
        private TextBox tb_Help;

        public HelpForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.tb_Help = new TextBox();
            this.SuspendLayout();
            // 
            // tb_Help
            // 
            this.tb_Help.Dock = DockStyle.Fill;
            this.tb_Help.Multiline = true;
            this.tb_Help.Name = "tb_Help";
            this.tb_Help.ReadOnly = true;
            this.tb_Help.ScrollBars = ScrollBars.Vertical;
            this.tb_Help.Text = string.Join("\r\n", new string[] {
                "打印模板设置说明",
                "",
                "一、纸张菜单",
                "在纸张上单击鼠标右键, 弹出菜单: 添加新标签、打开模板、创建新模板、锁定标签大小、隐藏/显示标签边框、删除标签、查看模板代码.",
                "先用\"创建新模板\"或\"打开模板...\"开始, 之后才能\"添加新标签\".",
                "",
                "二、标签",
                "添加新标签时输入标签名称和显示值, 名称不能为空, 也不能与纸张上已有的标签重名.",
                "单击标签将其选中(变为黄色), 在右边的属性窗口中修改显示值、名称、宽度、高度(厘米)和坐标(像素).",
                "",
                "三、鼠标和键盘",
                "在标签中间按住鼠标左键拖动可移动标签, 在标签边缘拖动可改变大小; \"锁定标签大小\"后只能移动.",
                "选中标签后, 方向键每次移动 1 像素, 按住 Ctrl 每次移动 10 像素, Delete 键删除标签.",
                "在纸张空白处按住鼠标左键拖出一个矩形, 松开后矩形内的标签变为黄色.",
                "",
                "四、纸张和背景图",
                "单击纸张空白处, 在属性窗口中设置纸张宽度和高度(厘米).",
                "纸张上至少有两个标签时, 可在属性\"纸张背景图\"中选择扫描的单据图片, 在背景图编辑窗口中移动、缩放图片使其与标签对齐, 然后\"应用图片到纸张\". 背景图只用于定位标签, 不会被打印.",
                "",
                "五、保存、打开和打印",
                "\"保存\": 新模板先输入模板名称; 已打开的模板直接按原名称保存.",
                "\"打开模板...\": 从已保存的模板中选择一个, 恢复纸张大小、标签和背景图.",
                "\"打印测试\": 在默认打印机上按纸张大小打印各标签的显示值."
            });
            // 
            // HelpForm
            // 
            this.ClientSize = new System.Drawing.Size(520, 420);
            this.Controls.Add(this.tb_Help);
            this.MinimizeBox = false;
            this.Name = "HelpForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "模板设置说明";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
