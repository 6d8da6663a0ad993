// Stand-in for DevExpress.XtraEditors.XtraForm (DevExpress WinForms, not served by any registry):
// a plain Windows Forms Form, so the program's forms derive from it as they do from the real one.
namespace DevExpress.XtraEditors
{
    public class XtraForm : System.Windows.Forms.Form
    {
    }
}
