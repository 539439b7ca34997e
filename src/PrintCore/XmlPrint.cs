using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;

namespace XPrintLib.PrintCore
{
    /// <summary>
    /// 按模板XML打印: 纸张大小(厘米)的一页, 各标签的显示值印在标签的位置上; 背景图不打印
    /// </summary>
    public class XmlPrint
    {
        /// <summary>
        /// 模板的XML文本
        /// </summary>
        public string XmlFile = string.Empty;
        private XmlDocument xml = new XmlDocument();

        /// <summary>
        /// 在默认打印机上打印
        /// </summary>
        public void Print()
        {
            CreateDocument().Print();
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        public void PrintView()
        {
            PrintPreviewDialog view = new PrintPreviewDialog();
            view.Document = CreateDocument();
            view.ShowDialog();
        }

        private PrintDocument CreateDocument()
        {
            xml.LoadXml(XmlFile);
            double width = Convert.ToDouble(xml["Setup"]["PaperSetup"]["Width"].Attributes["width"].InnerText);
            double height = Convert.ToDouble(xml["Setup"]["PaperSetup"]["Height"].Attributes["height"].InnerText);

            PrintDocument document = new PrintDocument();
            // PaperSize takes hundredths of an inch
            document.DefaultPageSettings.PaperSize = new PaperSize("Custom", (int)Math.Round(CmTo(width, 100)), (int)Math.Round(CmTo(height, 100)));
            document.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            document.PrintPage += new PrintPageEventHandler(document_PrintPage);
            return document;
        }

        /// <summary>
        /// 厘米换算为每英寸 unitsPerInch 份的单位
        /// </summary>
        private static float CmTo(double cm, double unitsPerInch)
        {
            return (float)(cm / 2.54 * unitsPerInch);
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The printer is drawn on in points: Mono prints in points whatever the page unit. The
            // preview keeps the default unit, a hundredth of an inch, which Mono's preview needs.
            double unitsPerInch = 100;
            if (!((PrintDocument)sender).PrintController.IsPreview)
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                unitsPerInch = 72;
            }
            using (Font font = new Font("宋体", 9F))
            {
                foreach (XmlNode node in xml["Setup"]["LabelSetup"].ChildNodes)
                {
                    // 坐标是设计器纸张上的像素, 每厘米 Tools.GetAbValue() 像素
                    RectangleF rect = new RectangleF(
                        CmTo(Convert.ToInt32(node.Attributes["PointX"].InnerText) / Tools.GetAbValue(), unitsPerInch),
                        CmTo(Convert.ToInt32(node.Attributes["PointY"].InnerText) / Tools.GetAbValue(), unitsPerInch),
                        CmTo(Convert.ToDouble(node.Attributes["Width"].InnerText), unitsPerInch),
                        CmTo(Convert.ToDouble(node.Attributes["Height"].InnerText), unitsPerInch));
                    e.Graphics.DrawString(node.Attributes["Text"].InnerText, font, Brushes.Black, rect);
                }
            }
        }
    }
}
