// Stand-in for the missing SMS tab control: the SMS feature is switched off and nothing calls
// into it, so it is empty.
using System.Windows.Forms;

namespace ConnectionMgr
{
    public partial class ucSmsWindow : UserControl
    {
        public ucSmsWindow()
        {
            InitializeComponent();
        }
    }
}
