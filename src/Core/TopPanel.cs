using System;
using System.Drawing;
using System.Windows.Forms;

namespace XPrintLib.Core
{
    /// <summary>
    /// 纸张: 刷新时显示 LabelContainerTag.BackGroundImage 存到 Tools.BackImgPath 的背景图
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class TopPanel : Panel
    {
        public TopPanel()
        {
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// The container re-centres the paper from its Resize event. Under Mono a move made while
        /// the size is being set is undone when that call ends, so Resize is raised after it.
        /// </summary>
        private bool settingBounds = false;

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            Size old = this.Size;
            settingBounds = true;
            base.SetBoundsCore(x, y, width, height, specified);
            settingBounds = false;
            if (this.Size != old)
            {
                base.OnResize(EventArgs.Empty);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            if (!settingBounds)
            {
                base.OnResize(e);
            }
        }

        public override void Refresh()
        {
            // 背景图被清除后不显示; 新应用的图片只加载一次
            if (Tools.BackImgPath == string.Empty)
            {
                Tools.BackImg = null;
            }
            else if (Tools.ImgLoadFlag)
            {
                Tools.BackImg = Image.FromFile(Tools.BackImgPath);
                Tools.ImgLoadFlag = false;
            }
            this.BackgroundImage = Tools.BackImg;
            base.Refresh();
        }
    }
}
