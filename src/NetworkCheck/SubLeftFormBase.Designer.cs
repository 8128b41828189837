namespace NetworkCheck
{
    partial class SubLeftFormBase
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
            // SubLeftFormBase
            // 
            this.ClientSize = new System.Drawing.Size(251, 180);
            this.Name = "SubLeftFormBase";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
