/*
 * Lays out the text drawn inside and beside flowchart blocks, and grows or shrinks a block's
 * height in rows when the text needs it. The two entry methods create a Graphics for the flowchart
 * control and clear a cell's InsideText and OutsideText. They then pass that Graphics to one
 * layout routine, chosen by description mode, by whether the block has any inside strings, and by
 * block type. Each routine measures its strings with Layout_InsideBlockTextEx and stacks them
 * downward from a top offset. When the running Y passes the bottom of the rows in use, the routine
 * either claims the cell below through CanCellGrow or puts the BlockText_More resource in place of
 * the last entry. Height changes go through ResizeMultiHighBlock, which removes and re-routes the
 * affected connections and rewrites the cells that share the block, and outside strings are then
 * placed at X 270, aligned with the inside entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LANTALOR.Net.FlowView;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {
        #region Block Logic        
        /// <summary>
        /// Rebuilds the inside and outside text of a block with one exit. fixedBlockHeight is
        /// passed down as the cap on how many rows a routine may grow to, and growth is also
        /// limited to two rows inside each routine.
        /// </summary>
        void Layout_OneDestinationBlockText(Cell targetCell, int fixedBlockHeight)
        {
            // The Graphics is used only for measuring text during layout, and it is disposed at
            // the end of this method.
            Graphics graphics = Graphics.FromHwnd(FlowChartContainer.FlowChart.Handle);
            // Both lists are replaced rather than cleared, so every layout routine below starts
            // empty and only appends. Nothing from an earlier layout is kept.
            targetCell.InsideText = new List<BlockText>();
            targetCell.OutsideText = new List<BlockText>();
            // Description mode takes precedence over the block's own strings. A block with no
            // inside strings shows only its type title.
            if (_descriptionMode) Layout_Description(graphics, targetCell);
            else if (targetCell.Block.InsideStrings.Count == 0) Layout_Title(graphics, targetCell);
            else
            {
                // Block types not listed in this switch keep empty InsideText and OutsideText
                // lists.
                switch (targetCell.Block.Type)
                {
                    case BlockType.Calc:
                    case BlockType.Comment:
                    case BlockType.Call:
                        // The final true makes each string centred within the 232-wide text
                        // column; false would left-align it.
                        Layout_AlternatingOpOpText(graphics, targetCell, fixedBlockHeight, true);
                        break;
                    case BlockType.Message:
                        Layout_FormattedText(graphics, targetCell, fixedBlockHeight);
                        break;
                    case BlockType.DoLoop:
                    case BlockType.SQL:
                    case BlockType.Return:
                    case BlockType.Wait:
                        // FreeForm text starts from the block's current height, so it can grow but
                        // never shrinks the block. AlternatingOpOp and Decision start counting
                        // rows from 1, so they can shrink it.
                        Layout_FreeFormText(graphics, targetCell, fixedBlockHeight, true);
                        break;
                    case BlockType.Begin:
                    case BlockType.Control:
                    case BlockType.COM:
                    case BlockType.Motion:
                    case BlockType.Move:
                    case BlockType.PID:
                        Layout_TwoColumnText(graphics, targetCell, fixedBlockHeight);
                        break;
                }
            }
            // Disposed after layout because the BlockText entries keep only strings and positions,
            // not the Graphics.
            graphics.Dispose();
        }
        /// <summary>
        /// Rebuilds text for blocks with two exits, such as Compare, Decision and DoLoop. Both
        /// labels added here wrap the type-specific text, so InsideText[0] is always the first of
        /// these labels in the non-title branch.
        /// </summary>
        void Layout_TwoDestinationBlockText(Cell targetCell, int fixedBlockHeight)
        {
            Graphics graphics = Graphics.FromHwnd(FlowChartContainer.FlowChart.Handle);
            targetCell.InsideText = new List<BlockText>();
            targetCell.OutsideText = new List<BlockText>();
            // A first inside string of "Compare" or "Decision" is handled like an empty block, and
            // only the title is shown.
            if (_descriptionMode) Layout_Description(graphics, targetCell);
			else if (targetCell.Block.InsideStrings.Count == 0 || targetCell.Block.InsideStrings[0].Equals("Compare") || targetCell.Block.InsideStrings[0].Equals("Decision")) 																											 
            {
                Layout_Title(graphics, targetCell);
                // A titled block with a blank expression is put back to one row. This frees any
                // rows it had claimed for earlier text.
                if (targetCell.Block.ExpressionString.Trim().Length == 0 && targetCell.Block.Height != 1)
                    ResizeMultiHighBlock(targetCell, 1);
            }
            else
            {
                // This label goes in first, at a fixed point near the top of the diamond. The
                // handlers that line outside strings up with InsideText[0] therefore start from
                // this label's Y of 53.
                targetCell.InsideText.Add(new BlockText(FlowChart_Resources.Compare_Decision_IS, new PointF(140, 53)));
                switch (targetCell.Block.Type)
                {
                    case BlockType.DoLoop: Layout_DoLoopBlockText(graphics, targetCell); break;
                    case BlockType.Compare: Layout_CompareBlockText(graphics, targetCell); break;
                    case BlockType.Decision: Layout_DecisionBlockText(graphics, targetCell, fixedBlockHeight); break;
                    // Any other block type reaching this method is treated as an internal error
                    // and stops the layout by throwing.
                    default: throw new Exception("FrmFlowChartEditor.DrawTwoDestinationBlockText - no handler for block type " + targetCell.Block.Type.ToString());
                }
                // Block.Height is read after the handler has run, so a resize done by
                // Layout_DecisionBlockText moves this label as well. At height 1 the Y is 237; at
                // height 2 it is 237 plus one cell height.
                targetCell.InsideText.Add(new BlockText(FlowChart_Resources.Compare_Decision_Question, new PointF(140, 237 + (targetCell.Block.Height - 1) * DrawingMetrics.CellSize.Height)));
            }
            // The Graphics is disposed here on every path that returns normally.
            graphics.Dispose();
        }
        /// <summary>
        /// Lays out the block's description as centred title-font text inside a rectangle that
        /// depends on the shape. The rectangle is scaled by the current height, and the block is
        /// never resized here.
        /// </summary>
        void Layout_Description(System.Drawing.Graphics g, Cell targetCell)
        {
            // An empty description falls back to the type title.
            if (targetCell.Block.Description.Length == 0) {Layout_Title(g, targetCell); g.Dispose(); return;}
            RectangleF targetRect;
            switch (targetCell.Block.Type) {
                // Message blocks use a narrower column, starting at X 54 and 191 wide. A height of
                // 2 gives a 464-tall area.
                case BlockType.Message: targetRect = new Rectangle(54, 35, 191, 232 * targetCell.Block.Height); break;
                case BlockType.Compare:
                // Diamonds use the inner box from X 82 to X 217, with 139 units of height per row.
                case BlockType.Decision: targetRect = new RectangleF(82, 80, 135, 139*targetCell.Block.Height); break;
                default: targetRect = new RectangleF(35, 35, 232, 232 * targetCell.Block.Height); break;
            }
            // targetRect is passed by ref, so Layout_InsideBlockTextEx may change it. Its new
            // value is not used after the call.
            List<BlockText> blockText = Layout_InsideBlockTextEx(g, targetCell.Block.Description, _drawingCache.BlockTitleDescFont, ref targetRect,TextAlignments.Center);
            targetCell.InsideText.AddRange(blockText);
        }
        /// <summary>
        /// Stacks each inside string in the block's column, starting with rows at 1. The final row
        /// count can therefore be lower than the current height, and the block then shrinks.
        /// </summary>
        void Layout_AlternatingOpOpText(Graphics g, Cell targetCell, int fixedBlockHeight, bool centered)
        {
            List<string> insideStrings = targetCell.Block.InsideStrings;
            // An empty list adds nothing and leaves both the height and the outside text
            // unchanged.
            if (insideStrings.Count == 0) return;
            Cell currentCell = targetCell;
            // The text top starts at 35 and the first bottom limit is 267. That limit is the top
            // plus the 232-unit text height of a one-row block.
            float textPositionY = 35F;
            float testPositionY = 267F;
            int rows = 1;
            // Message blocks get a narrower, indented column here too, matching the
            // Layout_Description rectangle.
            float textPositionX = (targetCell.Block.Type == BlockType.Message ? 54 : 35);
            float wtextWidth = (targetCell.Block.Type == BlockType.Message ? 191 : 232);
            foreach (string s in insideStrings)
            {
                // This first call is made only to measure. The zero-height rectangle comes back
                // through ref with the wrapped height of s, and the returned entries are thrown
                // away.
                RectangleF r = new RectangleF(0, 0, wtextWidth, 0);
                Layout_InsideBlockTextEx(g, s, _drawingCache.BlockInsideTextFont, ref r, TextAlignments.Left);
                // The real slot for s starts at the running Y and is exactly as tall as the
                // measured text.
                RectangleF targetRect = new RectangleF(textPositionX, textPositionY, wtextWidth, r.Height);
                textPositionY += r.Height;
                // Example with strings 40 units tall: the running Y goes 75, 115, 155, 195, 235,
                // 275. The sixth string crosses 267, so this branch runs.
                if (textPositionY > testPositionY)
                {
                    // Growth needs all three conditions: the caller's cap, a hard limit of two
                    // rows, and a free cell below. With fixedBlockHeight 1 the block never grows.
                    if (rows < fixedBlockHeight && rows < 2 && CanCellGrow(currentCell)) 
                    {
                        rows += 1;
                        Cell newCell = _cells.GetCell(currentCell.Address.Row + 1, currentCell.Address.Col);
                        currentCell = newCell;
                        // Growing raises the limit by one cell height. The string that caused the
                        // growth is still laid out below, in the same slot.
                        testPositionY += DrawingMetrics.CellSize.Height;
                    }
                    else
                    {
                        // If nothing has been placed yet, the marker is laid out in the
                        // overflowing string's slot. Otherwise the last placed entry has its text
                        // replaced, keeping its position.
                        if (targetCell.InsideText.Count == 0) targetCell.InsideText.AddRange(Layout_InsideBlockTextEx(g, FlowChart_Resources.BlockText_More, _drawingCache.BlockInsideTextFont, ref targetRect, TextAlignments.Center));
                        else {BlockText bt = targetCell.InsideText[targetCell.InsideText.Count - 1]; bt.Text = FlowChart_Resources.BlockText_More; targetCell.InsideText[targetCell.InsideText.Count - 1] = bt;}
                        // Strings after the overflow are dropped without being laid out.
                        break;
                    }
                }
                TextAlignments ta = centered ? TextAlignments.Center : TextAlignments.Left;
                List<BlockText> blockText = Layout_InsideBlockTextEx(g, s, _drawingCache.BlockInsideTextFont, ref targetRect, ta);
                targetCell.InsideText.AddRange(blockText);
            }
            // Resizing happens after all inside text is placed, so placing text never depends on
            // the cells being rewritten.
            if (rows != targetCell.Block.Height) ResizeMultiHighBlock(targetCell, rows);
            List<string> outsideStrings = targetCell.Block.OutsideStrings;
            for (int i = 0; i < outsideStrings.Count; i++) 
            {
                // Outside strings begin at the first inside entry's Y and are spaced by the
                // outside font's line height. They do not follow the inside lines' own heights.
                float indexY = targetCell.InsideText[0].Address.Y + _drawingCache.BlockOutsideTextFont.Height * i;
                targetCell.OutsideText.Add(new BlockText(outsideStrings[i], new PointF(270, indexY)));
            }
        }
        /// <summary>
        /// Like Layout_AlternatingOpOpText, but the text sits in a 135-wide column at X 80. Rows
        /// start from the current height, so the block can only grow.
        /// </summary>
        void Layout_FreeFormText(Graphics g, Cell targetCell, int fixedBlockHeight, bool centered)
        {
            Cell currentCell = targetCell;
            float textPositionY = 35F;
            int rows = targetCell.Block.Height;
            // The limit uses a fixed 300 per extra row. For a two-row block it is 567.
            float testPositionY = 267 + 300 * (rows - 1);
            List<string> insideStrings = targetCell.Block.InsideStrings;
            // This check comes after rows and the limit are set up, but an empty list still
            // returns before any text or resize.
            if (insideStrings.Count == 0) return;
            foreach (string s in insideStrings) 
            {
                // Measuring pass only. The rectangle's height returns through ref, and its entries
                // are discarded.
                RectangleF r = new RectangleF(0, 0, 135, 0);
                Layout_InsideBlockTextEx(g, s, _drawingCache.BlockInsideTextFont, ref r, TextAlignments.Left);
                RectangleF targetRect = new RectangleF(80, textPositionY, 135, r.Height);
                textPositionY += r.Height;
                // Reaching the limit exactly already counts as overflow here, unlike the strict
                // comparison in Layout_AlternatingOpOpText.
                if (textPositionY >= testPositionY) 
                {
                    // Because rows starts at the current height, a block that is already two rows
                    // tall never grows again.
                    if (rows < fixedBlockHeight && rows < 2 && CanCellGrow(currentCell)) 
                    {
                        rows += 1;
                        Cell newCell = _cells.GetCell(currentCell.Address.Row + 1, currentCell.Address.Col);
                        currentCell = newCell;
                        testPositionY += DrawingMetrics.CellSize.Height;
                    }
                    else 
                    {
                        // The marker takes the overflowing slot only when nothing has been placed
                        // yet. Otherwise the last entry is relabelled in place.
                        if (targetCell.InsideText.Count == 0)
                        {
                            List<BlockText> moreText = Layout_InsideBlockTextEx(g, FlowChart_Resources.BlockText_More, _drawingCache.BlockInsideTextFont, ref targetRect, TextAlignments.Center);
                            targetCell.InsideText.AddRange(moreText);
                        }
                        else {BlockText bt = targetCell.InsideText[targetCell.InsideText.Count - 1]; bt.Text = FlowChart_Resources.BlockText_More; targetCell.InsideText[targetCell.InsideText.Count - 1] = bt;}
                        // Inside strings after the overflow get no layout.
                        break;
                    }
                }
                TextAlignments ta = centered ? TextAlignments.Center : TextAlignments.Left;
                List<BlockText> blockText = Layout_InsideBlockTextEx(g, s, _drawingCache.BlockInsideTextFont, ref targetRect, ta);
                targetCell.InsideText.AddRange(blockText);
            }
            // rows only ever goes up in this method, so this call can only grow the block.
            if (rows != targetCell.Block.Height) 
            {
                ResizeMultiHighBlock(targetCell, rows);
            }
            // Outside string i takes the Y of inside entry i; strings with no matching inside
            // entry are not shown.
            List<string> outsideStrings = targetCell.Block.OutsideStrings; for (int i = 0; i < outsideStrings.Count && i < targetCell.InsideText.Count; i++) targetCell.OutsideText.Add(new BlockText(outsideStrings[i], new PointF(270, targetCell.InsideText[i].Address.Y)));
        }
        /// <summary>
        /// Splits each inside string at a tab into a label and a value, and draws them as two
        /// aligned columns. Each row takes the height of its wrapped value text.
        /// </summary>
        void Layout_TwoColumnText(Graphics g, Cell targetCell, int fixedBlockHeight)
        {
            Cell currentCell = targetCell;
            var firstColumn = new List<string>();
            var secondColumn = new List<string>();
            var insideStrings = targetCell.Block.InsideStrings;
            // An empty list returns before any measuring, so nothing is added and the block is not
            // resized.
            if (insideStrings.Count == 0) return;
            foreach (string line in insideStrings)
            {
                // Strings with two or more tabs give three or more pieces and match neither branch
                // below, so those lines are not shown.
                String[] pieces = line.Split('\t');
                if (pieces.Length == 2)
                {
                    // Empty pieces become a single space, so that each row still measures a height
                    // and both columns keep the same number of entries.
                    if (pieces[0].Length == 0) firstColumn.Add(" "); else firstColumn.Add(pieces[0]);
                    if (pieces[1].Length == 0) secondColumn.Add(" "); else secondColumn.Add(pieces[1]);
                }
                else if (pieces.Length == 1)
                {
                    if (pieces[0].Length == 0) firstColumn.Add(" "); else firstColumn.Add(pieces[0]);
                    secondColumn.Add(" ");
                }
            }
            int rows = targetCell.Block.Height;
            // The bottom limit for the current height: 267 for one row, and one cell height more
            // for each extra row.
            float testPositionY = 267 + DrawingMetrics.CellSize.Height * (rows - 1);
            SizeF maxFirst = new SizeF();
            foreach (string strf in firstColumn)
            {
                SizeF size = g.MeasureString(strf, _drawingCache.BlockInsideTextFont);
                maxFirst.Height = Math.Max(maxFirst.Height, size.Height);
                maxFirst.Width = Math.Max(maxFirst.Width, size.Width);
            }
            // The first column is as wide as its widest label plus the width of "WW". That extra
            // width is the gap before the second column starts.
            maxFirst.Width = maxFirst.Width + g.MeasureString("WW", _drawingCache.BlockInsideTextFont).Width;
            // The tallest label height is padded by 10 percent, and this padded value is used as
            // the predicted row height in the overflow check.
            maxFirst.Height *= 1.1f;
            PointF point1 = new PointF(35, 35);
            // The second column's X is the padded first-column width itself, not 35 plus that
            // width. Example: a widest label 60 units wide and a "WW" 20 units wide put values at
            // X 80.
            PointF point2 = new PointF(maxFirst.Width, 35);
            List<BlockText> blockText = new List<BlockText>();
            List<BlockText> moreText = new List<BlockText>();
            for (int i = 0; i < firstColumn.Count; i++) 
            {
                // Values wrap within what is left up to X 262. In the example above that is 182
                // units.
                SizeF size = new SizeF(262 - maxFirst.Width, 0);
                RectangleF r = new RectangleF(point2, size);
                // Overflow is predicted from the padded label height added to the current row top,
                // not from the value's wrapped height.
                float indexY = point1.Y + maxFirst.Height;
                int next = i + 1;
                // next is i + 1 and never exceeds Count, so only the Y test decides whether this
                // branch runs.
                if (indexY >= testPositionY && next <= firstColumn.Count) 
                {
                    if (rows < fixedBlockHeight && rows < 2 && CanCellGrow(currentCell)) 
                    {
                        rows += 1;
                        Cell newCell = _cells.GetCell(currentCell.Address.Row + 1, currentCell.Address.Col);
                        currentCell = newCell;
                        testPositionY += DrawingMetrics.CellSize.Height;
                    }
                    else 
                    {
                        // On overflow the marker takes the value column's slot for this row,
                        // left-aligned, and no label is laid out for that row.
                        List<BlockText> moreBlockText = Layout_InsideBlockTextEx(g, FlowChart_Resources.BlockText_More, _drawingCache.BlockInsideTextFont, ref r, TextAlignments.Left);
                        moreText.AddRange(moreBlockText);
                        break;
                    }
                }
                // The value is laid out first because its wrapped height, returned through ref r,
                // sets the height of the label's rectangle.
                List<BlockText> secondBlock = Layout_InsideBlockTextEx(g, secondColumn[i], _drawingCache.BlockInsideTextFont, ref r, TextAlignments.Left);
                // Values and the overflow marker collect in moreText. They are added to InsideText
                // after all the labels, so InsideText[0] is the first label.
                moreText.AddRange(secondBlock);
                RectangleF firstRect = new RectangleF(point1, new SizeF(maxFirst.Width, r.Height));
                List<BlockText> firstBlock = Layout_InsideBlockTextEx(g, firstColumn[i], _drawingCache.BlockInsideTextFont, ref firstRect, TextAlignments.Left);
                blockText.AddRange(firstBlock);
                // Both column tops move down by the value's height, which keeps each label on the
                // same line as its value.
                point1.Y += r.Height;
                point2.Y += r.Height;
            }
            targetCell.InsideText.AddRange(blockText);
            targetCell.InsideText.AddRange(moreText);
            if (rows != targetCell.Block.Height) ResizeMultiHighBlock(targetCell, rows);
            List<string> outsideStrings = targetCell.Block.OutsideStrings;
            // At most as many outside strings as there are inside entries, which also covers both
            // columns counted together.
            int count = Math.Min(outsideStrings.Count, targetCell.InsideText.Count);
            for (int i = 0; i < count; i++) 
            {
                float indexY = targetCell.InsideText[0].Address.Y + _drawingCache.BlockOutsideTextFont.Height * i;
                targetCell.OutsideText.Add(new BlockText(outsideStrings[i], new PointF(270, indexY)));
            }
        }
        /// <summary>
        /// Lays out message text with tabs removed, always left-aligned, in a column that is
        /// slightly wider for Message blocks. Rows start from the current height, as in
        /// Layout_FreeFormText.
        /// </summary>
        void Layout_FormattedText(Graphics g, Cell targetCell, int fixedBlockHeight)
        {
            List<string> insideStrings = targetCell.Block.InsideStrings;
            if (insideStrings.Count == 0) return;
            Cell currentCell = targetCell;
            float textPositionY = 35F;
            int rows = targetCell.Block.Height;
            float testPositionY = 267F + DrawingMetrics.CellSize.Height * (rows - 1);
            float textPositionX = targetCell.Block.Type == BlockType.Message ? 46 : 35;
            // Message blocks use X 46 and width 199 here, not the 54 and 191 used by the other
            // Message layouts.
            float wtextWidth = targetCell.Block.Type == BlockType.Message ? 199 : 232;
            foreach (string liness in insideStrings)
            {
                // Tabs are removed before both the measuring pass and the real layout, so the two
                // heights match.
                string lines = liness.Replace("\t", "");
                RectangleF r = new RectangleF(0, 0, wtextWidth, 0);
                Layout_InsideBlockTextEx(g, lines, _drawingCache.BlockInsideTextFont, ref r, TextAlignments.Left);
                RectangleF targetRect = new RectangleF(textPositionX, textPositionY, wtextWidth, r.Height);
                textPositionY += r.Height;
                // Strict comparison: text that ends exactly at the limit still fits.
                if (textPositionY > testPositionY) 
                {
                    if (rows < fixedBlockHeight && rows < 2 && CanCellGrow(currentCell)) 
                    {
                        rows += 1;
                        Cell newCell = _cells.GetCell(currentCell.Address.Row + 1, currentCell.Address.Col);
                        currentCell = newCell;
                        testPositionY += DrawingMetrics.CellSize.Height;
                    } 
                    else
                    {
                        // The marker is left-aligned here, to match the message text around it.
                        if (targetCell.InsideText.Count == 0) targetCell.InsideText.AddRange(Layout_InsideBlockTextEx(g, FlowChart_Resources.BlockText_More, _drawingCache.BlockInsideTextFont, ref targetRect, TextAlignments.Left));
                        else {BlockText bt = targetCell.InsideText[targetCell.InsideText.Count - 1]; bt.Text = FlowChart_Resources.BlockText_More; targetCell.InsideText[targetCell.InsideText.Count - 1] = bt;}
                        break;
                    }
                }
                List<BlockText> blockText = Layout_InsideBlockTextEx(g, lines, _drawingCache.BlockInsideTextFont, ref targetRect, TextAlignments.Left);
                targetCell.InsideText.AddRange(blockText);
            }
            if (rows != targetCell.Block.Height) ResizeMultiHighBlock(targetCell, rows);
            List<string> outsideStrings = targetCell.Block.OutsideStrings;
            for (int i = 0; i < outsideStrings.Count; i++) 
            {
                // Stops at the first outside string that has no inside entry to take its Y from.
                // The test on outsideStrings.Count always passes within this loop.
                if (i >= outsideStrings.Count || i >= targetCell.InsideText.Count) return;
                targetCell.OutsideText.Add(new BlockText(outsideStrings[i], new PointF(270, targetCell.InsideText[i].Address.Y)));
            }
        }
        /// <summary>
        /// Lays out a loop's diamond text. A single string is centred near the middle, and longer
        /// lists become a three-part comparison around Y 150.
        /// </summary>
        void Layout_DoLoopBlockText(Graphics g, Cell targetCell)
        {
            List<string> insideStrings = targetCell.Block.InsideStrings;
            if (insideStrings.Count == 1) 
            {
                // The single string's rectangle is centred on Y 150 using its padded measured
                // height. It spans X 40 to 260.
                float h = g.MeasureString(insideStrings[0], _drawingCache.BlockInsideTextFont).Height * 1.1f;
                RectangleF textRect = new RectangleF(40, 150 - (h / 2), 220, h);
                targetCell.InsideText.AddRange(Layout_InsideBlockTextEx(g, insideStrings[0], _drawingCache.BlockInsideTextFont, ref textRect, TextAlignments.TopCenter)); 
            } 
            else 
            {
                // Only insideStrings[1] is measured, to size the middle band. The top and bottom
                // zones take whatever space is left between Y 80 and Y 219.
                float h = g.MeasureString(insideStrings[1], _drawingCache.BlockInsideTextFont).Height * 1.1f;
                RectangleF r2 = new RectangleF(40, 150 - (h / 2), 220, h);
                // The upper zone runs from Y 80 down to the middle band. Example: a padded height
                // of 20 puts the band at Y 140 to 160, which leaves 60 units above it and 59
                // below.
                RectangleF r1 = new RectangleF(82, 80, 135, r2.Y - 80);
                RectangleF r3 = new RectangleF(82, r2.Y + r2.Height, 135, 219 - (r2.Y + r2.Height));
                // The upper and middle parts are fixed strings. Only insideStrings[3] comes from
                // the block, and insideStrings[0] and [2] are not drawn.
                targetCell.InsideText.AddRange(Layout_InsideBlockTextEx(g, "LoopCount", _drawingCache.BlockInsideTextFont, ref r1, TextAlignments.BottomCenter));
                targetCell.InsideText.AddRange(Layout_InsideBlockTextEx(g, "<=", _drawingCache.BlockInsideTextFont, ref r2, TextAlignments.Center)); 
                targetCell.InsideText.AddRange(Layout_InsideBlockTextEx(g, insideStrings[3], _drawingCache.BlockInsideTextFont, ref r3, TextAlignments.TopCenter)); 
                List<string> outsideStrings = targetCell.Block.OutsideStrings;
                // Outside string i takes the Y of inside entry i. InsideText[0] is the label added
                // by Layout_TwoDestinationBlockText, so the first outside string lines up with
                // that label.
                for (int i = 0; i < outsideStrings.Count; i++) targetCell.OutsideText.Add(new BlockText(outsideStrings[i], new PointF(270, targetCell.InsideText[i].Address.Y)));
            }
        }
        /// <summary>
        /// Stacks decision text inside the diamond from Y 80, centred in a 135-wide column. It
        /// starts counting rows at 1, so the block can also shrink to one row.
        /// </summary>
        void Layout_DecisionBlockText(Graphics g, Cell targetCell, int fixedBlockHeight)
        {
            float testPositionY = 80;
            float testBlockPositionY;
            Cell currentCell = targetCell;
            // Only the root cell of a multi-row block lays out text. Calls for placeholder cells
            // return without adding anything.
            if (!currentCell.IsRootCell) return;
            List<string> insideStrings = targetCell.Block.InsideStrings;
            if (insideStrings.Count == 0) return;
            testBlockPositionY = 267F;
            int rows = 1;
            for (int i = 0 ; i < insideStrings.Count ; i++) 
            {
                RectangleF r = new RectangleF(0, 0, 135, 0);
                Layout_InsideBlockTextEx(g, insideStrings[i], _drawingCache.BlockInsideTextFont, ref r, TextAlignments.Left);
                RectangleF targetRect = new RectangleF(80, testPositionY, 135, r.Height);
                testPositionY += r.Height;
                // As in Layout_FreeFormText, reaching the limit exactly counts as overflow.
                if (testPositionY >= testBlockPositionY)
                {
                    if (rows < fixedBlockHeight && rows < 2 && CanCellGrow(currentCell)) 
                    {
                        rows += 1;
                        Cell newCell = _cells.GetCell(currentCell.Address.Row + 1, currentCell.Address.Col);
                        currentCell = newCell;
                        testBlockPositionY += DrawingMetrics.CellSize.Height;
                    }
                    else 
                    {
                        // This overwrites the last InsideText entry with no empty check. From
                        // Layout_TwoDestinationBlockText the list already holds the top label, so
                        // at worst that label is replaced.
                        BlockText bt = targetCell.InsideText[targetCell.InsideText.Count - 1]; bt.Text= FlowChart_Resources.BlockText_More; targetCell.InsideText[targetCell.InsideText.Count - 1]=bt;
                        break;
                    }
                }
                List<BlockText> blockText = Layout_InsideBlockTextEx(g, insideStrings[i], _drawingCache.BlockInsideTextFont, ref targetRect, TextAlignments.Center);
                targetCell.InsideText.AddRange(blockText);
            }
            // A text that fits in one row makes a taller block go back to one row.
            if (rows != targetCell.Block.Height) ResizeMultiHighBlock(targetCell, rows);
            List<string> outsideStrings = targetCell.Block.OutsideStrings;
            for (int i = 0 ; i < outsideStrings.Count ; i++) 
            {
                // Spacing starts from InsideText[0], which is the top label at Y 53, and steps by
                // the outside font height.
                float indexY = targetCell.InsideText[0].Address.Y + _drawingCache.BlockOutsideTextFont.Height * i;
                if (i < targetCell.InsideText.Count) targetCell.OutsideText.Add(new BlockText(outsideStrings[i], new PointF(270, indexY)));
            }
        }
        /// <summary>
        /// Splits a comparison into operand, operator and operand zones, stacked around the
        /// diamond's middle at Y 150. The middle zone's height comes from the operator string.
        /// </summary>
        void Layout_CompareBlockText(Graphics g, Cell targetCell)
        {
            List<string> insideStrings = targetCell.Block.InsideStrings;
            // With fewer than two strings, only the caller's two labels are shown.
            if (insideStrings.Count < 2) return;
            float h = g.MeasureString(insideStrings[1], _drawingCache.BlockInsideTextFont).Height * 1.1f;
            RectangleF r2 = new RectangleF(40, 150 - (h / 2), 220, h);
            RectangleF r1 = new RectangleF(82, 80, 135, r2.Y - 80);
            RectangleF r3 = new RectangleF(82, r2.Y + r2.Height, 135, 219 - (r2.Y + r2.Height));
            targetCell.InsideText.AddRange(Layout_InsideBlockTextEx(g, insideStrings[0], _drawingCache.BlockInsideTextFont, ref r1, TextAlignments.BottomCenter)); 
            targetCell.InsideText.AddRange(Layout_InsideBlockTextEx(g, insideStrings[1], _drawingCache.BlockInsideTextFont, ref r2, TextAlignments.Center)); 
            // The third string is optional, and without it the lower zone stays empty.
            if (insideStrings.Count > 2) targetCell.InsideText.AddRange(Layout_InsideBlockTextEx(g, insideStrings[2], _drawingCache.BlockInsideTextFont, ref r3, TextAlignments.TopCenter)); 
            List<string> outsideStrings = targetCell.Block.OutsideStrings;
            for (int i = 0 ; i < outsideStrings.Count ; i++) 
            {
                // Outside strings step by the padded operator height h, starting from the first
                // inside entry.
                float indexY = targetCell.InsideText[0].Address.Y + i * h;
                targetCell.OutsideText.Add(new BlockText(outsideStrings[i], new PointF(270, indexY)));
            }
        }
        /// <summary>
        /// Sets a block's height in rows. It takes apart the connections whose exit point moves,
        /// rewrites the cells below the root, and routes those connections again. The order
        /// matters: connectors are deleted while the old cells are still in place, and routing runs
        /// only after Height and the cells are updated.
        /// </summary>
        void ResizeMultiHighBlock(Cell rootCell, int blockHeight)
        {
            // Each array holds the new exit point at [0] and the unchanged destination at [1].
            List<FlowChartPoint[]> reCreated = new List<FlowChartPoint[]>();
            foreach (Connection connection in rootCell.Block.Connections)
            {
                // Only connections leaving through BottomCenter, BlockRight or BlockRightBottom are
                // rebuilt, and only when they arrive at a routed destination anchor.
                if (connection.DestAnchor != Utilities.Anchor.None && connection.DestAnchor != Utilities.Anchor.NullAnchor)
                {
                    // Exits at the top or left stay where they are when the height changes, so
                    // they are left alone.
                    if (connection.SourceAnchor != Utilities.Anchor.BottomCenter && connection.SourceAnchor != Utilities.Anchor.BlockRight && connection.SourceAnchor != Utilities.Anchor.BlockRightBottom)
                        continue;
                    // The current selection is cleared once, before the first connector is
                    // collected. After that it holds only the connectors that are about to be
                    // deleted.
                    if (reCreated.Count <= 0) Selection_Clear();
                    FlowChartPoint[] fcPoint = new FlowChartPoint[2];
                    if (connection.SourceAnchor == Utilities.Anchor.BottomCenter)
                    {
                        // A bottom exit moves to the last row of the new height. Height 2 puts it
                        // on the row below the root.
                        fcPoint[0].Address = new BlockAddress(rootCell.Address.Row + blockHeight - 1, rootCell.Col);
                        fcPoint[0].Anchor = connection.SourceAnchor;
                    }
                    else if (connection.SourceAnchor == Utilities.Anchor.BlockRight || connection.SourceAnchor == Utilities.Anchor.BlockRightBottom)
                    {
                        // Right-side exits move to the vertical middle of the resized block. At
                        // height 2, deltaRows is 0 and the exit sits at BlockRightBottom of the root
                        // row, which is the boundary between the two rows. At height 3, deltaRows
                        // is 1 and the exit sits at BlockRight of the middle row.
                        int deltaRows = (blockHeight - 1) / 2;
                        fcPoint[0].Address = new BlockAddress(rootCell.Address.Row + deltaRows, rootCell.Col);
                        fcPoint[0].Anchor = blockHeight % 2 == 0 ? Utilities.Anchor.BlockRightBottom : Utilities.Anchor.BlockRight;
                    }
                    fcPoint[1].Address = connection.DestBlock.Address;
                    fcPoint[1].Anchor = connection.DestAnchor;
                    reCreated.Add(fcPoint);
                    // The connector is found by the block address and the old source anchor. -1
                    // means no match, and then nothing is selected for that connection.
                    int selConnID = CCP_FindConnectorID(rootCell.Block.Address, connection.SourceAnchor);
                    if (selConnID != -1) Selection_AddConnector(selConnID);
                }
            }
            // All collected connectors are deleted together through the selection.
            if (reCreated.Count > 0) Selection_Delete(EditOpTypes.Delete, false, false);
            if (blockHeight > rootCell.Block.Height)
            {
                // Growing turns each new row into a placeholder. It shares the root's Block and
                // points back to the root cell, so hit tests and CanCellGrow see it as part of the
                // block.
                for (int i = rootCell.Block.Height; i < blockHeight; i++)
                {
                    Cell placeholder = _cells.GetCell(rootCell.Address.Row + i, rootCell.Address.Col);
                    placeholder.Block = rootCell.Block;
                    placeholder.RootCell = rootCell;
                    placeholder.IsRootCell = false;
                }
            }
            else if (blockHeight < rootCell.Block.Height)
            {
                // Shrinking detaches the rows below the new height, leaving those cells without a
                // block or root.
                for (int i = blockHeight; i < rootCell.Block.Height; i++)
                {
                    Cell placeholder = _cells.GetCell(rootCell.Address.Row + i, rootCell.Address.Col);
                    placeholder.Block = null;
                    placeholder.RootCell = null;
                }
            }
            rootCell.Block.Height = blockHeight;
            // Set again so the root stays marked even if its own cell was touched by the loops
            // above.
            rootCell.IsRootCell = true;
            if (reCreated.Count > 0)
            {
                foreach (FlowChartPoint[] pair in reCreated)
                    IPL_AutoRoute(pair[0], pair[1], false, false, true, false);
            }
            // The cell under the mouse may have just lost its block. When that happens, the mouse
            // state is reset so it no longer reports being inside a block.
            Cell mouseBlock = _cells[_mouse.Row, _mouse.Col];
            if (mouseBlock != null && mouseBlock.Block == null)
            {
                _mouse.CellHasBlock = false;
                _mouse.InsideBlock = false;
            }
        }        
        /// <summary>
        /// Puts the block type's title at the top of the block, centred in the title font. Diamond
        /// shapes use their own start point.
        /// </summary>
        void Layout_Title(Graphics g, Cell targetCell)
        {
            RectangleF targetRect = new RectangleF();
            switch (targetCell.Block.Type)
            {
                case BlockType.Compare:
                case BlockType.Decision:
                case BlockType.DoLoop:
                    // The rectangle is the block width less both edge-pen widths. Its height is
                    // the measured title height padded by 10 percent.
                    targetRect = new RectangleF(DrawingMetrics.DiamondTitleRectStart.X, DrawingMetrics.DiamondTextRectStart.Y, DrawingMetrics.BlockSize.Width - (_drawingCache.BlockEdgePen.Width * 2), g.MeasureString(FCEUtil.BlockTitle(targetCell.Block.Type), _drawingCache.BlockTitleDescFont).Height * 1.1F);
                    break;
                default:
                    // Other shapes start just inside the block's edge: the origin moved in by one
                    // pen width on both axes.
                    targetRect = new RectangleF(DrawingMetrics.BlockOrigin.X + _drawingCache.BlockEdgePen.Width, DrawingMetrics.BlockOrigin.Y + _drawingCache.BlockEdgePen.Width, DrawingMetrics.BlockSize.Width - (_drawingCache.BlockEdgePen.Width * 2), g.MeasureString(FCEUtil.BlockTitle(targetCell.Block.Type), _drawingCache.BlockTitleDescFont).Height * 1.1F);
                    break;
            }
            List<BlockText> blockText = Layout_InsideBlockTextEx(g, FCEUtil.BlockTitle(targetCell.Block.Type), _drawingCache.BlockTitleDescFont, ref targetRect, TextAlignments.Center);
            targetCell.InsideText.AddRange(blockText);
        }
        /// <summary>
        /// Decides whether a block can extend one row down from targetCell. It checks the
        /// configuration switch, the cell below, and connector segments that run along the shared
        /// edge.
        /// </summary>
        bool CanCellGrow(Cell targetCell)
        {
            // Automatic growth can be switched off globally. Every growth attempt then fails, and
            // text overflows to the marker instead.
            if (!App.ConfigAutoGrowBlocks) return false;
            Cell testCell = _cells.GetCell(targetCell.Address.Row + 1, targetCell.Address.Col);
            if (testCell == null)
            {
                // A missing cell below means the grid has no further rows, and this is reported as
                // an internal error instead of returning false.
                throw new Exception("FrmFlowChartEditor.CellCanGrow:  Internal Error - Tried to expand flowchart beyond product limits.");
            }
            // The row below already belongs to this block, so it counts as room to grow.
            if (testCell.Block == targetCell.Block) return true;
            // Any other block below prevents growth.
            if (_cells.ContainsBlock(testCell.Address)) return false;
            foreach (Segment segment in _cells[targetCell.Address].Segments)
            {
                FCEConnector ccConnector;
                if (_fceConnectors.TryGetValue(segment.ConnectorID, out ccConnector))
                {
                    Cell startCell = _cells[ccConnector.StartCellAddress];
                    if (startCell != null)
                    {
                        // Segments of connectors that start in this block are ignored, because
                        // ResizeMultiHighBlock reroutes those connectors.
                        if (startCell.RootCellAddress == targetCell.Block.Address)
                            continue;
                    }
                }
                // A segment running along the bottom edge, between the bottom centre and a bottom
                // corner, would be covered by the grown block.
                if ((segment.Start.Anchor == Utilities.Anchor.BottomRight && segment.End.Anchor == Utilities.Anchor.BottomCenter) ||
                    (segment.Start.Anchor == Utilities.Anchor.BottomCenter && segment.End.Anchor == Utilities.Anchor.BottomRight) ||
                    (segment.Start.Anchor == Utilities.Anchor.BottomCenter && segment.End.Anchor == Utilities.Anchor.BottomLeft) ||
                    (segment.Start.Anchor == Utilities.Anchor.BottomLeft && segment.End.Anchor == Utilities.Anchor.BottomCenter))

                    return false;
            }
            // An empty cell below can always be taken.
            if (_cells.IsEmpty(testCell.Address)) return true;
            foreach (Segment segment in _cells[testCell.Address].Segments)
            {
                FCEConnector ccConnector;
                if (_fceConnectors.TryGetValue(segment.ConnectorID, out ccConnector))
                {
                    Cell startCell = _cells[ccConnector.StartCellAddress];
                    if (startCell != null)
                    {
                        if (startCell.RootCellAddress == targetCell.Block.Address)
                            continue;
                    }
                }
                // In the cell below, segments along its top edge, and any segment that touches its
                // centre, would pass through the grown block.
                if ((segment.Start.Anchor == Utilities.Anchor.TopRight && segment.End.Anchor == Utilities.Anchor.TopCenter) ||
                    (segment.Start.Anchor == Utilities.Anchor.TopCenter && segment.End.Anchor == Utilities.Anchor.TopRight) ||
                    (segment.Start.Anchor == Utilities.Anchor.TopCenter && segment.End.Anchor == Utilities.Anchor.TopLeft) ||
                    (segment.Start.Anchor == Utilities.Anchor.TopLeft && segment.End.Anchor == Utilities.Anchor.TopCenter) ||
                    segment.Start.Anchor == Utilities.Anchor.MidCenter || segment.End.Anchor == Utilities.Anchor.MidCenter)

                    return false;
            }
            return true;
        }        
        #endregion
        #region FrmFlowChartEditor
        /// <summary>
        /// Asks for a repaint of the visible viewport only.
        /// </summary>
        public void RedrawViewport() { Invalidate(RedrawModes.ViewPort); }
        /// <summary>
        /// Gets or sets the stored list directly, with no copy and no null check.
        /// </summary>
        public List<EasyTracStates> EzTracConnectorStates { get { return _easyTracConnectorStates; } set { _easyTracConnectorStates = value; } }
        private void EzTrac_TimerTick(object sender, EventArgs e) {
        }
        private void EasyTracStop()
        {
        }
        private void FlowchartSaveAs() {
        }
        #endregion
        #region FrmFlowChartEditor: File Menu Handlers
        /// <summary>
        /// DataItemDescriptorCollection.CallBack_DataItemDescriptorChanged Eventhandler
        /// </summary>
        public void CallBack_DataItemDescriptorChanged(FrmFlowChartEditor.DataItemDescriptor dataItem)
        {
        }
        #endregion
        /// <summary>
        /// Has an empty body, so a call here draws nothing for the message block.
        /// </summary>
        private void Product_MessageBlockPaint(Graphics g, Cell targetCell)
        {
        }
    }
}
