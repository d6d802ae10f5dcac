/*
 * PictureBox that does all its painting in WM_PAINT, without double buffering or resize redraw,
 * and swallows background-erase messages so the chart is not cleared before each paint.
 */
using System;
using System.Windows.Forms;

namespace LANTALOR.Net.FlowView
{
	internal sealed class FlowChartSurface : PictureBox
	{
		private const int WM_ERASEBKGND = 0x14;

		protected override void Dispose( bool disposing ) { base.Dispose(disposing); }

		public FlowChartSurface()
		{
			SetStyle(ControlStyles.ResizeRedraw, false);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
			SetStyle(ControlStyles.UserPaint, true);	
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		protected override void WndProc(ref Message m)
		{
			if(m.Msg == WM_ERASEBKGND)
			{
				m.Result = new IntPtr(0);
			}
			else
			{
				base.WndProc(ref m);
			}
		}

	}
}
