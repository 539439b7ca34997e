/*
 * Runs the designer as the application's main window; SaveTarPath is set before Application.Run,
 * so it is already in place when the form loads.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace XPrintLib
{
    static class Program
    {
        /// <summary>
        /// 打开模板设计器, 模板保存在程序旁的 Modals 文件夹
        /// </summary>
        [STAThread]
        static void Main()
        {
            PrintItemsSet form = new PrintItemsSet();
            form.SaveTarPath = Path.Combine(Application.StartupPath, "Modals");
            Application.Run(form);
        }
    }
}
