using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public abstract partial class CEditorBlock
    {
        #region Members

        /// <summary>
        /// The flow block this editor block shows; it is set by the constructors or SetFlowBlock
        /// and may stay null after the default constructor.
        /// </summary>
        protected CBlockBase m_pcFlowBlock;    // the FlowBlock
        protected double m_dX;			// x-position
        protected double m_dY;			// y-position

        private bool m_bSelected;		// flag for block selection status
        private bool m_bBreakPointSet;	// flag for setting block breakpoints
        private ColorFlowType m_eColorFlowType;	// selects one of the color coding method

        public abstract void ReCalcContents(bool bExpandIfNecessary = false);

        public abstract bool HasAvailableConnections(Attachment attach);

        protected List<string> m_csaBlockContents = new List<string>();
        protected List<string> m_csaLogicals = new List<string>();

        #endregion

        #region Construction

        /// <summary>
        /// Starts with no selection, no breakpoint and no color coding; the flow block stays null.
        /// </summary>
        public CEditorBlock()                    // default constructor
        {
            m_bSelected = false;
            m_bBreakPointSet = false;
            m_eColorFlowType = ColorFlowType.None;
        }

        public CEditorBlock(CBlockBase pFB)
        {
            m_pcFlowBlock = pFB;							 //initialize logic block pointer
            m_bSelected = false;
            m_bBreakPointSet = false;
            m_csaBlockContents.Clear();
            m_eColorFlowType = ColorFlowType.None;
        }

        /// <summary>
        /// Only the contents list is copied from the source block; position, selection, breakpoint
        /// and color mode are not carried over.
        /// </summary>
        public CEditorBlock(CEditorBlock EditorBlk, CBlockBase pFB)
        {
            m_bSelected = false;
            m_bBreakPointSet = false;
            m_pcFlowBlock = pFB;						//initialize logic block pointer
            m_eColorFlowType = ColorFlowType.None;

            int nExprs = EditorBlk.m_csaBlockContents.Count;	//copy block source contents
            m_csaBlockContents.Clear();
            // The strings are added one by one into this block's own list, so later edits to
            // either list do not affect the other.
            for (int i = 0; i < nExprs; ++i)
            {
                var e = EditorBlk.m_csaBlockContents[ i ];
                m_csaBlockContents.Add( e );
            }
        }

        /// <summary>
        /// Replaces the block contents with the lines of the given text.
        /// </summary>
        public void SetBlockContents(string contents)
        {
            m_csaBlockContents.Clear();
            m_csaBlockContents.AddRange((contents ?? "").Replace("\r", "").Split('\n'));
        }

        /// <summary>
        /// Takes the contents and the logical names from the flow block's display strings.
        /// </summary>
        protected void ReCalcContentsFromFlowBlock()
        {
            m_csaBlockContents.Clear();
            m_csaLogicals.Clear();
            if (m_pcFlowBlock?.Expression == null)
                return;
            m_pcFlowBlock.UpdateBlockText();
            m_csaBlockContents.AddRange(m_pcFlowBlock.InsideStrings);
            m_csaLogicals.AddRange(m_pcFlowBlock.OutsideStrings);
        }

        /// <summary>
        /// True when the flow block still has a free connection on the given side.
        /// </summary>
        protected bool IsConnectionFree(Connection connection)
        {
            return connection != null && connection.DestBlock == null;
        }

        public CBlockBase GetFlowBlock()
        {
            return m_pcFlowBlock;
        }

        public void SetFlowBlock(CBlockBase pFlowBlk)
        {
            m_pcFlowBlock = pFlowBlk;
        }

        public void SetLocation(double dx, double dy)
        {
            m_dX = dx;
            m_dY = dy;
        }

        public void GetLocation(ref double dX, ref double dY)
        {
            dX = m_dX;
            dY = m_dY;
        }

        public double GetX()
        {
            return m_dX;
        }

        public double GetY()
        {
            return m_dY;
        }

        //	Default activity for CEditorBlocks that don't define this function
        //	is to update block's m_csaBlockContents with variable names
        public virtual void ReCalcExprDesc( bool bExpressions )
        {
            // When bExpressions is false, the contents come from the flow block's description,
            // which needs m_pcFlowBlock to be set.
            if( bExpressions )
              ReCalcContents();
            else
              SetBlockContents( m_pcFlowBlock.GetDescription() );
        }


        //	Gets a footnote, typically a math block calculation to display
        //	on the chart after the test has been run
        public virtual bool GetFootnote( ref string lpszFootnote, int nLen )
        {
            return false;
        }

        public void Select()
        {
            m_bSelected = true;
        }

        public void DeSelect()
        {
            m_bSelected = false;
        }

        public void SetBreakPoint()
        {
            m_bBreakPointSet = true;
        }

        public void RemoveBreakPoint()
        {
            m_bBreakPointSet = false;
        }

        /// <summary>
        /// Flips the breakpoint state; calling it twice restores the original state.
        /// </summary>
        public void ToggleBreakPoint()
        {
            m_bBreakPointSet = !m_bBreakPointSet;
        }

        public bool IsBreakPoint()
        {
            return m_bBreakPointSet;
        }

        public void SetColorFlowType(ColorFlowType eCF)
        {
            m_eColorFlowType = eCF;
        }

        public ColorFlowType GetColorFlowType()
        {
            return m_eColorFlowType;
        }

        /// <summary>
        /// Flips the selection state; Select and DeSelect set it directly instead.
        /// </summary>
        public void ToggleSelected()
        {
            m_bSelected = !m_bSelected;
        }
        public bool IsSelected()
        {
            return m_bSelected;
        }


        #endregion
    }
}
