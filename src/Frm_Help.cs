/*
 * Help window whose designer part fills it with one label of usage steps; Dispose releases the
 * components container when one is set, then the form.
 */
namespace ChatServer
{
    public partial class Frm_Help : System.Windows.Forms.Form
    {
        public Frm_Help()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
