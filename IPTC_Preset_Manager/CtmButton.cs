/*
 * Wraps a standard button so its Focused property always returns false, leaving painting entirely
 * to the base class.
 */
using System.Windows.Forms;

namespace IPTC_Preset_Manager {
    class CtmButton : Button {
        public CtmButton() { }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
        }

        public override bool Focused {
            get {
                return false;
            }
        }
    }
}
