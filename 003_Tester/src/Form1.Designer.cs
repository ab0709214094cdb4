namespace Tester
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBoxRepository = new System.Windows.Forms.TextBox();
            this.listBoxMetadata = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // textBoxRepository
            // 
            this.textBoxRepository.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxRepository.Name = "textBoxRepository";
            this.textBoxRepository.TabIndex = 0;
            // 
            // listBoxMetadata
            // 
            this.listBoxMetadata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxMetadata.IntegralHeight = false;
            this.listBoxMetadata.Name = "listBoxMetadata";
            this.listBoxMetadata.TabIndex = 1;
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.listBoxMetadata);
            this.Controls.Add(this.textBoxRepository);
            this.Name = "Form1";
            this.Text = "Tester";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textBoxRepository;
        private System.Windows.Forms.ListBox listBoxMetadata;
    }
}
