/*
 * Keeps the editor controls in step with the ActivityBarStyle at the current grid row, in both
 * directions. The Styles setter binds the grid to a private copy of the collection. Load then
 * takes the grid's binding manager and reloads the editors whenever its position changes.
 * RefreshFromCurrentRow copies a style into the editors while _refreshingRow is set, so the change
 * handlers, which route into UpdateText, UpdateStartSymbol, UpdateEndSymbol and UpdateBarSymbol,
 * skip writing back. Cut, paste and insert edit the bound list directly, and the Styles getter
 * hands out clones.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ILOG.Views.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
        /// Dialog to edit the activity bar styles.
	/// </summary>
	/// <remarks>
        /// <p>This dialog allows the user to change the style of the activity bars
        /// used in activity-based timelines in a visual manner.</p>
        /// <p>This dialog allows the user to edit the properties of a collection of
        /// <see cref="ILOG.Views.Gantt.ActivityBarStyle"/> instances.
        /// </p>
        /// </remarks>
	public partial class ActivityBarStylesDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// These are the fill choices shown by the gradient editor. It has no hatch entry because
		/// hatch fill is chosen with the pattern radio button instead. GetDialogBarFillStyle and
		/// GetActivityBarStyle convert between this enum and ActivityBarFillStyle.
		/// </summary>
		internal enum DialogBarFillStyle
		{
		        /// <summary>
		        /// The bar fill gradient is horizontal 
		        /// </summary>
		        Horizontal,

		        /// <summary>
		        /// The bar fill gradient is vertical.
		        /// </summary>
		        Vertical,

		        /// <summary>
		        /// The bar fill gradient is vertical, with a mirror effect.
		        /// </summary>
		        VerticalRelief
        }

		/// <summary>
		/// Scales components when this dialog is scaled.
		/// </summary>
		/// <param name="dx">Horizontal scale factor.</param>
		/// <param name="dy">Vertical scale factor.</param>
		protected override void ScaleCore(float dx, float dy)
		{
			base.ScaleCore(dx, dy);
			// The tab header height follows the vertical factor while its width is kept; for
			// example 18 pixels at dy 1.25 gives 22.5, which is truncated to 22.
			float scaledHeight = tabControl1.ItemSize.Height*dy;
			tabControl1.ItemSize = new Size(
				tabControl1.ItemSize.Width, (int)scaledHeight);
		}

		/// <summary>
		/// Gets/Sets the size of the client area of this form.
		/// </summary>
		public new Size ClientSize
		{
			get
			{
				return(base.ClientSize);
			}
			set
			{
				base.ClientSize = value;
			}
		}

		/// <summary>
		/// This is the designer hook: ClientSize is written out only when it differs from the value
		/// stored in this form's resources.
		/// </summary>
		private bool ShouldSerializeClientSize()
		{
			System.Resources.ResourceManager manager =
				new System.Resources.ResourceManager(typeof(ActivityBarStylesDialog));

			return(ClientSize != (Size) manager.GetObject("$this.ClientSize"));
		}
			
		/// <summary>
		/// Gets/Sets the base size used for autoscaling of this form.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size AutoScaleBaseSize
		{
			get
			{
				return(base.AutoScaleBaseSize);
			}
			set
			{
				base.AutoScaleBaseSize = value;
			}
		}
			
		/// <summary>
		/// Returning false keeps AutoScaleBaseSize out of designer-generated code in every case.
		/// </summary>
		private bool ShouldSerializeAutoScaleBaseSize()
		{
			return false;
		}

		/// <summary>
		/// Gets/Sets the window title.
		/// </summary>
		[Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}
	
		/// <summary>
		/// Text is serialized only when it differs from the resource string for this form, so an
		/// unchanged localized title stays in resources.
		/// </summary>
		private bool ShouldSerializeText()
		{
			System.Resources.ResourceManager manager =
				new System.Resources.ResourceManager(typeof(ActivityBarStylesDialog));
			return Text != manager.GetString("$this.Text");
		}

		private void RowChanged(object sender, System.EventArgs e)
		{
			RefreshFromCurrentRow();
		}

		/// <summary>
		/// Every fill style other than the two vertical gradients, Hatch included, maps to
		/// Horizontal; the radio buttons, not this value, record whether hatch is in use.
		/// </summary>
		private DialogBarFillStyle GetDialogBarFillStyle(ActivityBar bar)
		{
			switch (bar.FillStyle)
			{
				case ActivityBarFillStyle.VerticalGradient:
					return DialogBarFillStyle.Vertical;

				case ActivityBarFillStyle.VerticalReliefGradient:
					return DialogBarFillStyle.VerticalRelief;

				default:
					return DialogBarFillStyle.Horizontal;
			}
		}

		/// <summary>
		/// This is the inverse of GetDialogBarFillStyle. It never yields Hatch, which
		/// UpdateBarSymbol sets on its own.
		/// </summary>
		private ActivityBarFillStyle GetActivityBarStyle(DialogBarFillStyle style)
		{
			switch (style)
			{
				case DialogBarFillStyle.Vertical:
					return ActivityBarFillStyle.VerticalGradient;

				case DialogBarFillStyle.VerticalRelief:
					return ActivityBarFillStyle.VerticalReliefGradient;

				default:
					return ActivityBarFillStyle.HorizontalGradient;
			}
		}

		private void RefreshFromCurrentRow()
		{
			// When the bound list is empty there is nothing to show, and the editors keep their
			// previous values.
			if (bindingManager.Count!=0)
			{
				ActivityBarStyle style =
					(ActivityBarStyle)bindingManager.Current;
				if (style!=null)
				{
					// The flag is set while the editors are loaded, so each handler fired by these
					// assignments returns early instead of writing half-loaded values back into
					// the style.
					_refreshingRow = true;
					comboBoxInside.Text = style.InsideText.Value;
					comboBoxLeft.Text = style.LeftText.Value;
					comboBoxRight.Text = style.RightText.Value;
					comboBoxBelow.Text = style.BottomText.Value;
					comboBoxAbove.Text = style.TopText.Value;
				        
					startBackgroundEditor.Value = style.StartSymbol.Color;
					startForegroundEditor.Value = style.StartSymbol.BorderColor;
					startShapeEditor.Value = style.StartSymbol.Shape;

					endBackgroundEditor.Value = style.EndSymbol.Color;
					endForegroundEditor.Value = style.EndSymbol.BorderColor;
					endShapeEditor.Value = style.EndSymbol.Shape;

								   
					middleBackgroundEditor.Value = style.Bar.Color;
					middleForegroundEditor.Value = style.Bar.BorderColor;
					middleShapeEditor.Value = this.BarSizeFromBar(style.Bar);

					hatchEditor.Value = style.Bar.HatchStyle;
					// Bar.Color feeds the middle swatch, the gradient start and the pattern
					// foreground alike, so switching fill mode starts from the same colour.
					leftColor.Value = style.Bar.Color;
					rightColor.Value = style.Bar.SecondColor;
					gradientEditor.Value = GetDialogBarFillStyle(style.Bar);

					patternForeground.Value = style.Bar.Color;
					patternBackground.Value = style.Bar.HatchBackColor;
				
				        // Checking a radio button raises its CheckedChanged handler. With the flag
				        // still set, UpdateBarSymbol returns at once, and only the swatch and the
				        // enabled states change.
				        if (style.Bar.FillStyle==ActivityBarFillStyle.Hatch)
					{
						patternButton.Checked = true;
					}
					else
					{
						gradientButton.Checked = true;
					}						
						
					UpdateControlStates();
				
					_refreshingRow = false;
				}
			}
		}

		private void UpdateControlStates()
		{
		        ActivityBarStyle style = CurrentStyle;
			if (style == null)
				return;

			// Hatch fill enables the pattern controls and disables the gradient ones, so exactly
			// one group is active at a time.
			bool hatch = (style.Bar.FillStyle == ActivityBarFillStyle.Hatch);

			leftColor.Enabled = !hatch;
			rightColor.Enabled = !hatch;
			gradientEditor.Enabled = !hatch;
			gradientLeftColorLabel.Enabled = !hatch;
			gradientRightColorLabel.Enabled = !hatch;
			gradientStyleLabel.Enabled = !hatch;

			patternBackground.Enabled = hatch;
			patternBackgroundLabel.Enabled = hatch;
			patternForeground.Enabled = hatch;
			patternForegroundLabel.Enabled = hatch;
			hatchEditor.Enabled = hatch;
			patternStyleLabel.Enabled = hatch;
		}

		private void UpdateBarColor()
		{
			// The flag is saved and restored rather than cleared. A call made during
			// RefreshFromCurrentRow therefore leaves refreshing in effect, while
			// middleBackgroundEditor_ValueChanged ignores this change and does not reset
			// SecondColor or the fill style.
			bool refreshing = _refreshingRow;

			_refreshingRow = true;
			// The swatch shows the gradient start colour or the pattern foreground, whichever fill
			// mode is active.
			middleBackgroundEditor.Value = gradientButton.Checked ? leftColor.Value : patternForeground.Value;
			_refreshingRow = refreshing;
		}

		private void UpdateText()
		{
		        ActivityBarStyle style = CurrentStyle;
			// Both checks are needed: during a refresh the combo text is being loaded from the
			// style, and before Load no style can be found.
			if (_refreshingRow || style==null)
			{
				return;
			}
			style.LeftText.Value = ComboValue(comboBoxLeft);
			style.RightText.Value = ComboValue(comboBoxRight);
			style.InsideText.Value = ComboValue(comboBoxInside);
			style.TopText.Value = ComboValue(comboBoxAbove);
			style.BottomText.Value = ComboValue(comboBoxBelow);
		}

		/// <summary>
		/// Empty text becomes null, so clearing a combo box removes that label from the style
		/// instead of storing an empty string.
		/// </summary>
		private string ComboValue(ComboBox b)
		{
		        string val = b.Text;
		        if (val != null && val.Length!=0)
		        {
				return(val);
			}
			return(null);
		}

		private void UpdateStartSymbol()
		{
		        ActivityBarStyle style = CurrentStyle;
			if (_refreshingRow || style==null)
		        {
				return;
			}
			// All three start-symbol editors are written back together, whichever one changed, and
			// the grid is invalidated so its preview column repaints.
			style.StartSymbol.Color =
				(Color) startBackgroundEditor.Value;
			style.StartSymbol.BorderColor =
				(Color) startForegroundEditor.Value;
			BarSymbolShape shape =
				(BarSymbolShape) startShapeEditor.Value;
			style.StartSymbol.Shape = shape;
			dataGrid.Invalidate();
		}

		/// <summary>
		/// This follows the same pattern as UpdateStartSymbol, for the end symbol.
		/// </summary>
		private void UpdateEndSymbol()
		{
		        ActivityBarStyle style = CurrentStyle;
			if (_refreshingRow || style==null)
		        {
				return;
			}
			style.EndSymbol.Color =
				(Color) endBackgroundEditor.Value;
			style.EndSymbol.BorderColor =
				(Color) endForegroundEditor.Value;
			BarSymbolShape shape =
				(BarSymbolShape) endShapeEditor.Value;
			style.EndSymbol.Shape = shape;
			dataGrid.Invalidate();
		}

		private void UpdateBarSymbol()
		{
		        ActivityBarStyle style = CurrentStyle;
			if (_refreshingRow || style==null)
		        {
				return;
			}
			// The size choice becomes fractional margins; for example ThirdCenter gives 1/3 at top
			// and bottom, leaving the middle third of the row for the bar.
			BarSize size =
				(BarSize) middleShapeEditor.Value;
			float top, bottom;

			GetActivityBarMargins(size, out top, out bottom);
			style.Bar.TopMargin = top;
			style.Bar.BottomMargin = bottom;

			style.Bar.BorderColor =
				(Color) middleForegroundEditor.Value;

			// The colours come from whichever editor group is active; in pattern mode SecondColor
			// takes the pattern background.
			if (gradientButton.Checked)
			{
				style.Bar.Color = (Color)leftColor.Value;
				style.Bar.SecondColor = (Color)rightColor.Value;
				style.Bar.FillStyle = this.GetActivityBarStyle((DialogBarFillStyle)gradientEditor.Value);
			}
			else
			{
				style.Bar.Color = (Color)patternForeground.Value;
				style.Bar.SecondColor = (Color)patternBackground.Value;
				style.Bar.HatchStyle = (System.Drawing.Drawing2D.HatchStyle) hatchEditor.Value;
				style.Bar.FillStyle = ActivityBarFillStyle.Hatch;
			}

			dataGrid.Invalidate();
		}

		private BarSize BarSizeFromBar(ActivityBar bar)
		{
			// This recovers the size choice from the margins. A sum of 1 or more leaves no bar and
			// gives None. The other cases compare exactly against the float constants that
			// GetActivityBarMargins writes, so its values map back; any other pair falls back to
			// Normal. For example, top 0.5 and bottom 0 give HalfDown.
			if (bar.TopMargin+bar.BottomMargin >= 1.0F)
				return(BarSize.None);
			else if (bar.TopMargin == 0 && bar.BottomMargin == 0.0F)
				return(BarSize.Normal);
			else if (bar.TopMargin == 0 && bar.BottomMargin == 0.5F)
				return(BarSize.HalfUp);
			else if (bar.TopMargin == 0.5F && bar.BottomMargin == 0) 
				return(BarSize.HalfDown);
			else if (bar.TopMargin == 0.25F && bar.BottomMargin == 0.25F)
				return(BarSize.HalfCenter);
			else if (bar.TopMargin == 0.0F && bar.BottomMargin == (2.0F/3.0F))
				return(BarSize.ThirdUp);
			else if (bar.TopMargin == (2.0F/3.0F) && bar.BottomMargin == 0)
				return(BarSize.ThirdDown);
			else if (bar.TopMargin == (1.0F/3.0F) && bar.BottomMargin == (1.0F/3.0F))
				return(BarSize.ThirdCenter);

			return(BarSize.Normal);
		}


		private void ActivityBarStylesDialog_Load(object sender, System.EventArgs e)
		{
			// This is the binding manager for the grid's own data source, set by the Styles
			// setter, so moving between rows in the grid drives the editors.
			bindingManager = this.BindingContext[dataGrid.DataSource];
			CurrencyManager manager = (CurrencyManager)bindingManager;			
			bindingManager.PositionChanged += new EventHandler(RowChanged);
			RefreshFromCurrentRow();
		}

		private void buttonCut_Click(object sender, System.EventArgs e)
		{
			CurrencyManager manager = (CurrencyManager)bindingManager;
			// Position is -1 when no row is selected, and then there is nothing to cut.
			if (bindingManager.Position >= 0)
			{
				// The style is kept so Paste can reinsert it; Paste inserts clones, so one cut can
				// be pasted several times.
				cuttedStyle = (ActivityBarStyle)bindingManager.Current;
				bindingManager.RemoveAt(bindingManager.Position);
				manager.Refresh();
				buttonPaste.Enabled = true;				
			}
		}

		private void buttonPaste_Click(object sender, System.EventArgs e)
		{

			CurrencyManager manager = (CurrencyManager)bindingManager;			
			if (cuttedStyle != null)
			{
				// The clone is inserted after the current row. With no row selected Position is
				// -1, and Max keeps the index at 0. For example, Position 2 inserts at 3, which
				// then becomes current.
				int position = Math.Max(0,bindingManager.Position + 1);
				ActivityBarStyle style = (ActivityBarStyle)cuttedStyle.Clone();
				manager.List.Insert(position, style);
				// Refresh makes the manager and grid pick up the direct list insertion before the
				// new row is selected.
				manager.Refresh();
				bindingManager.Position = position;
			}
		}

		private void buttonInsert_Click(object sender, System.EventArgs e)		
		{
			CurrencyManager manager = (CurrencyManager)bindingManager;
			// This uses the same placement as Paste, but inserts a new default ActivityBarStyle.
			int position = Math.Max(0,bindingManager.Position + 1);
			ActivityBarStyle style = new ActivityBarStyle();
			manager.List.Insert(position, style);
			manager.Refresh();
			bindingManager.Position = position;
		}

		private ActivityBarStyle CurrentStyle
		{
			get
			{
				// The result is null before Load has run, so update methods called earlier do
				// nothing.
				if(bindingManager == null)
				{
					return null;
				}
				CurrencyManager manager = (CurrencyManager)bindingManager;
				if (bindingManager.Position >= 0)
				{
					return (ActivityBarStyle)bindingManager.Current;
				}
				return null;
			}
		}				

		private void comboBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				UpdateText();
			}
			catch (System.FormatException ex)
			{
				// Cancelling keeps the user in the combo box until the text is accepted, and the
				// FormatException raised while storing a text value supplies the message.
				e.Cancel = true;
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Gets/Sets the type of the activities.
		/// </summary>
		/// <remarks>
		/// This activity type is used to determine the name of the dependency
		/// properties to display to the user in the text editors of this dialog.
		/// The default activity class ILOG.Views.Gantt.Activity is used if you keep
		/// this property set to null.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Type ActivityType 
		{
			get
			{
				return _activityType;
			}
			set
			{
				// The combo box choices depend on the activity type, so they are rebuilt on every
				// assignment.
				_activityType = value;
				this.UpdateComboBoxesWithBrowsableProperties();
			}
		}
		
		/// <summary>
		/// Returns all the bindable properties of an activity.
		/// </summary>
		/// <remarks>
		/// Returns all the bindable properties of the current activity type.
		/// You'll probably want to redefine this method if you want to exclude
		/// some of the properties of the properties you defined in your own
		/// Activity subclasses.
		/// </remarks>
		/// <returns>All the bindable properties that an activity can have.</returns>
		public virtual string[] GetBrowsableProperties()
		{
			// GanttDescriptor supplies the browsable properties of IActivity as seen on
			// ActivityType, and only their names are returned, in collection order.
			System.ComponentModel.PropertyDescriptorCollection props =
  				 ILOG.Views.Gantt.Data.GanttDescriptor.GetBrowsableProperties(
				typeof(ILOG.Views.Gantt.Data.IActivity),
				this.ActivityType,
				null);
			ArrayList ns = new ArrayList(props.Count);
			foreach (PropertyDescriptor pd in props)
			{
				ns.Add(pd.Name);
			}
			return((string[])ns.ToArray(typeof(string)));
		}

		private void startBackgroundEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateStartSymbol();
		}

		private void startForegroundEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateStartSymbol();
		}

		private void startShapeEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateStartSymbol();
		}

		private void endShapeEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateEndSymbol();		
		}

		private void endBackgroundEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateEndSymbol();
		}

		private void endForegroundEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateEndSymbol();
		}

		private void middleBackgroundEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			// Picking a colour in the middle swatch sets a single bar colour: SecondColor is
			// emptied and a hatch fill becomes a horizontal gradient. The refresh then copies the
			// result into the gradient and pattern editors.
			if (!_refreshingRow)
			{
				ActivityBarStyle style = CurrentStyle;
				if (style == null)
					return;

				Color c = (Color) middleBackgroundEditor.Value;

				style.Bar.Color = c;
				style.Bar.SecondColor = Color.Empty;

				if (style.Bar.FillStyle == ActivityBarFillStyle.Hatch)
				{
					style.Bar.FillStyle = ActivityBarFillStyle.HorizontalGradient;
				}

				dataGrid.Invalidate();
				// This reloads every editor from the changed style; _refreshingRow stops the
				// reload from re-entering this handler.
				this.RefreshFromCurrentRow();
			}
		}

		private void middleForegroundEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateBarSymbol();
		}

		private void middleShapeEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateBarSymbol();
		}

		private void GetActivityBarMargins(BarSize size, out float top, out float bottom)
		{
			// Margins are fractions of the row height. BarSize.None and any unlisted value take 1
			// at both edges, and BarSizeFromBar reads their sum of 2 back as None.
			switch (size)
			{
				case BarSize.HalfCenter:
					top = 0.25F;
					bottom = 0.25F;
					break;
				case BarSize.HalfDown:
					top = 0.5F;
					bottom = 0;
					break;
				case BarSize.HalfUp:
					top = 0;
					bottom = 0.5F;
					break;
				case BarSize.Normal:
					top = 0;
					bottom = 0;
					break;
				case BarSize.ThirdCenter:
					top = 1.0F / 3.0F;
					bottom = 1.0F / 3.0F;
					break;
				case BarSize.ThirdDown:
					top = 2.0F / 3.0F;
					bottom = 0;
					break;
				case BarSize.ThirdUp:
					top = 0;
					bottom = 2.0F / 3.0F;
					break;
				default:
					top = 1.0F;
					bottom = 1.0F;
					break;
			}
		}

		private void hatchEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateBarSymbol();
		}

		private void patternButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// The handler acts only when this button becomes checked. UpdateBarSymbol then writes
			// a Hatch fill from the pattern editors before the swatch and the enabled states
			// follow.
			if (patternButton.Checked)
			{
				this.UpdateBarSymbol();
				this.UpdateBarColor();
                                this.UpdateControlStates();
			}
		}

		private void gradientButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (gradientButton.Checked)
			{
				// The handler acts only when this button becomes checked, writing a gradient fill
				// from the gradient editors.
				this.UpdateBarSymbol();
				this.UpdateBarColor();
				this.UpdateControlStates();
			}
		}

		private void rightColor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateBarSymbol();
		}

		private void leftColor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			// This is ignored in pattern mode, where the left colour editor is disabled and the
			// bar colour comes from the pattern foreground.
			if (gradientButton.Checked)
			{
				this.UpdateBarSymbol();
				this.UpdateBarColor();
			}
		}

		private void patternBackground_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateBarSymbol();
		}

		private void patternForeground_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateBarSymbol();
			this.UpdateBarColor();
		}

		private void gradientEditor_ValueChanged(object sender, ILOG.Views.Windows.Forms.ValueChangedEventArgs e)
		{
			this.UpdateBarSymbol();
			this.UpdateBarColor();
		}

		/// <summary>
		/// Gets a copy of the collection of ActivityBarStyles
		/// from this dialog.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ActivityBarStyleCollection Styles
		{
			get
			{
				// Each style is cloned, so edits on the returned collection do not reach the
				// dialog's list, and later dialog edits do not reach it either.
				ActivityBarStyleCollection newStyles = new ActivityBarStyleCollection();
				
				foreach(ActivityBarStyle abs in this._styles)
				{
					newStyles.Add((ActivityBarStyle)abs.Clone());
				}
				return newStyles;
			}
			set
			{
				// A null value leaves an empty collection. The input styles are cloned, the cut
				// buffer is dropped and the grid is rebound to the new list.
				_styles = new ActivityBarStyleCollection();
				if (value != null)				
				{
					foreach(ActivityBarStyle abs in value)
					{
						_styles.Add((ActivityBarStyle)abs.Clone());
					}
				}
				cuttedStyle = null;
				buttonPaste.Enabled = false;

				dataGrid.SetDataBinding(_styles, null);
			}
		}
	}
}
