/*
 * Collects error messages as a list of strings: HasErrors reports whether any entries exist and
 * ResetErrors empties the list. AddFromErrorList copies another list's messages into this one,
 * optionally indenting each with spaces.
 */
using System.Collections.Generic;
using System.Text;

namespace LANTALOR.Net.Utilities
{
    public class ErrorList : List<string>
    {
        public bool HasErrors => Count > 0;

        public void ResetErrors()
        {
            if (Count > 0)
                Clear();
        }

        public void AddFromErrorList(ErrorList errorList)
        {
            AddFromErrorList(errorList, 0);
        }

        public void AddFromErrorList(ErrorList errorList, int indent)
        {
            var stringBuilder = new StringBuilder();
            foreach (var error in errorList)
            {
                // The one builder is reused, so clearing Length drops the previous message. For
                // example, indent 2 turns "Bad" into "  Bad".
                stringBuilder.Length = 0;
                for (var index = 0; index < indent; ++index)
                    stringBuilder.Append(' ');
                stringBuilder.Append(error);
                Add(stringBuilder.ToString());
            }
        }
    }
}
