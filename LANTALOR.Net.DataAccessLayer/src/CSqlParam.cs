/*
 * Turns one text fragment of a stored query into a table, a column, a comparison or ordering
 * modifier and an item name, choosing the parse by the clause type given to the constructor. Type
 * and Modifier are kept as enum-name strings and parsed back on every read, while the query OID,
 * item OID and item RTID setters keep their hex string fields in step. A Where modifier packs a
 * comparison together with an AND/OR bit, which GetCompareModifier and GetAndOrModifier split
 * apart again. GetQueryString renders the fragment with the item OID's hex value, and ToString
 * renders it with the sequence number and the "::=" item name.
 */
using System;
using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.DataAccessLayer
{
	/// <summary>
	/// One parsed element of a stored query: table, column, comparison or ordering modifier, and
	/// the item the value comes from.
	/// </summary>
	public class CSqlParam
	{
		private static UpgradeLog Log;
		private const string TagId = @"::=";

		/// <summary>
		/// Hex text of QueryOID, written by its setter; assigning this field directly does not
		/// change QueryOID.
		/// </summary>
		public string _queryOIDValue;
		/// <summary>
		/// Holds the SqlItemType name; Type parses it on every read, so a null or unknown name
		/// throws there.
		/// </summary>
		public string _type;

		public int Sequence;

		/// <summary>
		/// Enum.Parse reads back whatever ToString wrote, including a combined value such as a
		/// comparison with AND, so the round trip holds.
		/// </summary>
		public string _modifier;

		public string TableName;
		public string Column;

		public string _itemOIDValue;
		public string _itemRTIDValue;

		public string ItemName;

		private COID _queryOID;
		private COID _itemOID;
		private CRTID _itemRTID;

		public Dictionary<string, SqlModifier> String2Modifier = new Dictionary<string, SqlModifier>()
		{
			{ "ASC", SqlModifier.ASC },
			{ "DESC", SqlModifier.DESC },

			{ "=", SqlModifier.EQ },
			{ "<>", SqlModifier.NE },
			{ "<", SqlModifier.LT },
			{ ">", SqlModifier.GT },
			{ "<=", SqlModifier.LTEQ },
			{ ">=", SqlModifier.GTEQ },
			{ "LIKE", SqlModifier.LIKE },

			{ "AND", SqlModifier.AND },
			{ "OR", SqlModifier.OR },
		};

		public static void SetLog(UpgradeLog log)
		{
			Log = log;
		}
		public COID QueryOID
		{
			get => _queryOID;
			set
			{
				// Setting a value equal to the current one by COID's == leaves the hex mirror
				// untouched.
				if (_queryOID == value)
					return;
				_queryOID = value;
				// A value that differs from the current one must be non-null, since HexValue is
				// read from it; the ItemOID and ItemRTID setters follow the same rule.
				_queryOIDValue = _queryOID.HexValue;
			}
		}

		public SqlItemType Type
		{
			get => (SqlItemType)Enum.Parse( typeof( SqlItemType ), _type );
			set => _type = value.ToString();
		}

		public SqlModifier Modifier
		{
			get => (SqlModifier)Enum.Parse( typeof( SqlModifier ), _modifier );
			set => _modifier = value.ToString();
		}

		public COID ItemOID
		{
			get => _itemOID;
			set
			{
				if (_itemOID == value)
					return;
				_itemOID = value;
				_itemOIDValue = _itemOID.HexValue;
			}
		}

		public CRTID ItemRTID
		{
			get => _itemRTID;
			set
			{
				if (_itemRTID == value)
					return;
				_itemRTID = value;
				_itemRTIDValue = _itemRTID.HexValue;
			}
		}

		/// <summary>
		/// A null part shows as empty text, e.g. a null table with column "Id" gives ".Id".
		/// </summary>
		public string Field => TableName + "." + Column;

		/// <summary>
		/// Leaves every field null and Sequence at 0, so Type and Modifier cannot be read until
		/// they are set.
		/// </summary>
		public CSqlParam()
		{
		}

		public CSqlParam( SqlItemType type, string csItem, int sequence )
		{
			// Must come before the switch, which reads Type back through Enum.Parse.
			Type = type;
			// Stored one-based; callers pass a zero-based index.
			Sequence = sequence + 1;

			// A type with no case here parses nothing and leaves table, column and item unset.
			switch (Type)
			{
				case SqlItemType.Select:
					ParseSelectType( csItem );
					break;
				case SqlItemType.Where:
					ParseWhereType( csItem );
					break;
				case SqlItemType.Value:
					ParseValueType( csItem );
					break;
				case SqlItemType.Set:
					ParseSetType( csItem );
					break;
				case SqlItemType.From:
					ParseTableType( csItem );
					break;
				case SqlItemType.Order:
					ParseOrderType( csItem );
					break;
				case SqlItemType.Into:
					ParseIntoType( csItem );
					break;
			}
		}

		private void ParseSelectType( string csItem )
		{
			// e.g. "Orders.Id" gives table "Orders" and column "Id"; text without a dot throws on
			// index 1.
			string[] csTokens = csItem.Split( new[] { '.' } );
			TableName = NormalizeTableName( csTokens[ 0 ].Trim() );
			Column = csTokens[ 1 ].Trim();
		}

		private void ParseWhereType( string csItem )
		{
			// Tokens must be separated by single spaces, e.g. "T.Col >= ::=Level1 AND" gives table
			// T, column Col, GTEQ with AND, and item "Level1".
			string[] csTokens = csItem.Split( new[] { ' ' } );
			string[] tableCol = csTokens[ 0 ].Split( new[] { '.' } );
			TableName = NormalizeTableName( tableCol[ 0 ].Trim() );
			Column = tableCol[ 1 ].Trim();
			Modifier = GetModifierFromString( csTokens[ 1 ] );
			ItemName = NormalizeItemName( csTokens[ 2 ].Trim() );
			// A fourth token is the AND/OR joining this condition to the next; it is ORed into the
			// comparison bits.
			if (csTokens.Length > 3)
				Modifier |= GetModifierFromString( csTokens[ 3 ] );
			else
				Modifier |= SqlModifier.None;
		}

		private void ParseValueType( string csItem )
		{
			// The whole fragment is the item name.
			ItemName = NormalizeItemName(csItem);
		}

		private void ParseSetType( string csItem )
		{
			// e.g. "T.Col = :Item" gives EQ and item "Item"; fewer than three tokens throws.
			string[] ar = csItem.Trim().Split(new[]{' '});
			string[] em = ar[0].Split(new[]{'.'});
			TableName = NormalizeTableName(em[0].Trim());
			if (TableName.Contains(" "))
				TableName = "[" + TableName + "]";
			Column = em[1].Trim();
			Modifier = GetModifierFromString(ar[1]);
			ItemName = NormalizeItemName(ar[2]);
		}

		private void ParseTableType( string csItem )
		{
			TableName = NormalizeTableName(csItem);
		}

		private void ParseOrderType( string csItem )
		{
			string[] ar = csItem.Trim().Split(new[]{' '});
			// The direction is optional: "T.Col DESC" gives DESC, "T.Col" gives None.
			Modifier = ar.Length > 1 ? GetModifierFromString(ar[1]) : SqlModifier.None;
			string[] ar1 = ar[0].Split(new[]{'.'});
			TableName = NormalizeTableName(ar1[0].Trim());
			Column = ar1[1].Trim();
		}

		private void ParseIntoType( string csItem )
		{
			string[] ar = csItem.Split(new[]{'.'});
			TableName = NormalizeTableName(ar[0].Trim());
			Column = ar[1].Trim();
		}

		/// <summary>
		/// Spaces become "~_~" and the name is bracketed unless it already has a bracket, e.g. "My
		/// Table" gives "[My~_~Table]".
		/// </summary>
		public static string NormalizeTableName( string tableName )
		{
			if (!tableName.Contains(" "))
				return tableName;
			tableName = tableName.Replace(" ", "~_~");
			// An already bracketed "[My Table]" becomes "[My~_~Table]" without a second pair of
			// brackets.
			if (!tableName.Contains("["))
				tableName = "[" + tableName + "]";
			return tableName;
		}

		/// <summary>
		/// Strips a leading "::=" or ":" marker, e.g. "::= Level1" gives "Level1".
		/// </summary>
		public static string NormalizeItemName( string csItem )
		{
			csItem = csItem.Trim();
			// "::=" is tested before ":" because it also starts with a colon; the other order
			// would leave ":=" on the name.
			if (csItem.StartsWith(TagId))
				return csItem.Substring(3).Trim(); 
			if (csItem.StartsWith(":"))
				return csItem.Substring(1).Trim();
			return csItem.Trim();
		}

		public string GetQueryString()
		{
			// Uses the item's hex OID, or an empty string when no item is set.
			string csQID = ItemOID == null ? "" : ItemOID.HexValue ?? "";
			switch (Type)
			{
				case SqlItemType.Select:
					return $"{TableName ?? ""}.{Column} = {csQID}";
				case SqlItemType.From:
					return TableName ?? "";
				case SqlItemType.Where:
					string cmp = GetCompareModifier(Modifier);
					string andOr = GetAndOrModifier(Modifier);
					if (andOr != "")
						andOr = " " + andOr;
					// With EQ and AND this gives "T.Col = <hex>  AND", with two spaces before AND;
					// a lone EQ ends in a space.
					return $"{TableName ?? ""}.{Column} {cmp} {csQID} {andOr}";
				case SqlItemType.Order:
					// Otherwise the enum name is printed, e.g. DESC gives "T.Col DESC".
					if (Modifier == SqlModifier.None)
						return $"{TableName ?? ""}.{Column}";
					return $"{TableName}.{Column} {Modifier}";
				case SqlItemType.Into:
					return $"{TableName ?? ""}.{Column}";
				case SqlItemType.Value:
					// A Value item renders as the bare hex OID, or empty text when no item is set.
					return csQID ?? "";
				case SqlItemType.Set:
					return $"{TableName ?? ""}.{Column} = {csQID}";
			}
			return "";
		}

		public override string ToString()
		{
			switch (Type)
			{
				case SqlItemType.Select:
					return $"{Sequence} {Type} {TableName ?? ""}.{Column ?? ""}";
				case SqlItemType.From:
					return $"{Sequence} {Type} {TableName ?? ""}";
				case SqlItemType.Where:
					string cmp = GetCompareModifier(Modifier);
					string andOr = GetAndOrModifier(Modifier);
					if (andOr != "")
						andOr = " " + andOr;
					// Shows the item name rather than its OID, e.g. sequence 2 gives "2 Where
					// T.Col >= ::=Level1 OR"; NormalizeItemName strips that "::=" again.
					return $"{Sequence} {Type} {TableName ?? ""}.{Column ?? ""} {cmp} ::={ItemName}{andOr}";
				case SqlItemType.Order:
					if (Modifier == SqlModifier.None)
						return $"{Sequence} {Type} {TableName ?? ""}.{Column ?? ""}";
					return $"{Sequence} {Type} {TableName ?? ""}.{Column ?? ""} {Modifier}";
				case SqlItemType.Into:
					return $"{Sequence} {Type} {TableName ?? ""}.{Column ?? ""}";
				case SqlItemType.Value:
					return $"{Sequence} {Type} ::={ItemName}";
				case SqlItemType.Set:
					return $"{Sequence} {Type} {TableName ?? ""}.{Column ?? ""} = ::={ItemName}";
			}
			return "";
		}

		public static string GetCompareModifier( SqlModifier modifier )
		{
			// AND/OR bits are cleared first so a combined value like EQ|AND still maps to "=".
			modifier &= ~(SqlModifier.AND | SqlModifier.OR);
			switch (modifier)
			{
				case SqlModifier.ASC:
					return "ASC";
				case SqlModifier.DESC:
					return "DESC";
				case SqlModifier.EQ:
					return "=";
				case SqlModifier.NE:
					return "<>";
				case SqlModifier.LT:
					return "<";
				case SqlModifier.GT:
					return ">";
				case SqlModifier.LTEQ:
					return "<=";
				case SqlModifier.GTEQ:
					return ">=";
				case SqlModifier.LIKE:
					return "LIKE";
			}
			// Anything without a case above, such as None, gives the text "None".
			return "None";
		}

		public static string GetAndOrModifier( SqlModifier modifier )
		{
			// AND is tested first, so a value carrying both bits yields "AND".
			if ((modifier & SqlModifier.AND) != 0)
				return "AND";
			if ((modifier & SqlModifier.OR) != 0)
				return "OR";
			return "";
		}

		/// <summary>
		/// Matching is exact and case-sensitive after trimming; anything unknown gives NONE.
		/// </summary>
		public static SqlModifier GetModifierFromString( string csModifier )
		{
			// Only the outer whitespace is trimmed, so "asc" or "and" give None; a null string
			// throws on Trim.
			switch (csModifier.Trim())
			{
				case "ASC":
					return SqlModifier.ASC;
				case "DESC":
					return SqlModifier.DESC;
				case "=":
					return SqlModifier.EQ;
				case "<>":
					return SqlModifier.NE;
				case "<":
					return SqlModifier.LT;
				case ">":
					return SqlModifier.GT;
				case "<=":
					return SqlModifier.LTEQ;
				case ">=":
					return SqlModifier.GTEQ;
				case "LIKE":
					return SqlModifier.LIKE;
				case "AND":
					return SqlModifier.AND;
				case "OR":
					return SqlModifier.OR;
			}
			return SqlModifier.None;
		}
	}
}
