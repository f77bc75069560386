using System.Windows.Controls;

namespace EvtaVel.Elements.Spinners
{
    /// <summary>
    /// A busy indicator: a dashed ring that turns while it is shown.
    /// </summary>
    public partial class Spinner_1 : UserControl
    {
        public Spinner_1()
        {
            InitializeComponent();
        }
    }
}
