using System;
using System.Collections.Generic;
using System.Xml;

///////////////////////////////////////////////////////////////////////////////
//
//  Description: Provides an XmlTextReader that keeps a stack of the
//	currently open elements and the path built from them.
//
///////////////////////////////////////////////////////////////////////////////

namespace LANTALOR.Net.FlowWorks.Studio_Import
{
    /// <summary>
    /// Keeps a stack of open element names so callers can see the path to the current node.
    /// </summary>
    class SmartXmlTextReader : XmlTextReader
    {

        private Stack<string>   elementStack;
        public String           StackList;

        public Stack<string> ElementStack
        {
            get { return elementStack; }
        }

        public SmartXmlTextReader(string Name)
            : base(Name)
        {
            // With no resolver, external entities and DTDs are not fetched.
            XmlResolver = null;

            elementStack = new Stack<string>(20);
        }

        public override bool Read()
        {
            bool fResult = base.Read();

            if (fResult == false)
                return false;
            
            // Get the type of node.


            int headDepth = elementStack.Count;

            // Empty elements have no end tag, so pushing them would leave an entry that is never
            // popped.
            if ( this.NodeType == XmlNodeType.Element && this.IsEmptyElement == false)
            {
                elementStack.Push( this.Name );
            }
            else if (this.NodeType == XmlNodeType.EndElement)
            {
                // Test for validity left to the parser
                elementStack.Pop();
            }
            // The path is rebuilt only when the depth changes; the stack enumerates top first, so
            // prefixing gives root first, for example a inside b yields \b\a\.
            if (headDepth != elementStack.Count)
            {
                StackList = @"\";
                foreach (string el in ElementStack)
                {
                    StackList = @"\" + el + StackList;
                }
            }

                return true;
            
        }

        /*
         *  Reads until you find the end of the element, where nothing remains to be done
         */

        public bool SkipToEnd()
        {
            int startDepth = this.Depth;
            string startElement = this.LocalName;
            bool fSameElting = false;

            // Only valid when positioned on a start tag; the reader stops on the matching end tag.
            if (!this.IsStartElement())
                return false;

            // If the element is empty, then there is nothing to do

            if (this.IsEmptyElement)
                return true;


            do
            {
                this.Read();


                // The depth check keeps a nested element of the same name from ending the skip
                // early.
                fSameElting = (startElement == this.LocalName && startDepth == this.Depth);

    
            } while ((this.EOF == false ) && (fSameElting == false  ) );

            return true;

        }

        /// <summary>
        /// Reads until the reader is at or above endDepth, or input ends.
        /// </summary>
        public bool SkipToEnd(int endDepth)
        {
            bool bResult = true;
            while ((endDepth < this.Depth)&&(bResult) ) 
            {
                bResult = Read();
            }
            ;

            return bResult;

        }

        /*
         * We skip the rest of the siblings, in effect going to the parent's end element or empty tag.
         */

        public bool SkipRemainingSiblings()
        {
            // Stops once the reader rises to the parent's depth.
            int endDepth = this.Depth-1;
            bool bResult = true;
            while ((endDepth < this.Depth)&&(bResult) ) 
            {
                bResult = Read();
            }
            ;

            return bResult;

        }

    }
}
