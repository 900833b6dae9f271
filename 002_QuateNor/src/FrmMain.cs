using System.Windows.Forms;
namespace QuateNor
{
    public class FrmMain : Form { }
}
