// Stand-in for Infragistics' UltraWinGrid: row filtering (conditions, column filters and the custom filter
// dialog), written from the program's callers. A row is filtered out when a column's conditions reject it.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Stand-in: one condition on a column: an operator and the value compared against.</summary>
	public class FilterCondition
	{
		public FilterCondition(UltraGridColumn column, FilterComparisionOperator comparisionOperator, object compareValue)
		{
			this.Column = column;
			this.ComparisionOperator = comparisionOperator;
			this.CompareValue = compareValue;
		}

		public FilterCondition(FilterComparisionOperator comparisionOperator, object compareValue) : this(null, comparisionOperator, compareValue) { }

		public UltraGridColumn Column { get; set; }
		public FilterComparisionOperator ComparisionOperator { get; set; }
		public object CompareValue { get; set; }

		/// <summary>Whether the row's value in the column meets the condition.</summary>
		public virtual bool MeetsCriteria(UltraGridRow row)
		{
			object value = row.GetCellValue(this.Column);
			object compare = this.CompareValue;
			UltraGridColumn other = compare as UltraGridColumn;
			if (other != null)
				compare = row.GetCellValue(other);
			string text = value == null || value is DBNull ? string.Empty : row.Cells[this.Column].Text;
			string compareText = compare == null || compare is DBNull ? string.Empty : compare.ToString();
			switch (this.ComparisionOperator)
			{
				case FilterComparisionOperator.Equals: return Compare(value, compare, text, compareText) == 0;
				case FilterComparisionOperator.NotEquals: return Compare(value, compare, text, compareText) != 0;
				case FilterComparisionOperator.LessThan: return Compare(value, compare, text, compareText) < 0;
				case FilterComparisionOperator.LessThanOrEqualTo: return Compare(value, compare, text, compareText) <= 0;
				case FilterComparisionOperator.GreaterThan: return Compare(value, compare, text, compareText) > 0;
				case FilterComparisionOperator.GreaterThanOrEqualTo: return Compare(value, compare, text, compareText) >= 0;
				case FilterComparisionOperator.StartsWith: return text.StartsWith(compareText, StringComparison.CurrentCultureIgnoreCase);
				case FilterComparisionOperator.DoesNotStartWith: return !text.StartsWith(compareText, StringComparison.CurrentCultureIgnoreCase);
				case FilterComparisionOperator.EndsWith: return text.EndsWith(compareText, StringComparison.CurrentCultureIgnoreCase);
				case FilterComparisionOperator.DoesNotEndWith: return !text.EndsWith(compareText, StringComparison.CurrentCultureIgnoreCase);
				case FilterComparisionOperator.Contains: return text.IndexOf(compareText, StringComparison.CurrentCultureIgnoreCase) >= 0;
				case FilterComparisionOperator.DoesNotContain: return text.IndexOf(compareText, StringComparison.CurrentCultureIgnoreCase) < 0;
				case FilterComparisionOperator.Like: return Like(text, compareText);
				case FilterComparisionOperator.NotLike: return !Like(text, compareText);
				case FilterComparisionOperator.Match: return System.Text.RegularExpressions.Regex.IsMatch(text, compareText);
				case FilterComparisionOperator.DoesNotMatch: return !System.Text.RegularExpressions.Regex.IsMatch(text, compareText);
				default: return true;
			}
		}

		/// <summary>Compares values of one comparable type as values, anything else by its text.</summary>
		private static int Compare(object value, object compare, string text, string compareText)
		{
			if (value != null && compare != null && value.GetType() == compare.GetType() && value is IComparable)
				return ((IComparable)value).CompareTo(compare);
			if (value is IComparable && compare is string && !(value is string))
			{
				try
				{
					object converted = Convert.ChangeType(compare, value.GetType(), CultureInfo.CurrentCulture);
					return ((IComparable)value).CompareTo(converted);
				}
				catch (Exception)
				{
				}
			}
			string valueText = value == null ? string.Empty : value.ToString();
			if (string.Compare(valueText, compareText, StringComparison.CurrentCultureIgnoreCase) == 0)
				return 0;
			return string.Compare(text, compareText, StringComparison.CurrentCultureIgnoreCase);
		}

		private static bool Like(string text, string pattern)
		{
			string regex = "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
			return System.Text.RegularExpressions.Regex.IsMatch(text, regex, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
	}

	/// <summary>Stand-in: the conditions of a column filter.</summary>
	public class FilterConditionsCollection : IEnumerable
	{
		private ColumnFilter owner;
		private ArrayList list = new ArrayList();

		internal FilterConditionsCollection(ColumnFilter owner) { this.owner = owner; }

		public int Count { get { return this.list.Count; } }
		public FilterCondition this[int index] { get { return (FilterCondition)this.list[index]; } }

		public int Add(FilterCondition condition)
		{
			if (condition.Column == null)
				condition.Column = this.owner.Column;
			int i = this.list.Add(condition);
			this.owner.OnChanged();
			return i;
		}

		public int Add(FilterComparisionOperator comparisionOperator, object compareValue)
		{
			return this.Add(new FilterCondition(this.owner.Column, comparisionOperator, compareValue));
		}

		public void RemoveAt(int index) { this.list.RemoveAt(index); this.owner.OnChanged(); }
		public void Remove(FilterCondition condition) { this.list.Remove(condition); this.owner.OnChanged(); }
		public void Clear() { this.list.Clear(); this.owner.OnChanged(); }
		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}

	/// <summary>Stand-in: the filter of one column: conditions joined by And or Or.</summary>
	public class ColumnFilter
	{
		private FilterConditionsCollection conditions;

		public ColumnFilter(UltraGridColumn column, FilterLogicalOperator logicalOperator)
		{
			this.Column = column;
			this.LogicalOperator = logicalOperator;
			this.conditions = new FilterConditionsCollection(this);
		}

		public ColumnFilter(UltraGridColumn column) : this(column, FilterLogicalOperator.And) { }

		public UltraGridColumn Column { get; private set; }
		public FilterLogicalOperator LogicalOperator { get; set; }
		public FilterConditionsCollection FilterConditions { get { return this.conditions; } }

		/// <summary>The collection that applies this filter to its band, if any.</summary>
		internal ColumnFiltersCollection Owner { get; set; }

		public void ClearFilterConditions() { this.conditions.Clear(); }

		/// <summary>Whether the row passes the filter (a filter without conditions passes every row).</summary>
		public bool MeetsCriteria(UltraGridRow row)
		{
			if (this.conditions.Count == 0)
				return true;
			bool and = this.LogicalOperator == FilterLogicalOperator.And;
			foreach (FilterCondition c in this.conditions)
			{
				bool meets = c.MeetsCriteria(row);
				if (and && !meets)
					return false;
				if (!and && meets)
					return true;
			}
			return and;
		}

		/// <summary>Copies the operator and conditions of another filter.</summary>
		internal void CopyFrom(ColumnFilter source)
		{
			this.LogicalOperator = source.LogicalOperator;
			this.conditions = new FilterConditionsCollection(this);
			foreach (FilterCondition c in source.FilterConditions)
				this.conditions.Add(c);
			this.OnChanged();
		}

		internal void OnChanged()
		{
			if (this.Owner != null)
				this.Owner.OnFiltersChanged();
		}
	}

	/// <summary>Stand-in: the column filters of a band, one per column, made when first asked for.</summary>
	public class ColumnFiltersCollection : IEnumerable
	{
		private UltraGridBand band;
		private Hashtable filters = new Hashtable();

		internal ColumnFiltersCollection(UltraGridBand band) { this.band = band; }

		/// <summary>The number of columns that can be filtered (one filter per column).</summary>
		public int Count { get { return this.band.Columns.Count; } }

		public ColumnFilter this[UltraGridColumn column]
		{
			get
			{
				ColumnFilter f = (ColumnFilter)this.filters[column];
				if (f == null)
				{
					f = new ColumnFilter(column, FilterLogicalOperator.And);
					f.Owner = this;
					this.filters[column] = f;
				}
				return f;
			}
		}

		public ColumnFilter this[string key] { get { return this[this.band.Columns[key]]; } }
		public ColumnFilter this[int index] { get { return this[this.band.Columns[index]]; } }

		public void ClearAllFilters()
		{
			foreach (ColumnFilter f in this.filters.Values)
				f.FilterConditions.Clear();
			this.OnFiltersChanged();
		}

		/// <summary>Whether the row passes every column's filter.</summary>
		internal bool MeetsCriteria(UltraGridRow row)
		{
			foreach (ColumnFilter f in this.filters.Values)
				if (f.FilterConditions.Count > 0 && !f.MeetsCriteria(row))
					return false;
			return true;
		}

		internal bool HasConditions(UltraGridColumn column)
		{
			ColumnFilter f = (ColumnFilter)this.filters[column];
			return f != null && f.FilterConditions.Count > 0;
		}

		internal void OnFiltersChanged() { this.band.OnSortChanged(); }

		public IEnumerator GetEnumerator()
		{
			ArrayList all = new ArrayList();
			foreach (UltraGridColumn c in this.band.Columns)
				all.Add(this[c]);
			return all.GetEnumerator();
		}
	}

	/// <summary>Stand-in: the dialog in which the user writes the conditions of a column's filter.</summary>
	public class CustomRowFiltersDialog : Form
	{
		private UltraGrid grid;
		private ComboBox operatorBox = new ComboBox();
		private TextBox valueBox = new TextBox();
		private RadioButton andButton = new RadioButton();
		private RadioButton orButton = new RadioButton();
		private ListBox conditionsList = new ListBox();
		private ArrayList conditions = new ArrayList();

		public CustomRowFiltersDialog(UltraGrid grid)
		{
			this.grid = grid;
			this.Text = "Custom Filter";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = this.MaximizeBox = false;
			this.ClientSize = new Size(360, 240);

			this.operatorBox.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (FilterComparisionOperator op in Enum.GetValues(typeof(FilterComparisionOperator)))
				if (op != FilterComparisionOperator.Custom)
					this.operatorBox.Items.Add(op);
			this.operatorBox.SelectedIndex = 0;
			this.operatorBox.SetBounds(10, 10, 150, 21);
			this.valueBox.SetBounds(170, 10, 120, 21);
			Button add = new Button { Text = "Add" };
			add.SetBounds(295, 9, 55, 23);
			add.Click += delegate { this.AddCondition(); };
			this.conditionsList.SetBounds(10, 40, 340, 120);
			this.andButton.Text = "And";
			this.andButton.Checked = true;
			this.andButton.SetBounds(10, 168, 60, 20);
			this.orButton.Text = "Or";
			this.orButton.SetBounds(80, 168, 60, 20);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			ok.SetBounds(194, 205, 75, 25);
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			cancel.SetBounds(275, 205, 75, 25);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.Controls.AddRange(new Control[] { this.operatorBox, this.valueBox, add, this.conditionsList, this.andButton, this.orButton, ok, cancel });
		}

		private void AddCondition()
		{
			FilterComparisionOperator op = (FilterComparisionOperator)this.operatorBox.SelectedItem;
			this.conditions.Add(new object[] { op, this.valueBox.Text });
			this.conditionsList.Items.Add(op + " " + this.valueBox.Text);
			this.valueBox.Text = string.Empty;
		}

		/// <summary>Shows the dialog for the column filter; on OK the conditions written replace the filter's and the grid applies them.</summary>
		public DialogResult ShowDialog(ColumnFilter columnFilter, RowsCollection rows)
		{
			foreach (FilterCondition c in columnFilter.FilterConditions)
			{
				this.conditions.Add(new object[] { c.ComparisionOperator, c.CompareValue });
				this.conditionsList.Items.Add(c.ComparisionOperator + " " + c.CompareValue);
			}
			this.orButton.Checked = columnFilter.LogicalOperator == FilterLogicalOperator.Or;
			DialogResult result = this.ShowDialog(this.grid == null ? null : this.grid.FindForm());
			if (result != DialogResult.OK)
				return result;
			if (this.valueBox.Text.Length > 0)
				this.AddCondition();
			ColumnFilter newFilter = new ColumnFilter(columnFilter.Column, this.orButton.Checked ? FilterLogicalOperator.Or : FilterLogicalOperator.And);
			foreach (object[] c in this.conditions)
				newFilter.FilterConditions.Add(new FilterCondition(columnFilter.Column, (FilterComparisionOperator)c[0], c[1]));
			if (this.grid != null)
				this.grid.ChangeRowFilter(newFilter);
			return result;
		}
	}
}
