using System.Collections.Generic;
using System.IO;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
	public class MathTree
	{
		public CMathNode Root { get; private set; }
		// The reversed polish notation used to construct the tree
		private Stack<CMathNode> _rpnStack;
		public int _depth;
		private int _pad;
		private int _nodeDepth;   // Depth of the current node during processing
		private List<CMathNode> _operationList;

		public MathTree(List<CMathNode> postfixList)
		{
			// The stack is filled in list order, so the last postfix entry (the final operator) is
			// on top and becomes the root.
			_rpnStack = new Stack<CMathNode>(postfixList);
			_depth = 0;
			Root = _rpnStack.Pop();
			AddOperation(Root);
		}

		/// <summary>
		/// Operands are popped right first, then left, because postfix order puts the right operand
		/// nearest the operator.
		/// </summary>
		public void AddOperation(CMathNode parentNodeEx)
		{
			switch (parentNodeEx.NodeType)
			{
				case NodeType.Operator:
				case NodeType.Function:
					// A two-operand node is detected by ParamCount while a one-operand node is
					// detected by OperandCount; a node matching neither gets no leaves.
					if (parentNodeEx.OperandCount == 1)
					{
						AddLeaf(parentNodeEx, LeafType.Left);
					}
					else if (parentNodeEx.ParamCount == 2)
					{
						AddLeaf(parentNodeEx, LeafType.Right);
						AddLeaf(parentNodeEx, LeafType.Left);
					}
					break;
				default:
					App.DebugAssert(false, "Node type must be Operation or Function");
					break;
			}
		}

		/// <summary>
		/// Pops the next postfix entry, attaches it under the parent on the given side and recurses
		/// into it when it is itself an operation or function.
		/// </summary>
		public void AddLeaf(CMathNode parentNodeEx, LeafType leafType)
		{
			// The depth counter only rises and falls around the recursion; it is back to its
			// starting value when AddLeaf returns.
			_depth++;
			CMathNode node = _rpnStack.Pop();
			node.SetLeafType(leafType);
			switch (node.NodeType)
			{
				case NodeType.Operand:
					parentNodeEx.Leaves[leafType] = node;
					node.Parent = parentNodeEx;
					break;
				case NodeType.Operator:
				case NodeType.Function:
					parentNodeEx.Leaves[leafType] = node;
					node.Parent = parentNodeEx;
					AddOperation(node);
					break;
			}
			_depth--;
		}

		public List<CMathNode> GetInfixList()
		{
			List<CMathNode> infixList = new List<CMathNode>();
			InfixTraverse(Root, infixList);
			return infixList;
		}

		/// <summary>
		/// Recursive private method to traverse the nodes in the expression tree
		/// and put the contents of the nodes into the infixList
		/// </summary>
		/// <param name="node"></param>
		/// <param name="infixList"></param>
		private static void InfixTraverse(CMathNode node, List<CMathNode> infixList)
		{
			if (node.LeftLeaf.IsOperator)
			{
				InfixTraverse(node.LeftLeaf, infixList);
			}
			else
			{
				if (node.LeftLeaf != null)
					infixList.Add(node.LeftLeaf);
			}
			infixList.Add(node);
			if (node.RightLeaf != null && node.RightLeaf.IsOperator)
			{
				InfixTraverse(node.RightLeaf, infixList);
			}
			else
			{
				if (node.RightLeaf != null)
					infixList.Add(node.RightLeaf);
			}
		}

		/// <summary>
		/// Debug method to dump the contents of the expression tree
		/// </summary>
		public void Dump(string csExpression, string path)
		{
			_operationList = new List<CMathNode>();
			TraverseTree(Root);                                 // Find where the emitted operations will execute
			// Moves the first operation found to the end of the list, so the printed list starts
			// at the second one and ends with the first.
			_operationList.Add(_operationList[0]);              // Next one will be the exe node (0)
			_operationList.RemoveAt(0);                         // Remove it but put emission data at end
			_pad = 0;
			_nodeDepth = 0;

			// Print the mathematical expression at the top of the dump file
			using (StreamWriter sw = new StreamWriter(path))
			{
				sw.WriteLine(csExpression ?? "");

				// Show where we will emit the operation endcodes
				sw.Write(" OpList: ");
				foreach (CMathNode node in _operationList)
				{
					sw.Write($"{node.Operator},");
				}
				sw.WriteLine();
				DumpNode(sw, Root, LeafType.None);
				sw.WriteLine();

				sw.Close();
			}
		}

		/// <summary>
		/// In-order walk that collects only operation and function nodes: left subtree, the node
		/// itself, then right subtree.
		/// </summary>
		private void TraverseTree(CMathNode node)
		{
			if (node.LeftLeaf.IsOperator || node.LeftLeaf.IsFunction)
				TraverseTree(node.LeftLeaf);
			_operationList.Add(node);
			if ((node.RightLeaf != null) && (node.RightLeaf.IsOperator || node.RightLeaf.IsFunction))
				TraverseTree(node.RightLeaf);
		}

		/// <summary>
		/// Recursive debug method to dump the mathematical operator to a given text file
		/// </summary>
		/// <param name="sw"></param>
		/// <param name="node"></param>
		public void DumpNode(StreamWriter sw, CMathNode node, LeafType leaf)
		{
			if (node == null)
			{
				sw.Write($"{_nodeDepth:d2}".PadRight(_pad));
				sw.Write(GetLeafTypeString(leaf));
				sw.WriteLine("none");
				return;
			}

			// Start a new line for this leaf node
			sw.Write($"{_nodeDepth:d2}".PadRight(_pad));
			sw.Write(GetLeafTypeString(leaf));
			sw.WriteLine(node.ToString());

			_nodeDepth++;
			// Indent grows by three per level after the first: depth 1 pads to 4, depth 2 to 7,
			// depth 3 to 10.
			_pad = (_nodeDepth == 0) ? 4 : 4 + 3 * (_nodeDepth - 1);
			switch (node.NodeType)
			{
				case NodeType.Operand:
					break;
				case NodeType.Operator:
				case NodeType.Function:
					DumpNode(sw, node.LeftLeaf, LeafType.Left);
					DumpNode(sw, node.RightLeaf, LeafType.Right);
					break;
			}
			_nodeDepth--;
			_pad = (_nodeDepth == 0) ? 4 : 4 + 3 * (_nodeDepth - 1);
		}
		/// <summary>
		/// Adjusts the pad while walking operator subtrees but writes nothing.
		/// </summary>
		public void DumpNode(CMathNode node, LeafType leafType)
		{
			if (node == null)
				return;

			if (node.IsOperator)
			{
				_pad += 3;
				DumpNode(node.LeftLeaf, LeafType.Left);
				DumpNode(node.RightLeaf, LeafType.Right);
				_pad -= 3;
			}
		}

		private string GetLeafTypeString(LeafType leaf, int paramIndex = 0)
		{
			switch (leaf)
			{
				case LeafType.Left:
					return "L: ";
				case LeafType.Right:
					return "R: ";
				case LeafType.None:
					return "P: ";
			}
			return "  ";
		}

		public override string ToString()
		{
			return "Hello. I'm a MathTree";
		}
	}
}
