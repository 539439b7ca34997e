/**
* OpenXmlFile.cs
* 打开本地XML文件
*/
using System;
using System.Windows.Forms;
using System.Xml;

namespace XPrintLib.Xml
{
    public class OpenXmlFile
    {
        /// <summary>
        /// One document is reused for every call, so each successful load replaces what was loaded
        /// before.
        /// </summary>
        XmlDocument xmlDoc = new XmlDocument();
        /// <summary>
        /// Stays empty until a load succeeds, then holds the chosen file's folder.
        /// </summary>
        public string FilePath = string.Empty;

        public XmlDocument LoadXmlFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = Application.StartupPath;
            openFileDialog.Filter = "打印模板(*.xml)|*.xml";
            openFileDialog.FilterIndex = 2;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // A null resolver stops loading from fetching external resources such as DTDs.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(openFileDialog.FileName);
                    FilePath = openFileDialog.FileName.Replace(openFileDialog.SafeFileName, string.Empty);
                    return xmlDoc;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("加载打印模板失败. \n\n" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }

            // Cancelling also returns null, like a failed load, but shows no message.
            return null;
        }
    }
}
