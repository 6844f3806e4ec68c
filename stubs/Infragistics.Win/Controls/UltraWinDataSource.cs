// Stand-in for the absent Infragistics.Win.UltraWinDataSource (UltraDataSource, its band, columns
// and rows), written from the callers in TalraBex.ControlLib's grids. Rows hold one value per column and a tag;
// a value changed through a row raises CellDataUpdating (which can cancel it) and CellDataUpdated.
// The rows list describes its columns as properties (ITypedList) so that a grid can bind to it.
using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
	/// <summary>Stand-in: a column: key, data type and read-only flag.</summary>
	public class UltraDataColumn
	{
		internal UltraDataColumn(UltraDataBand band, string key, Type dataType)
		{
			this.Band = band;
			this.Key = key;
			this.DataType = dataType ?? typeof(string);
		}

		public UltraDataBand Band { get; private set; }
		public string Key { get; set; }
		public Type DataType { get; set; }
		public DefaultableBoolean ReadOnly { get; set; }
		public object DefaultValue { get; set; }
		public bool AllowDBNull { get; set; } = true;
		public int Index { get { return this.Band.Columns.IndexOf(this); } }
		public override string ToString() { return this.Key; }
	}

	/// <summary>Stand-in: the columns of a band.</summary>
	public class UltraDataColumnsCollection : CollectionBase
	{
		private UltraDataBand band;

		internal UltraDataColumnsCollection(UltraDataBand band) { this.band = band; }

		public UltraDataColumn this[int index] { get { return (UltraDataColumn)this.InnerList[index]; } }

		public UltraDataColumn this[string key]
		{
			get
			{
				int i = this.IndexOf(key);
				return i < 0 ? null : this[i];
			}
		}

		public UltraDataColumn Add(string key) { return this.Add(key, typeof(string)); }

		public UltraDataColumn Add(string key, Type dataType)
		{
			UltraDataColumn c = new UltraDataColumn(this.band, key, dataType);
			this.InnerList.Add(c);
			return c;
		}

		public int IndexOf(UltraDataColumn column) { return this.InnerList.IndexOf(column); }

		public int IndexOf(string key)
		{
			for (int i = 0; i < this.InnerList.Count; i++)
				if (string.Equals(this[i].Key, key, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		public bool Exists(string key) { return this.IndexOf(key) >= 0; }
	}

	/// <summary>Stand-in: the data source's band: its columns.</summary>
	public class UltraDataBand
	{
		internal UltraDataBand(UltraDataSource dataSource, string key)
		{
			this.DataSource = dataSource;
			this.Key = key;
			this.Columns = new UltraDataColumnsCollection(this);
		}

		public UltraDataSource DataSource { get; private set; }
		public string Key { get; set; }
		public UltraDataColumnsCollection Columns { get; private set; }
	}

	/// <summary>Stand-in: a row: one value per column and a tag.</summary>
	public class UltraDataRow
	{
		private UltraDataRowsCollection rows;
		private ArrayList values = new ArrayList();

		internal UltraDataRow(UltraDataRowsCollection rows, object[] values)
		{
			this.rows = rows;
			if (values != null)
				this.values.AddRange(values);
		}

		public object Tag { get; set; }
		public UltraDataBand Band { get { return this.rows.Band; } }
		public int Index { get { return this.rows.IndexOf(this); } }
		public UltraDataRowsCollection ParentCollection { get { return this.rows; } }

		/// <summary>The value in the column at the index.</summary>
		public object this[int column]
		{
			get { return this.GetCellValue(column); }
			set { this.SetCellValue(column, value); }
		}

		public object this[string columnKey]
		{
			get { return this.GetCellValue(this.Band.Columns.IndexOf(columnKey)); }
			set { this.SetCellValue(this.Band.Columns.IndexOf(columnKey), value); }
		}

		public object this[UltraDataColumn column]
		{
			get { return this.GetCellValue(column.Index); }
			set { this.SetCellValue(column.Index, value); }
		}

		public object GetCellValue(int column)
		{
			return column >= 0 && column < this.values.Count ? this.values[column] : null;
		}

		public object GetCellValue(UltraDataColumn column) { return this.GetCellValue(column.Index); }

		/// <summary>Sets the value, raising CellDataUpdating (which may cancel) and CellDataUpdated.</summary>
		public void SetCellValue(int column, object value)
		{
			this.SetCellValue(column, value, true);
		}

		public void SetCellValue(int column, object value, bool fireEvents)
		{
			if (column < 0 || column >= this.Band.Columns.Count)
				throw new ArgumentOutOfRangeException("column");
			UltraDataSource ds = this.Band.DataSource;
			UltraDataColumn col = this.Band.Columns[column];
			if (fireEvents && !ds.OnCellDataUpdating(this, col, ref value))
				return;
			while (this.values.Count <= column)
				this.values.Add(null);
			this.values[column] = value;
			if (fireEvents)
				ds.OnCellDataUpdated(this, col, value);
		}

		public void SetCellValue(UltraDataColumn column, object value) { this.SetCellValue(column.Index, value); }
	}

	/// <summary>Stand-in: the rows of the data source; described to binders by the band's columns.</summary>
	public class UltraDataRowsCollection : CollectionBase, ITypedList
	{
		private UltraDataBand band;

		internal UltraDataRowsCollection(UltraDataBand band) { this.band = band; }

		public UltraDataBand Band { get { return this.band; } }
		public UltraDataRow this[int index] { get { return (UltraDataRow)this.InnerList[index]; } }

		public UltraDataRow Add() { return this.Add(null); }

		public UltraDataRow Add(object[] values)
		{
			UltraDataRow row = new UltraDataRow(this, values);
			this.InnerList.Add(row);
			return row;
		}

		public UltraDataRow Insert(int index, object[] values)
		{
			UltraDataRow row = new UltraDataRow(this, values);
			this.InnerList.Insert(index, row);
			return row;
		}

		public void Remove(UltraDataRow row) { this.InnerList.Remove(row); }
		public int IndexOf(UltraDataRow row) { return this.InnerList.IndexOf(row); }
		public void SetCount(int count)
		{
			while (this.InnerList.Count > count) this.InnerList.RemoveAt(this.InnerList.Count - 1);
			while (this.InnerList.Count < count) this.Add();
		}

		public string GetListName(PropertyDescriptor[] listAccessors) { return this.band.Key; }

		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			PropertyDescriptor[] props = new PropertyDescriptor[this.band.Columns.Count];
			for (int i = 0; i < props.Length; i++)
				props[i] = new ColumnPropertyDescriptor(this.band.Columns[i]);
			return new PropertyDescriptorCollection(props);
		}

		/// <summary>Reads and writes a row's value in one column.</summary>
		private sealed class ColumnPropertyDescriptor : PropertyDescriptor
		{
			private UltraDataColumn column;

			internal ColumnPropertyDescriptor(UltraDataColumn column) : base(column.Key, null) { this.column = column; }

			public override Type ComponentType { get { return typeof(UltraDataRow); } }
			public override bool IsReadOnly { get { return this.column.ReadOnly == DefaultableBoolean.True; } }
			public override Type PropertyType { get { return this.column.DataType; } }
			public override bool CanResetValue(object component) { return false; }
			public override object GetValue(object component) { return ((UltraDataRow)component)[this.column.Index]; }
			public override void ResetValue(object component) { }
			public override void SetValue(object component, object value) { ((UltraDataRow)component)[this.column.Index] = value; }
			public override bool ShouldSerializeValue(object component) { return false; }
		}
	}

	public class CellDataUpdatingEventArgs : CancelEventArgs
	{
		public CellDataUpdatingEventArgs(UltraDataRow row, UltraDataColumn column, object newValue)
		{
			this.Row = row;
			this.Column = column;
			this.NewValue = newValue;
		}

		public UltraDataRow Row { get; private set; }
		public UltraDataColumn Column { get; private set; }
		public object NewValue { get; set; }
	}

	public class CellDataUpdatedEventArgs : EventArgs
	{
		public CellDataUpdatedEventArgs(UltraDataRow row, UltraDataColumn column, object newValue)
		{
			this.Row = row;
			this.Column = column;
			this.NewValue = newValue;
		}

		public UltraDataRow Row { get; private set; }
		public UltraDataColumn Column { get; private set; }
		public object NewValue { get; private set; }
	}

	public delegate void CellDataUpdatingEventHandler(object sender, CellDataUpdatingEventArgs e);
	public delegate void CellDataUpdatedEventHandler(object sender, CellDataUpdatedEventArgs e);

	/// <summary>Stand-in: an in-memory data source with one band.</summary>
	public class UltraDataSource : Component, IListSource
	{
		private UltraDataBand band;
		private UltraDataRowsCollection rows;

		public UltraDataSource()
		{
			this.band = new UltraDataBand(this, "Band 0");
			this.rows = new UltraDataRowsCollection(this.band);
		}

		public UltraDataSource(IContainer container) : this() { if (container != null) container.Add(this); }

		public UltraDataBand Band { get { return this.band; } }
		public UltraDataRowsCollection Rows { get { return this.rows; } }

		public event CellDataUpdatingEventHandler CellDataUpdating;
		public event CellDataUpdatedEventHandler CellDataUpdated;

		internal bool OnCellDataUpdating(UltraDataRow row, UltraDataColumn column, ref object value)
		{
			CellDataUpdatingEventHandler h = this.CellDataUpdating;
			if (h == null)
				return true;
			CellDataUpdatingEventArgs e = new CellDataUpdatingEventArgs(row, column, value);
			h(this, e);
			value = e.NewValue;
			return !e.Cancel;
		}

		internal void OnCellDataUpdated(UltraDataRow row, UltraDataColumn column, object value)
		{
			CellDataUpdatedEventHandler h = this.CellDataUpdated;
			if (h != null)
				h(this, new CellDataUpdatedEventArgs(row, column, value));
		}

		bool IListSource.ContainsListCollection { get { return false; } }
		IList IListSource.GetList() { return this.rows; }
	}
}
