using System.Windows.Forms;

namespace PDFtoTxt
{
    /// <summary>
    /// Asks for the password of an encrypted PDF.
    /// </summary>
    public partial class PasswordWindow : Form
    {
        public PasswordWindow()
        {
            InitializeComponent();
        }

        internal string Password
        {
            get { return textBoxPassword.Text; }
        }
    }
}
