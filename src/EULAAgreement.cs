/*
 * A dialog that shows an RTF licence file read-only, with agree and cancel buttons.
 */
using System;
using System.Windows.Forms;

namespace EDIInstall5
{
    public partial class EULAAgreement : Form
    {
        /// <summary>
        /// Loads eulaFile straight into the text box, so a missing or non-RTF file fails
        /// construction.
        /// </summary>
        public EULAAgreement(string eulaFile)
        {
            InitializeComponent();
            richTextBox1.LoadFile(eulaFile);
        }
    }
}
