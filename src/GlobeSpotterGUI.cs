using System.Windows.Forms;
using AxShockwaveFlashObjects;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// The control a host program adds to its form; it holds the viewer, docked to fill.
    /// </summary>
    public class GlobeSpotterGUI : UserControl
    {
        internal GlobeSpotterGUI(AxShockwaveFlash flash)
        {
            flash.Dock = DockStyle.Fill;
            Controls.Add(flash);
        }
    }
}
