using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
    /*!
     * Expression base class.
     */
    public abstract class CExpressionBase
    {
        /*!
         * The block to which this expression belongs to.
         */
        public CBlockBase Block;
        /*!
         * Whenever a block is expanded, tokenized, mangled, and the merged back
         * into the standard object, it changes some of the tokens parenDepth members
         * to mark where the token was merged in. The CExpressionBase interface
         * is made aware of this with this flag.
         */
        public bool TokenStreamIsFragmented;
        /*!
         * Parse error message.
         */
        protected string ParseErrorMsg;
        /*!
         * Prepare the expression for parsing.
         */
        public abstract void Empty();

        /*!
         * Test to see if the expression it is empty.
         */
        public abstract bool IsEmpty();

        /*!
         * Parse input into an expression.
         * @param  csExpression  Unparsed (RAW) expression.
         * @return                  Returns true for every condition but errors in parse.
         */
        public abstract bool ParseIntoExpression(string csExpression);

        /*!
         * Validate expression for compiling.
         * @param  mode    Flag to indicate the validation mode. 
         *               Pass ValidateMode identifier
         * @return         Returns false on validation failure.
         */
        public abstract bool Validate(ValidateMode mode);

        /*!
         * Manufacture a unparsed expression string from the current internal state of the expression object.
         * @return                   Statement as string.
         */
        public abstract string GetExpressionString();

        /*!
         * Make double queue strings for graphical rendering of expression.
         * @param  insideStrings  Reference to string vector for "inside" data.
         * @param outsideStrings Reference to string vector for "outside" data.
         * @return                   Bool indicating success or failure.
         */
        public abstract bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings);


        /*!
         * When this function is called, an unparsed expression is parsed into tokens
         * which can be understood by the compiler. If any errors occur, the Block's
         * error queue is tagged with an error message.
         * @param tokenStack   A stack to receive the tokens.
         */
        public abstract void Tokenize(CLantalorStack tokenStack);



        /*!
         * This function should add all data item pointers reference in the expression to the end of the array pArray.
         * It is a recursive function.
         * @param pDIArray    An array to receive the pointers.
         * @param pModifierArray   An array to receive the modifiers.
         */

        public abstract void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> pModifierArray);

        /*!
         * If this function is called when an expression has been tokenized, the
         * tokens in the <B>TokenStack</B> will be appended to the stack
         * @param pXRef   A cross reference.
         * @warning The classes must be fully defined before referencing this function.
         */
        public abstract void XRef(CXref xref);

        /*!
         * This function will cause all data items attached to a block to be incremented
         * by an offset amount if the offset range falls within pOffsetInfo's OffsetRange.
         * @param   pOffsetInfo   Pointer to a COffsetInfo struct, which contains information
         * about a read/write operation performed by the editor and that caused an OnOff
         * callback.
         * @return Returns true when every data item in the OffsetRange was replaced by the item offset further on
         * (or none was in range); false when such an item does not exist, which may leave the expression half offset.
         */
        public abstract bool OffsetAllDataItems(COffsetInfo pOffsetInfo);

        /*!
         * Offsets the data items of each item reference in turn (CItemRef.OffsetDataItems); null references are skipped.
         * @return false at the first reference whose offset item does not exist.
         */
        protected static bool OffsetDataItems(COffsetInfo pOffsetInfo, IEnumerable<CItemRef> itemRefs)
        {
            foreach (CItemRef itemRef in itemRefs)
            {
                if (itemRef != null && !itemRef.OffsetDataItems(pOffsetInfo))
                    return false;
            }
            return true;
        }

        /*!
         * This function will search the data item block's expression to find a specified OID. If found
         * the function returns true.
         * @param   oid   OID to search for in the expression.
         * @return         Returns wether OID was found in expression or not. 
         */
        public virtual bool FindDataItem(COID oid)
        {
            var dataItems = new List<CDataItem>();
            BuildListOfAllDI(dataItems, new List<ushort>());
            return dataItems.Exists(di => di.OID == oid);
        }

        /*!
         * When this function is called, each data item in the expression (except Constants) will be 
         * attempted to be "revived", i.e. they will either be created, or their exists will be verified.
         * @param   pDestProj      The OID of the project in which the data items will be referenced.
         * @param   pSourceProj   OID of source project, this is where the data items will come from is they do not exist in pDestProj.
         * @return                Returns true if function succeeded, false otherwise.
         * @exception Throws an ApplicationException of data items cannot be found/revived.
         */
        public virtual bool CreateDIReferredInBlockExpr(CDataWorks pDestProj, CDataWorks pSourceProj)
        {
            var dataItems = new List<CDataItem>();
            BuildListOfAllDI(dataItems, new List<ushort>());
            foreach (var di in dataItems)
            {
                if (CDataItem.IsConstant(di.BaseType) || pDestProj.FindByOID(di.OID) != null)
                    continue;
                var sourceDI = pSourceProj.FindByOID(di.OID);
                if (sourceDI == null)
                    throw new ApplicationException($"Data item {di.Tagname} cannot be found.");
                pDestProj.AddDataItem(sourceDI);
            }
            return true;
        }
        /*!
         * Based on the unparsed internal string data, rebuild the 
         * expression parse tree. Mainly used on data item conflict
         * resolution.
         * @return   True if no error.
         */
        public virtual bool Refresh()
        {
            return ParseIntoExpression(Block.ExpressionString);
        }


        /*!
         * Handle pasting data items to avoid conflict.
         * @return         Returns true if function succeeded, false otherwise.
         */
        public virtual bool HandleDIConflictForPaste()
        {
            return true;
        }


        /*!
         * When a block is opened for edit, the string data that needs to be displayed inside the block is
         * queued inside InsideStrings. Unparsed string data that needs to be displayed outside the block
         * is queued inside OutsideStrings.
         * <B>!Making a block symbol larger than it is, is the editors job!</B>
         * GetDisplayStrings is called at the time when the FlowWorks flow editor is cataloging parsing the
         * expressions of a block.
         */
        public List<string> InsideStrings { get; set; }

        /*!
         * When a block is opened for edit, the string data that needs to be displayed <B>outside</B> the block is
         */
        public List<string> OutsideStrings { get; set; }

        /*!
         * Prepent the given string with the name of the block, and if there is 
         * one, the block number.
         * @param csError The string to prepend.
         * @return The concatinated string.
         */
        public string FormatError(string csError)
        {
            // Block, its flowchart and its number must all be set, because none of them is checked
            // for null here.
            return string.Format("\"{0}\"\nIn flowchart {1} at block {2}\n{3}"
                , csError
                , Block.Flowchart.Name
                , Block.Number
                , Block.ExpressionString);
        }

        /*!
         * Flag indicating encoding sytle.  This is defaulted to Logical, since that's what the parser needs.
         */
        public COID.FieldEncode FieldEncoding { get; protected set; } = COID.FieldEncode.EmbedAllButArrays;


        /*!
         * Default constructor.
         */
        protected CExpressionBase()
        {
            InsideStrings = new List<string>();
            OutsideStrings = new List<string>();
        }

        /*!
         * Constructor.
         * @param  block   The block in which this expression belongs to.
         */
        protected CExpressionBase(CBlockBase block)
        {
            Block = block;
            TokenStreamIsFragmented = false;
            InsideStrings = new List<string>();
            OutsideStrings = new List<string>();
            // Only this constructor seeds the inside strings with the block's name. The default
            // and copy constructors start with empty lists.
            InsideStrings.Add(Block.BlockName + " Block");

        }

        /*!
         * Copy Constructor.
         * Copy constructor for making copies of the expression object...usually called from the pure virtual
         * Clone() function of derived classes.
         * @param expression   The source of the expression to copy.
         */
        protected CExpressionBase(CExpressionBase expression)
        {
            // The lists are always new and never copied from the source, so the copy starts with
            // no display strings.
            if (this != expression) // targeted protection against self assignment
                this.Block = expression.Block;
            InsideStrings = new List<string>();
            OutsideStrings = new List<string>();
        }

        /*!
         * Creates a string that's used in creating the XREF data passed to the compiler.
         * @param oid   COID reference to get the data item reference.
         * @param block  A pointer to the block.
         * @param csrAction   A reference to a string containing the action.
         * @param dataWorks  A pointer to the cross reference list.
         * @param csXRefItem    The cross reference item to create.
         * @return The length of the cross reference item, or 0 if it can not be created.
         */
        public static uint CreateXRefLineItem(COID oid, CBlockBase block, string csrAction, CDataWorks dataWorks, out string csXRefItem)
        {
            // If the data item is not found, the out string is empty and the return value is 0, so
            // callers should test the length.
            CDataItem de = dataWorks.FindByOID(oid);
            if (de != null)
            {
                string cs = de.Tagname;
                csXRefItem = cs;
                csXRefItem += ","; // the delimitor
            }
            else
            {
                //Already during XRef File generation process, so debug Assert should never Occur
                App.DebugAssert(false, "data item not found");
                csXRefItem = "";
                return 0;
            }

            string csEID = de.GetAlias();
            csXRefItem += csEID; 
            csXRefItem += ",";
            string csfcName = block.GetFlowchart().GetName();
            int pos;
            // Commas in the flowchart name are replaced with dashes, because a comma is the field
            // delimiter of the line. For example, Main,Loop becomes Main-Loop.
            while ((pos = csfcName.IndexOf(',')) != -1)
                csfcName = csfcName.Substring(0, pos) + "-" + csfcName.Substring(pos + 1); // flowchart name

            csXRefItem += csfcName;
            csXRefItem += ",";
            string csBlockNo = "";
            // The block number is required only when the block has one. Blocks without a number
            // get an empty field after the "Blk# " text.
            if (block.HasBlockNumber())
            {
                csBlockNo = block.GetBlockNumberText();
                if (string.IsNullOrEmpty(csBlockNo))
                    return 0;
            }

            csXRefItem += "Blk# "; // and block number
            csXRefItem += csBlockNo;
            csXRefItem += ",";

            string cs2 = block.GetBlockTypeString(); // block type
            //do not localize
            csXRefItem += cs2;
            csXRefItem += ",";

            csXRefItem += csrAction;
            csXRefItem += "\n";
            // The returned value is the length of the whole line, including the trailing newline,
            // so 0 only ever means the line was not made.
            return (uint)csXRefItem.Length;

        } //CreateXRefLineItem

        /*!
         * This function splits up the strings into discete individual code elements without
         * spaces, seperately. Parenthesis and comma characters are seperated as well.
         * @param csInput   The unsplit expression string.
         * @return              The split expression as an array.
         */
        public static List<string> SplitExpressionString(string csInput)
        {
            // The input is trimmed first, so the loop ends once the last field has been taken and
            // GetNextField is never called on trailing whitespace.
            csInput = csInput.Trim();
            List<string> splitArr = new List<string>();

            // main parsing loop
            while (csInput.Length > 0)
            {
                string field = GetNextField(ref csInput);

                // stick it in the array
                splitArr.Add(field);
            }
            return splitArr;
        } // SplitExpressionString

        /*!
         * This function returns a string token based on a callers input string.
         * This function does not preserve the input string; that is left
         * for the caller.
         * @param csInput    A reference to the source input string.
         * @param <B><I>Returns</I></B>  a string representing the extracted token.
         */
        public static string GetNextField(ref string csInput)
        {
            string field = "";

            // find start of next field
            int i = 0;
            while (i < csInput.Length && char.IsWhiteSpace(csInput[i]))
                i++;

            csInput = csInput.Substring(i);

            // parse the code element
            i = 0;
            // The input must contain something other than whitespace. Once it is trimmed down to
            // nothing, indexing the first character throws.
            switch (csInput[0])
            {
                case '(':
                case ')':
                case ',':
                case '=':
                    // key characters, 1 char only
                    field = csInput.Substring(0, 1).Trim();
                    csInput = csInput.Substring(1);
                    break;

                // A character constant is always taken as exactly three characters, the quotes
                // plus one character, so an escaped or unterminated constant is cut off at three.
                case '\'': // a character constant
                    field = csInput.Substring(0, 3).Trim();
                    csInput = csInput.Substring(3);
                    break;

                case '|': // interchange identifier
                    App.DebugAssert(csInput[i + 1] == '~');
                    int j = i;
                    // The search starts two characters in so the opening |~ isn't matched. If no
                    // closing ~| is found, IndexOf returns -1 and k becomes 1, which the assert
                    // catches in debug builds only.
                    int k = csInput.IndexOf("~|", j + 2) + 2;
                    App.DebugAssert(k >= 2);

                    field = csInput.Substring(j, k - j);
                    csInput = csInput.Substring(k);
                    break;
                case '$':
                    while (i < csInput.Length)
                    {
                        // A $ field runs over hex digits, dots and brackets. For example, $1A.2[3]
                        // is read as one field.
                        if ("$0123456789abcdefABCDEF.[]".IndexOf(csInput[i]) < 0) //strspn 1  
                            break;
                        i++;
                    }
                    field = csInput.Substring(0, i).Trim();
                    csInput = csInput.Substring(i);
                    break;
                // Plus and minus are always single-character fields, so a sign is split from the
                // number that follows it, and a unary minus can be told apart later.
                case '+':
                case '-':
                    field = csInput.Substring(0, 1);
                    csInput = csInput.Substring(1);
                    break;

                default: // any reserved word, or symbol (dataworks specifier)
                    // parse constants
                    if (char.IsDigit(csInput[i]))
                    {
                        // A digit starts a number that may contain dots and x. A number that
                        // starts with 0x (or 0X) is hex, so the letters a to f continue it as well,
                        // and 0x1F stays one field.
                        bool hex = csInput.StartsWith("0x", StringComparison.OrdinalIgnoreCase);
                        while (i < csInput.Length && ((char.IsDigit(csInput[i]) || csInput[i] == '.') || csInput[i] == 'x'
                               || (hex && (i == 1 || Uri.IsHexDigit(csInput[i])))))
                        {
                            i++;
                        }
                    }
                    // parse reserved words
                    else if (char.IsLetter(csInput[i])) // _ now used for enumeration replacement in use in Flowchart expressions
                    {
                        // Names may contain underscores, dots and brackets, so a dotted or indexed
                        // reference such as A.B[2] stays in one field.
                        while (i < csInput.Length && ((char.IsLetterOrDigit(csInput[i]) || csInput[i] == '_') 
                            || ".[]".IndexOf(csInput[i]) >= 0
                            ))
                        { // strspn 6
                            i++;
                        }
                    }
                    else
                    {
                        // its a symbol
                        while (i < csInput.Length && !char.IsLetterOrDigit(csInput[i])
                            && !char.IsWhiteSpace(csInput[i]) )
                        { // "strspn 7"
                            i++;
                        }
                    }

                    // extract from the expression
                    field = csInput.Substring(0, i);
                    csInput = csInput.Substring(i);
                    break;

            }

            return field;

        } // GetNextField

        /*!
         * This function provides a unique way of finding a startup expression.
         * @note The FlowWorks framework finds the "on false" as the startup expression
         * because it expects it to be in every BEGIN statement.
         * @return True if found.
         */
        public virtual bool IsSimulationExpression()
        {
            return false;
        }

        /*!
         * Adds the display line of one parameter or local: the type text and the tag name (with
         * its value text, if any) inside the block, and its label outside (P or L and its
         * position, or the label prefix given).
         */
        public void FormatTransientExpressionString(CDataItem dataItem, List<string> insideStrings, List<string> outsideStrings,
                                                    string typeString, int index, string valueString, string labelPrefix)
        {
            string line = "  " + typeString + "\t" + dataItem.Tagname;
            if (!string.IsNullOrEmpty(valueString))
                line += " = " + valueString;
            insideStrings.Add(line);
            outsideStrings.Add((labelPrefix ?? (dataItem.IsParam() ? "P" : "L")) + index);
        }

        /*!
         * This function generates parse errors for the block that created the
         * error.
         * @param      Always false.
         */
        public bool ParseError()
        {
            string csError = string.Format(FlowWorks_Resources.BlockExpression_ParsingError, k.BlkType2Text[Block.BlockType], Block.Address);

            Block.ErrorQueue.Enqueue(new BuildMessage(ToolType.FlowView, Block.Context, Severity.Error, csError));
            // The expression text and the parsed state are both cleared, so a failed parse leaves
            // the block empty rather than half parsed.
            Block.ExpressionString = "";
            Block.Expression.Empty();
            return (false);

        } // ParseError

        /*!
         * This function saves an error or warning message intended for the block to the build information queue.
         * It post-fixes the message if it is being called from a batch validation (which will notify the user of post-validation errors,
         * not during post-build validation (which is handled at build-time by the normal push/pop interface.
         * @param mode   The validate mode (0=during actual parsing, 1=post-build, 2=post-build validation.
         * @param message   The message to send.
         * @param severity   The severity of the message.
         * @return   This function always returns false.
         */
        public bool AddValidationError(ValidateMode mode, string message, Severity severity)
        {
            // FunctionPoint validation drops the message and returns true. Parsing mode only keeps
            // the message in ParseErrorMsg and also returns true. Only the other modes enqueue a
            // message and return false.
            if (mode == ValidateMode.FunctionPoint) return true;
            else if (mode == ValidateMode.Parsing) { ParseErrorMsg = message;  return true; }        // just catching error message, Batch parsing doesn't require them, but inC# we need them when errors happen

            // educate the message as to the type of block, and its occurrence
            if (mode == ValidateMode.Build)
            {
                switch (Block.Type)
                {
                    case BlockType.Begin:
                        message = "Begin Block: " + message;
                        break;

                    case BlockType.Enable:
                        message = "Enable Block: " + message;
                        break;

                    case BlockType.Freeze:
                        message = "Freeze Block: " + message;
                        break;

                    default:
                        message = string.Format("Block {0}: {1}", Block.Number, message);
                        break;
                }

            }

            // qualify messages directly being sent to the user interface
            BuildMessage pMsg = new BuildMessage(ToolType.FlowView, Block.Context, severity, message);
            Block.ErrorQueue.Enqueue(pMsg);

            // Post-build messages are also sent to the global build information, on top of the
            // block's own queue.
            if (mode == ValidateMode.Build)
                BuildInformation.AddMessage(pMsg);

            return (false);

        } // AddValidationError

        /*!
         * This function creates a data item reference for its block.
         * @param csOID   A string representing a COID.
         * @param context  Oid for a data item to provide context.
         * @return        A linked data item reference pointer.
         */
        public CDataItemRef CreateDataItemRef(string csOID, COID context)
        {
            // A leading $ is dropped before the string is read as a logical OID.
            if (csOID.StartsWith("$"))
                csOID = csOID.Substring(1);

            COID oid = new COID(csOID, COID.OIDType.DALSALIA);

            CDataItem de = Block.DataWorks.FindByOID(oid);

            // The lookup is asserted only in debug builds. In release a missing item is passed on
            // as null.
            Debug.Assert(de != null);

            return new CDataItemRef(de, context);

        } // CreateDataItemRef


        /*!
          * This function creates a data item refernece for its block.
          * @param di    A pointer to a data item.
          * @param context   Context to provide OID.
          * @return    A pointer to a data item reference.
          */
        public CDataItemRef CreateDataItemRef(CDataItem di, COID context)
        {

            return new CDataItemRef(di, context);

        } // CreateDataItemRef

        /*!
         * Sets the value for the current block.
         * @param block The block to set as source of data items.
         */
        public void SetFlowBlock(CBlockBase block)
        {
            Block = block;
            // The expression is rebuilt against the new block's data, so the parse tree doesn't
            // keep references from the old block.
            Refresh();

        } // SetFlowBlock

        /*!
         * Gets the source for the current block.
         * @return   A pointer to the block that is the source of data items expression.
         */
        public CBlockBase GetFlowBlock()
        {
            return Block;

        } // GetFlowBlock

        /*!
         * Gets the flowchart of the current chart.
         * @return  A pointer to the flowchart.
         */
        public CFlowchart GetFlowchart()
        {
            CFlowchart pToBeReturned = null;

            if (Block != null)
                pToBeReturned = Block.GetFlowchart();

            return pToBeReturned;

        } // GetFlowchart

        /*!
         * Returns true/false indicating whether the block in which the
         * expression lives is in a subchart.
         * @return   if in a subchart.
         */
        public bool IsInSubchart()
        {
            if (Block == null)
                return false;

            CFlowchart fc = Block.GetFlowchart();
            // This assumes the block is attached to a flowchart. Only a null Block is handled.
            return fc.Kind == FCKind.Subchart ? true : false;

        } // IsInSubchart

        /*!
         * Returns true/false indicating whether the block in which the
         * expression lives is in a standard chart.
         * @return   True if in standard chart.
         */
        public bool IsInStandardChart()
        {
            if (Block == null)
                return false;
            CFlowchart fc = Block.GetFlowchart();
            return fc.Kind == FCKind.Standard ? true : false;

        } // IsInStandardChart


        /*!
         * Determines whether the token stream in the expression is fragmented. 
         * @return True if is fragmented.
         */
        public bool IsTokenStreamFragmented()
        {
            return TokenStreamIsFragmented;

        } //IsTokenStreamFragmented

        //===============================================================
        protected bool WordWrapTag(string buf, out string csLine1, out string csLine2)
        {
            // Keep this just to pass back the string...

            csLine1 = buf;
            // The second line is always empty, so GetTagSplit returns the whole tag in first and
            // only padding in last.
            csLine2 = "";

            return true;
        }




        /*!
         * Get the token split portion.
         * @param tag  An input tag/symbol name.
         * @param first Tag destination.
         * @param lastpad  Padding for last segment/line of split.
         * @param last  Destination for the symbol/tag last split segment.
         * @return      A boolean indicating success or failure. 
         * @remains 
         * Given the specified string, return the first segment
         * that is designed to fit on one Pico block (15 or fewer characters),
         * followed by the specific padding required and/or the tack on trailing
         * segment.  In most cases, the last segment will tack on to the end of
         * the Pico input block, then these two results should be concatenated together.
         */
        protected bool GetTagSplit(string tag, out string first, int lastpad, out string last)
        {
            first = "";
            last = "";

            if (String.IsNullOrEmpty(tag))
                return true;

            int wraplen = tag.Length;
            // A tag of up to 15 characters fits on one block and gets no padding.
            if (wraplen <= 15)
            {
                first = tag;
                return true;
            }

            string csTmpLast;
            if (!WordWrapTag(tag, out first, out csTmpLast))
                return false;

            // Padding is added only when the tag is longer than 15 characters.
            for (int i = 0; i < lastpad; i++)
                last = last + " ";

            last = last + csTmpLast;

            return true;
        } // GetTagSplit

        /*!
         * This function does string parsing similar to tag parsing.
         * @param tag  An input string.
         * @param first Destination of first segment.
         * @param lastpad  Padding for second segment.
         * @param last   Destination of second segment.
         * @return  casting to true when done on everything short and longstring.
         * \n
         * If the string displayed is 15 chars or less, no need to do any new parses.
         * (including double quotes, which are found as the first and last characters)
         * ie:  "abcdefghi"  is 11 chars... it is good to go.  no changes are made.
         * \n
         * if the string is longer than 15 chars... it will be split in two.  It's possible to lap
         * the second string as many times as needed, but it will still require a three block
         * set for displaying.
         * 
         * try this example:  "abcdefghijklmn"  = 16 chars.
         * 
         * becomes:   "abcdefghij
         *          klmn"
         * If had opening quote, had to create closing quote.
         * \n
         * if count rolled past 14 chars... It needs to have two double quotes added.
         * add double quotes (the first and last characters only, as there may be more than two).
         */
        protected bool GetStringSplit(string tag, out string first, int lastpad, out string last)
        {
            string csTmpTag = tag;
            int wraplen = 15;
            last = "";
            first = "";

            // if it's empty, there's nothing to do...  return quickly.
            if (String.IsNullOrEmpty(csTmpTag))
            {
                // An empty or null tag is shown as a pair of quotes, so a string constant never
                // displays as blank.
                first = "\"\"";
                return true;
            }

            int length = csTmpTag.Length;
            if (csTmpTag[0] != '"')
            {
                csTmpTag = "\"" + csTmpTag;            // add quotes for strings not supplied with them...
            }
            // This tests the last character of the original tag, not csTmpTag. A one-character tag
            // of a single quote therefore gets a closing quote added and becomes two quotes.
            if (tag[length - 1] != '"')
            {
                csTmpTag += "\"";
            }
            // The length is measured again after quoting, so the 15-character limit includes the
            // quotes. For example, abcdefghijklm (13 characters) becomes 15 with its quotes and
            // still fits on one line.
            length = csTmpTag.Length;                // get new length after possible modifications

            if (length <= wraplen) // smaller then or equal to one line, return string unmodified
            {
                first = first + csTmpTag;
                return true;
            }

            string csTemp = csTmpTag.Substring(0, wraplen);     // else, it's a string longer then 15 chars...
            first = first + csTemp;

            // The remainder is everything after the first line of wrap length characters.
            csTmpTag = csTmpTag.Substring(wraplen);    // (it's going to use more then one block)
            // This keeps at most the first 11 characters of that remainder.
            csTemp = csTmpTag.Substring(0, Math.Min(wraplen - 4, csTmpTag.Length));
            last = csTemp;                   // take the next few chars and add '..." if they are text

            if (csTmpTag.Length > (wraplen - 4))            // strlen past the constant initial 11 why copy the end data of the string,
            {                                           // has to be done arbitrarily, as it's designed this way,  yeh, add an elipse and a quote..

                length = last.Length;                            // strlen requires setting up for usage each time
                // An ellipsis and a closing quote are added only when the tail doesn't already end
                // in a quote, so a tail that keeps the original closing quote is left as it is.
                if (last[length - 1] != '"')          // it the last character of a string is a quote... just return it... otherwise
                {
                    last = last + "...\"";
                }
            }
            return true;
        } // GetStringSplit

        /*!
         * This an Empty function unless for label
         */
        protected bool PadStringWithBlanks(int padlength, string str)
        {
            if (padlength < 1)
            {
                return false;
            }
            else
            {
                for (int i = 1; i <= padlength; i++)
                {
                    // Strings are immutable and str is passed by value, so the padding never
                    // reaches the caller. Only the return value is seen.
                    str += " ";
                }
                return true;
            }

        } // PadStringWithBlanks
    }

} // end namespace

/*********************************** end *************************************/
