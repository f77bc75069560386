/*
 * A button that holds the slide index Home_Slider assigns and reads back.
 */
using System.Windows.Controls;

namespace EvtaVel.Modules.Slider
{
    public partial class SliderDot : Button
    {
        public int Slider_Index;

        public SliderDot()
        {
            InitializeComponent();
        }
    }
}
