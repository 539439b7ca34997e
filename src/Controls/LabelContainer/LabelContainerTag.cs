/*
 * Holds the properties of a sheet container for a property grid and applies them to the sheet
 * panel TopPanel_1. Sizes in centimetres become panel pixels through the factor from
 * Tools.GetAbValue. Setting a background image either runs it through the ImageEdit dialog or
 * saves it straight into PrintTemp. After that, the setter records the paths in BackGroundPath and
 * Tools and repaints the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace XPrintLib.Controls.LabelContainer
{
    #region 纸张容器对象Tag属性
    [DefaultProperty("纸张属性")]
    public class LabelContainerTag
    {
        #region 属性
        private Image backgroundImage = null;
        [Description("纸张背景图")]
        [Category("背景图")]
        public System.Drawing.Image BackGroundImage
        {
            get { return backgroundImage; }
            set
            {
                // With OpenStyle the picture goes through the editor first. Otherwise it is saved
                // as is into PrintTemp.
                // The image replaced below is disposed at the end, so its file is released.
                Image old = this.backgroundImage;
                if (value != null)
                {
                    Image image = null;
                    //打开需要先编辑背景图
                    if (OpenStyle)
                    {
                        #region 添加纸张之前请添加标签
                        // With fewer than two controls on the sheet, the setter returns before
                        // anything changes: the current image stays, nothing is disposed and the
                        // panel is not repainted.
                        if (this.TopPanel_1.Controls.Count < 2)
                        {
                            MessageBox.Show("请先添加标签！\n\n说明：模板中至少包含两个标签才允许加载图片.", "询问", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        #endregion 添加纸张之前请添加标签
                        // The dialog copies labels from TopPanel_1 and works at the sheet's pixel
                        // size. If it is cancelled, image stays null and backgroundImage keeps its
                        // old value, so the disposal below is skipped.
                        ImageEdit pet = new ImageEdit(this.TopPanel_1);
                        pet.SetPicture(value, this.TopPanel_1.Width, this.TopPanel_1.Height);
                        if (pet.ShowDialog() == DialogResult.OK)
                        {
                            image = Image.FromFile(pet.ImgPath);
                            BackGroundPath = pet.ImgPath;
                            Tools.BackImgPath = BackGroundPath;
                            this.backgroundImage = image;
                            // BackGroundPath ends up as the bare file name, while
                            // Tools.BackImgPath keeps the full path.
                            BackGroundPath = BackGroundPath.Replace(Application.StartupPath + "\\PrintTemp\\", string.Empty);
                            Tools.ImgLoadFlag = true;
                        }
                        pet.Dispose();
                    }
                    else
                    {
                        // Without OpenStyle the caller's own image becomes the background, so it
                        // is the object disposed here when it is later replaced.
                        image = value;
                        BackGroundPath = DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
                        if (!System.IO.Directory.Exists(Application.StartupPath + "\\PrintTemp"))
                        {
                            System.IO.Directory.CreateDirectory(Application.StartupPath + "\\PrintTemp");
                        }
                        image.Save(Application.StartupPath + "\\PrintTemp\\" + BackGroundPath);
                        Tools.BackImgPath = Application.StartupPath + "\\PrintTemp\\" + BackGroundPath;
                        this.backgroundImage = image;
                        BackGroundPath = BackGroundPath.Replace(Application.StartupPath + "\\PrintTemp\\", string.Empty);
                        Tools.ImgLoadFlag = true;
                    }
                }
                else
                {
                    // Clearing the image also clears the full path held in Tools.
                    this.backgroundImage = value;
                    Tools.BackImgPath = string.Empty;
                }
                if (old != null && old != this.backgroundImage) old.Dispose();
                this.TopPanel_1.Refresh();
            }
        }

        public Panel TopPanel_1 = new Panel();
        private double height = 0.00;
        [Description("纸张高度")]
        [Category("纸张大小(厘米)")]
        public double Height
        {
            get { return height; }
            set
            {
                this.height = value;
                // Centimetres times the factor from Tools.GetAbValue, rounded to whole pixels;
                // with a factor of 40, 10.5 cm gives 420 pixels.
                this.TopPanel_1.Height = Convert.ToInt32(Tools.Round(value * Tools.GetAbValue(), 0));
            }
        }

        private double width = 0.00;
        [Description("纸张宽度")]
        [Category("纸张大小(厘米)")]
        public double Width
        {
            get { return width; }
            set
            {
                this.width = value;
                this.TopPanel_1.Width = Convert.ToInt32(Tools.Round(value * Tools.GetAbValue(), 0));
            }
        }

        [Description("纸张高度")]
        [Category("纸张大小(像素)")]
        public int PixelHeight { get { return TopPanel_1.Height; } }

        [Description("纸张宽度")]
        [Category("纸张大小(像素)")]
        public int PixelWidth { get { return TopPanel_1.Width; } }

        /// <summary>
        /// 背景图文件名
        /// </summary>
        public string BackGroundPath = string.Empty;
        #endregion 属性

        /// <summary>
        /// 默认True-先编辑图片再应用  false-直接保存图片
        /// </summary>
        public bool OpenStyle = true;
    }
    #endregion 纸张容器对象Tag属性
}
