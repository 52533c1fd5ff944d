/*
 * A TabControl whose native window is created with the composited extended style, so the system
 * paints the control and its child windows together off-screen, which reduces flicker when tabs
 * are switched or redrawn.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ErrorReporter.ReportWindow
{
    public class DoubleBufferedTabControl : TabControl
    {
        private System.ComponentModel.IContainer components;

        public DoubleBufferedTabControl()
        {
            this.InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Starts from the base parameters so the tab control's own styles are kept and the
                // composited flag is only added to them.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
