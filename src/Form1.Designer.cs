using System;

namespace Server_Control_2._0
{
    public partial class Form1 : global::System.Windows.Forms.Form
    {
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.nazwaSerwera = new System.Windows.Forms.TextBox();
            this.pluginyButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Nazwa serwera:";
            // 
            // nazwaSerwera
            // 
            this.nazwaSerwera.Location = new System.Drawing.Point(105, 12);
            this.nazwaSerwera.Name = "nazwaSerwera";
            this.nazwaSerwera.Size = new System.Drawing.Size(167, 20);
            this.nazwaSerwera.TabIndex = 0;
            // 
            // pluginyButton
            // 
            this.pluginyButton.Location = new System.Drawing.Point(105, 38);
            this.pluginyButton.Name = "pluginyButton";
            this.pluginyButton.Size = new System.Drawing.Size(167, 36);
            this.pluginyButton.TabIndex = 1;
            this.pluginyButton.Text = "Pluginy";
            this.pluginyButton.UseVisualStyleBackColor = true;
            this.pluginyButton.Click += new System.EventHandler(this.pluginyButton_Click);
            // 
            // Form1
            // 
            this.AcceptButton = this.pluginyButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 86);
            this.Controls.Add(this.pluginyButton);
            this.Controls.Add(this.nazwaSerwera);
            this.Controls.Add(this.label1);
            this.Name = "Form1";
            this.Text = "Serwery";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox nazwaSerwera;
        private System.Windows.Forms.Button pluginyButton;
    }
}
