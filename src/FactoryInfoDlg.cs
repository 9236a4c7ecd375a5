namespace TPMSupport
{
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the factory calibration code; PairComplete reads CalibrationString when OK is
    /// pressed.
    /// </summary>
    public partial class FactoryInfoDlg : System.Windows.Forms.Form
    {
        public FactoryInfoDlg()
        {
            InitializeComponent();
        }
    }
}
