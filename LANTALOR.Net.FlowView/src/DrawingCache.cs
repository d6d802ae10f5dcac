/*
 * Holds the fonts, colors, pens and brushes used to draw the flow chart, as public fields that
 * other code fills in and reads. Fonts, pens and brushes are GDI+ objects released by Dispose;
 * colors are values and need no release. Dispose is an explicit IDisposable implementation, so it
 * is reached only through an IDisposable reference, such as a using statement. After Dispose the
 * fields still hold the disposed objects, so the cache must not be drawn with again.
 */
using System;
using System.Drawing;

namespace LANTALOR.Net.FlowView
{
	internal sealed class DrawingCache : IDisposable
	{
		/// <summary>
		/// Fonts stay null until assigned, and Dispose skips any that are null.
		/// </summary>
		public Font BlockDescItalicFont;
		public Font BlockInsideTextFont;
		public Font BlockNumberFont;
		public Font BlockOutsideTextFont;
		public Font BlockTitleDescFont;
		public Font RulerFont;

		/// <summary>
		/// Text and selection colors are plain values, so nothing here needs releasing.
		/// </summary>
		public Color BlockText;
		public Color BlockSelectedText;
		public Color SelectedBlockFill;
		public Color EasyTracAlwaysBlockFill;
		public Color EasyTracSometimesBlockFill;
		public Color EasyTracNeverBlockFill;

		/// <summary>
		/// Pens are disposed by the cache, so code that assigns one hands its ownership to the
		/// cache.
		/// </summary>
		public Pen ArrowPen;
		public Pen BlockEdgePen;
		public Pen DoLoopLinePen;
		public Pen EasyTracAlwaysPen;
		public Pen EasyTracNeverPen;
		public Pen EasyTracSometimesPen;
		public Pen GridPen;
		public Pen HotSpotInPen;
		public Pen HotSpotOutPen;
		public Pen InProcessLinePen;
		public Pen InProcessMouseLinePen;
		public Pen LinePen;
		public Pen LinePenSelected;
		public Pen RulerEdgePen;
		public Pen SegmentAnchorPen;

		/// <summary>
		/// Each per-block-type fill color starts as Color.Empty until other code assigns a real
		/// color.
		/// </summary>
		public Color BeginBlockFill = Color.Empty;
		public Color CalculateBlockFill = Color.Empty;
		public Color CallBlockFill = Color.Empty;
		public Color CommBlockFill = Color.Empty;
		public Color CompareBlockFill = Color.Empty;
		public Color ControlBlockFill = Color.Empty;
		public Color DecisionBlockFill = Color.Empty;
		public Color DoLoopBlockFill = Color.Empty;
		public Color EnableBlockFill = Color.Empty;
		public Color FreezeBlockFill = Color.Empty;
		public Color MotionBlockFill = Color.Empty;
		public Color MoveBlockFill = Color.Empty;
		public Color PIDBlockFill = Color.Empty;
		public Color ReturnBlockFill = Color.Empty;
		public Color RunPgmBlockFill = Color.Empty;
		public Color SQLBlockFill = Color.Empty;
		public Color WaitBlockFill = Color.Empty;

		/// <summary>
		/// Brushes follow the same ownership rule as the pens.
		/// </summary>
		public SolidBrush BlockFillBrush;
		public SolidBrush BlockHandlesBrush;
		public SolidBrush BlockTextBrush;
		public SolidBrush DesignerBrush;
		public SolidBrush DesignerSelectedBrush;
		public SolidBrush DesignerEzTracBrush;
		public SolidBrush DesignerDebugBreakpointBrush;
		public SolidBrush DesignerDebugStoppedBrush;
		public SolidBrush DoLoopLineBrush;
		public SolidBrush HotSpotInBrush;
		public SolidBrush HotSpotOutBrush;
		public SolidBrush LineBrush;
		public SolidBrush RulerFillBrush;
		public SolidBrush RulerTextBrush;

		/// <summary>
		/// Each object is null-checked, so a partly filled cache can still be disposed; no object's
		/// release depends on another, so the order does not matter.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (BlockDescItalicFont != null) BlockDescItalicFont.Dispose();
			if (BlockTitleDescFont != null) BlockTitleDescFont.Dispose();
			if (BlockInsideTextFont != null) BlockInsideTextFont.Dispose();
			if (BlockNumberFont != null) BlockNumberFont.Dispose();
			if (BlockOutsideTextFont != null) BlockOutsideTextFont.Dispose();
			if (RulerFont != null) RulerFont.Dispose();

			if (ArrowPen != null) ArrowPen.Dispose();
			if (BlockEdgePen != null) BlockEdgePen.Dispose();
			if (DoLoopLinePen != null) DoLoopLinePen.Dispose();
			if (EasyTracAlwaysPen != null) EasyTracAlwaysPen.Dispose();
			if (EasyTracNeverPen != null) EasyTracNeverPen.Dispose();
			if (EasyTracSometimesPen != null) EasyTracSometimesPen.Dispose();
			if (GridPen != null) GridPen.Dispose();
			if (HotSpotInPen != null) HotSpotInPen.Dispose();
			if (HotSpotOutPen != null) HotSpotOutPen.Dispose();
			if (InProcessLinePen != null) InProcessLinePen.Dispose();
			if (InProcessMouseLinePen != null) InProcessMouseLinePen.Dispose();
			if (LinePen != null) LinePen.Dispose();
			if (LinePenSelected != null) LinePenSelected.Dispose();
			if (RulerEdgePen != null) RulerEdgePen.Dispose();
			if (SegmentAnchorPen != null) SegmentAnchorPen.Dispose();

			if (BlockFillBrush != null) BlockFillBrush.Dispose();
			if (BlockHandlesBrush != null) BlockHandlesBrush.Dispose();
			if (BlockTextBrush != null) BlockTextBrush.Dispose();
			if (DesignerBrush != null) DesignerBrush.Dispose();
			if (DesignerDebugBreakpointBrush != null) DesignerDebugBreakpointBrush.Dispose();
			if (DesignerDebugStoppedBrush != null) DesignerDebugStoppedBrush.Dispose();
			if (DesignerEzTracBrush != null) DesignerEzTracBrush.Dispose();
			if (DesignerSelectedBrush != null) DesignerSelectedBrush.Dispose();
			if (DoLoopLineBrush != null) DoLoopLineBrush.Dispose();
			if (HotSpotInBrush != null) HotSpotInBrush.Dispose();
			if (HotSpotOutBrush != null) HotSpotOutBrush.Dispose();
			if (LineBrush != null) LineBrush.Dispose();
			if (RulerFillBrush != null) RulerFillBrush.Dispose();
			if (RulerTextBrush != null) RulerTextBrush.Dispose();
		}
	}
}
