/*
 * Turns the designer's paper into a template file and stores it. Analyze writes the paper size and
 * one element per label into a PrintTemp folder beside the program and returns that path.
 * SaveXmlModal then copies that file, and any background picture, into SaveTarPath under the
 * template name. LabelContainer_ must be set before Analyze is called. An empty return from
 * Analyze means nothing was written.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using XPrintLib.Controls;
using XPrintLib.Controls.LabelContainer;

namespace XPrintLib.Xml
{
    /// <summary>
    /// 把纸张上的模板写成XML文件, 并把它和背景图保存到模板文件夹
    /// </summary>
    public class SaveToXml
    {
        /// <summary>
        /// 设计器的标签容器
        /// </summary>
        public LabelContainer LabelContainer_;
        /// <summary>
        /// 存储模板的文件夹
        /// </summary>
        public string SaveTarPath = string.Empty;

        /// <summary>
        /// 把纸张大小(厘米)和各标签写成XML文件, 返回文件路径; 纸张上没有标签时返回空字符串
        /// </summary>
        public string Analyze(string name)
        {
            if (LabelContainer_.TopPanel1.Controls.Count == 0)
            {
                MessageBox.Show("模板中还没有标签, 请先添加标签.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return string.Empty;
            }
            // The container's Tag must be a LabelContainerTag, or this cast throws
            // InvalidCastException.
            LabelContainerTag paper = (LabelContainerTag)LabelContainer_.Tag;

            XmlDocument xml = new XmlDocument();
            xml.AppendChild(xml.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement setup = xml.CreateElement("Setup");
            xml.AppendChild(setup);
            XmlElement paperSetup = xml.CreateElement("PaperSetup");
            setup.AppendChild(paperSetup);
            XmlElement width = xml.CreateElement("Width");
            width.SetAttribute("width", paper.Width.ToString());
            paperSetup.AppendChild(width);
            XmlElement height = xml.CreateElement("Height");
            height.SetAttribute("height", paper.Height.ToString());
            paperSetup.AppendChild(height);

            XmlElement labelSetup = xml.CreateElement("LabelSetup");
            setup.AppendChild(labelSetup);
            // Every control on the paper is cast to PrintText, so any other control type there
            // throws InvalidCastException.
            foreach (PrintText pt in LabelContainer_.TopPanel1.Controls)
            {
                PrintTextTag tag = (PrintTextTag)pt.Tag;
                // The label's name becomes the element name, so it must be a valid XML name, or
                // CreateElement throws XmlException.
                XmlElement label = xml.CreateElement(pt.Name);
                label.SetAttribute("Text", tag.Text);
                label.SetAttribute("PointX", tag.PointX.ToString());
                label.SetAttribute("PointY", tag.PointY.ToString());
                label.SetAttribute("Width", tag.Width.ToString());
                label.SetAttribute("Height", tag.Height.ToString());
                labelSetup.AppendChild(label);
            }

            string folder = Path.Combine(Application.StartupPath, "PrintTemp");
            Directory.CreateDirectory(folder);
            // An empty name writes Temp.xml. Saving again under the same name overwrites the
            // earlier file.
            string path = Path.Combine(folder, (name == string.Empty ? "Temp" : name) + ".xml");
            xml.Save(path);
            return path;
        }

        /// <summary>
        /// 把XML文件和背景图以模板名称保存到模板文件夹; 新模板的名称已经存在时返回false
        /// </summary>
        public bool SaveXmlModal(string path, string name, bool isNew)
        {
            Directory.CreateDirectory(SaveTarPath);
            string xmlPath = Path.Combine(SaveTarPath, name + ".xml");
            // Only a new template is checked for a clash; saving an opened template (isNew false)
            // overwrites its file.
            if (isNew && File.Exists(xmlPath))
            {
                MessageBox.Show("模板名称已经存在, 请重新输入.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            File.Copy(path, xmlPath, true);

            string imgPath = Path.Combine(SaveTarPath, name + ".jpg");
            // With no background, any picture left from an earlier save of this name is removed.
            // File.Delete does not throw when that file is missing.
            if (Tools.BackImgPath == string.Empty)
            {
                File.Delete(imgPath);
            }
            else
            {
                // The picture is copied byte for byte under a .jpg name, whatever its real format.
                File.Copy(Tools.BackImgPath, imgPath, true);
            }
            return true;
        }
    }
}
