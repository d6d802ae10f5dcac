/*
 * Pairs a WinForms ErrorProvider with one control and turns blinking off when it is built, so a
 * shown mark stays steady; Clear resets that control's error text so its mark disappears.
 */
using System.Windows.Forms;

namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// An error mark (ErrorProvider) bound to one control.
    /// </summary>
    public class LantalorErrorProvider
    {
        private readonly ErrorProvider _provider = new ErrorProvider();
        private readonly Control _control;

        public LantalorErrorProvider(Control control)
        {
            _control = control;
            _provider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        }

        public void Clear()
        {
            _provider.SetError(_control, "");
        }
    }
}
