using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LANTALOR.Net.Utilities.DataSets
{
	/// <summary>
	/// Base of the typed tables. The columns are the public properties that the row class declares,
	/// in declaration order (callers and the 8.x upgrader read some tables by column position).
	/// </summary>
	public class TypedTable<TRow> : DataTable, IEnumerable<TRow> where TRow : TypedRow
	{
		protected TypedTable(string tableName) : base(tableName)
		{
			foreach (var property in typeof(TRow).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy(p => p.MetadataToken))
				Columns.Add(property.Name, property.PropertyType);
		}

		public int Count => Rows.Count;

		public TRow this[int index] => (TRow)Rows[index];

		protected void Key(string column) => PrimaryKey = new[] { Columns[column] };

		protected void AutoIncrement(string column) => Columns[column].AutoIncrement = true;

		/// <summary>Gives every column a value for a new row: "" for text, false, 0.</summary>
		protected void DefaultValues()
		{
			foreach (DataColumn column in Columns)
				column.DefaultValue = column.DataType == typeof(string) ? "" : Activator.CreateInstance(column.DataType);
		}

		protected TRow NewTypedRow() => (TRow)NewRow();

		protected override Type GetRowType() => typeof(TRow);

		protected override DataRow NewRowFromBuilder(DataRowBuilder builder) =>
			(DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { builder }, null);

		public IEnumerator<TRow> GetEnumerator() => Rows.Cast<TRow>().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>
	/// Base of the typed rows: a property reads and writes the column of its own name. An empty
	/// (DBNull) cell reads as null for text and as 0/false for values. A deleted row reads the values
	/// it had, or as empty where it has none left (a new row deleted again), so an item deleted while
	/// a block still refers to it can still be shown.
	/// </summary>
	public abstract class TypedRow : DataRow
	{
		protected TypedRow(DataRowBuilder builder) : base(builder) { }

		protected T Get<T>([CallerMemberName] string column = null) =>
			(RowState == DataRowState.Deleted ? this[column, DataRowVersion.Original]
			 : HasVersion(DataRowVersion.Default) ? this[column] : null) is T value ? value : default(T);

		protected void Set(object value, [CallerMemberName] string column = null) => this[column] = value ?? DBNull.Value;
	}
}
