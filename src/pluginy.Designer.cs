using System;

namespace Server_Control_2._0
{

    
    
    
    public partial class pluginy : global::System.Windows.Forms.Form
    {
        
        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pluginy));
            this.sewer = new System.Windows.Forms.ListBox();
            this.clientl = new System.Windows.Forms.ListBox();
            this.pldodaj = new System.Windows.Forms.Button();
            this.plusun = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.plzapisz = new System.Windows.Forms.Button();
            this.plpobierz = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusBar = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sewer
            // 
            this.sewer.FormattingEnabled = true;
            this.sewer.Location = new System.Drawing.Point(12, 17);
            this.sewer.Name = "sewer";
            this.sewer.Size = new System.Drawing.Size(234, 394);
            this.sewer.TabIndex = 0;
            // 
            // clientl
            // 
            this.clientl.FormattingEnabled = true;
            this.clientl.Location = new System.Drawing.Point(405, 17);
            this.clientl.Name = "clientl";
            this.clientl.Size = new System.Drawing.Size(234, 394);
            this.clientl.TabIndex = 1;
            // 
            // pldodaj
            // 
            this.pldodaj.Location = new System.Drawing.Point(252, 17);
            this.pldodaj.Name = "pldodaj";
            this.pldodaj.Size = new System.Drawing.Size(147, 36);
            this.pldodaj.TabIndex = 2;
            this.pldodaj.Text = ">> Dodaj >>";
            this.pldodaj.UseVisualStyleBackColor = true;
            this.pldodaj.Click += new System.EventHandler(this.pldodaj_Click);
            // 
            // plusun
            // 
            this.plusun.Location = new System.Drawing.Point(252, 59);
            this.plusun.Name = "plusun";
            this.plusun.Size = new System.Drawing.Size(147, 36);
            this.plusun.TabIndex = 3;
            this.plusun.Text = "<< Usuń <<";
            this.plusun.UseVisualStyleBackColor = true;
            this.plusun.Click += new System.EventHandler(this.plusun_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(252, 375);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(147, 36);
            this.button2.TabIndex = 5;
            this.button2.Text = "Zapisz i wyjdź";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // plzapisz
            // 
            this.plzapisz.Location = new System.Drawing.Point(252, 101);
            this.plzapisz.Name = "plzapisz";
            this.plzapisz.Size = new System.Drawing.Size(147, 36);
            this.plzapisz.TabIndex = 6;
            this.plzapisz.Text = "Zapisz >>";
            this.plzapisz.UseVisualStyleBackColor = true;
            this.plzapisz.Click += new System.EventHandler(this.plzapisz_Click);
            // 
            // plpobierz
            // 
            this.plpobierz.Location = new System.Drawing.Point(252, 143);
            this.plpobierz.Name = "plpobierz";
            this.plpobierz.Size = new System.Drawing.Size(147, 36);
            this.plpobierz.TabIndex = 7;
            this.plpobierz.Text = "Pobierz Wybrany >>";
            this.plpobierz.UseVisualStyleBackColor = true;
            this.plpobierz.Click += new System.EventHandler(this.plpobierz_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(1, 417);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(651, 23);
            this.progressBar1.TabIndex = 8;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 447);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(651, 22);
            this.statusStrip1.TabIndex = 9;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusBar
            // 
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(51, 17);
            this.StatusBar.Text = "Gotowe!";
            // 
            // pluginy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 469);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.plpobierz);
            this.Controls.Add(this.plzapisz);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.plusun);
            this.Controls.Add(this.pldodaj);
            this.Controls.Add(this.clientl);
            this.Controls.Add(this.sewer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "pluginy";
            this.Text = "Control Server 2.0 - pluginy";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.pluginy_Closing);
            this.Load += new System.EventHandler(this.pluginy_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.ListBox sewer;
        private System.Windows.Forms.ListBox clientl;
        private System.Windows.Forms.Button pldodaj;
        private System.Windows.Forms.Button plusun;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button plzapisz;
        private System.Windows.Forms.Button plpobierz;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusBar;
    }
}
