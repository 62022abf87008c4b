using PDF;
using System;
using System.Windows.Forms;

namespace PDFtoTxt
{
    /// <summary>
    /// Registers the program with the licensed e-mail and registration code.
    /// </summary>
    public partial class RegisterWindow : Form
    {
        public RegisterWindow()
        {
            InitializeComponent();
            Text = PdfHelper.REGISTER_INFO;
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            string answer = Register(textBoxEmail.Text, textBoxCode.Text);
            PdfHelper.ShowMsg(answer);
            if (answer == Tips.registerSuccessTip)
            {
                Close();
            }
        }

        /// <summary>
        /// Asks the licence server through CoolBehavior; on success writes the registration file
        /// that Active.readDat looks for. Returns the message for the user.
        /// </summary>
        internal string Register(string email, string code)
        {
            string answer = CoolBehavior.reg(code, email);
            if (!answer.Equals(Coolv.GetValid()))
            {
                return answer;
            }
            FileHelpers.CreateFile(Config.regPath, email);
            return Tips.registerSuccessTip;
        }
    }
}
