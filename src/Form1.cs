/*
 * Checks that a server name was typed, then opens the plugin manager modally for that name; the
 * trim applies only to the emptiness check, so the name is passed on untrimmed.
 */
using System;
using System.Windows.Forms;

namespace Server_Control_2._0
{
    public partial class Form1
    {
        public Form1()
        {
            InitializeComponent();
        }

        // Przycisk pluginy
        private void pluginyButton_Click(object sender, EventArgs e)
        {
            if (nazwaSerwera.Text.Trim() == "")
            {
                MessageBox.Show("Prosze podać nazwę serwera!", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            pluginy okno = new pluginy();
            okno.nazwa = nazwaSerwera.Text;
            // ShowDialog blocks until the plugin window closes.
            okno.ShowDialog();
        }
    }
}
