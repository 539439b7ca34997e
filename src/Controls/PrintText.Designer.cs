namespace XPrintLib.Controls
{
    partial class PrintText
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PrintText
            // 
            this.Size = new System.Drawing.Size(78, 35);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
