namespace LANTALOR.Net.FlowWorks
{
    using System;

    /// <summary>
    /// The data type used for evaluating an expression
    /// </summary>
    public enum MathType : byte
    {
        /// <summary>
        /// Not one of the following options
        /// </summary>
        None,
        /// <summary>
        /// Single bit on or off
        /// </summary>
        Bit,
        /// <summary>
        /// 8-bit unsigned integer
        /// </summary>
        Byte,
        /// <summary>
        /// ASCII (Control special cased)
        /// </summary>
        ASCII,
        /// <summary>
        /// Real four-byte
        /// </summary>
        Float,
        /// <summary>
        /// 16-bit unsigned integer
        /// </summary>
        Word,
        /// <summary>
        /// 32-bit unsigned integer
        /// </summary>
        Dword,
        /// <summary>
        /// Character string
        /// </summary>
        String,
        /// <summary>
        /// Single character
        /// </summary>
        StringChar,
        /// <summary>
        /// Relational operator code
        /// </summary>
        RelOp,
        /// <summary>
        /// Any operand type
        /// </summary>
        Any,
        /// <summary>
        /// Any numeric operand type
        /// </summary>
        Numeric,
        /// <summary>
        /// String span expression
        /// </summary>
        StrSpan
    }
}
