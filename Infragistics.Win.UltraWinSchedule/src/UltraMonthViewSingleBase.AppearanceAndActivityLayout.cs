/*
 * Holds the appearance, designer-persistence and activity-layout members of the single-month view
 * base control. The ShouldSerialize methods compare a backing field with its default, and the
 * matching Reset methods of the value properties restore that default and then dirty the child
 * elements. Calendar-info, scroll and size notifications arrive through delegates that are created
 * once and cached, and are passed on to overridable hooks. The layout helpers measure text or
 * images and place elements inside their parent's border rectangle. The height helpers measure a
 * sample string and add padding, and the appearance resolvers fill requested properties that are
 * still unset, clearing each flag once they have supplied it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinEditors;



namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// Displays days in a monthly calendar
    /// </summary>
    public abstract partial class UltraMonthViewSingleBase : Infragistics.Win.UltraWinSchedule.UltraScheduleControlBase, ISelectionManager, ISilentTextBoxOwner, IEmbeddableEditorOwner
    {
        /// <summary>
        /// Handles the embedded editor's KeyDown by passing the key to the control's UI element, so
        /// keys pressed while editing are processed as if the control itself had received them;
        /// nothing happens before that element exists.
        /// </summary>
        private void Editor_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (this.ControlUIElement != null)
                this.ControlUIElement.ProcessKeyDown(e);
            
        }

		#region Shouldserialize/Reset methods

        /// <summary>
        /// Returns true if the ActivityDisplayStyle property must be persisted
        /// </summary>
        protected bool ShouldSerializeActivityDisplayStyle()
        {
            // Follows the component-model ShouldSerializeX convention: the property is written out
            // only when the field differs from its default. The ShouldSerialize methods below do
            // the same for the other fields.
            return this.activityDisplayStyle != UltraMonthViewSingleBase.defaultActivityDisplayStyle;
        }

        /// <summary>
        /// Returns true if the AppointmentEndTimeVisible property must be persisted
        /// </summary>
        protected bool ShouldSerializeAppointmentEndTimeVisible()
        {
            return this.appointmentEndTimeVisible != UltraMonthViewSingleBase.defaultAppointmentEndTimeVisible;
        }

        /// <summary>
        /// Returns true if the BorderStyle property must be persisted
        /// </summary>
        protected bool ShouldSerializeBorderStyle()
        {
            return this.borderStyleValue != UltraMonthViewSingleBase.defaultBorderStyle;
        }		

        /// <summary>
        /// Returns true if the BorderStyleDay property must be persisted
        /// </summary>
        protected bool ShouldSerializeBorderStyleDay()
        {
            return this.borderStyleDayValue != UltraMonthViewSingleBase.defaultBorderStyleDay;
        }		

        /// <summary>
        /// Returns true if the DayDisplayStyle property must be persisted
        /// </summary>
        protected bool ShouldSerializeDayDisplayStyle()
        {
            return this.dayDisplayStyle != UltraMonthViewSingleBase.defaultDayDisplayStyle;
        }		

        /// <summary>
        /// Returns true if the ScrollbarVisible property must be persisted
        /// </summary>
        protected bool ShouldSerializeScrollbarVisible()
        {
            return this.scrollbarVisible != UltraMonthViewSingleBase.defaultScrollbarVisible;
        }		

        /// <summary>
        /// Returns true if the ScrollChangeSmall property must be persisted
        /// </summary>
        protected bool ShouldSerializeScrollChangeSmall()
        {
            return this.scrollChangeSmall != UltraMonthViewSingleBase.defaultScrollChangeSmall;
        }			

        /// <summary>
        /// Returns true if the TimeDisplayStyle property must be persisted
        /// </summary>
        protected bool ShouldSerializeTimeDisplayStyle()
        {
            return this.timeDisplayStyle != UltraMonthViewSingleBase.defaultTimeDisplayStyle;
        }		

		/// <summary>
		/// Returns whether the AutoAppointmentDialog property is different from it's default value.
		/// </summary>
		protected bool ShouldSerializeAutoAppointmentDialog()
		{
			return this.autoAppointmentDialog != UltraMonthViewSingleBase.defaultAutoAppointmentDialog;
		}
		/// <summary>
		/// Returns whether the TipStyleActivity property is different from it's default value.
		/// </summary>
		protected bool ShouldSerializeTipStyleActivity()
		{
			return this.activityTipStyle != UltraMonthViewSingleBase.defaultTipStyleActivity;
		}		

        /// <summary>
        /// Resets the ActivityDisplayStyle property to it's default value
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Never) ]
        public void ResetActivityDisplayStyle() 
        {
            // Restores the default and then dirties the child elements with true, so the elements
            // are built again under the default; every Reset method of this region pairs with a
            // ShouldSerialize method above in the same way.
            this.activityDisplayStyle = UltraMonthViewSingleBase.defaultActivityDisplayStyle;

            this.DirtyControlChildElements( true );
        }

        /// <summary>
        /// Resets the AppointmentEndTimeVisible property to it's default value
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Never) ]
        public void ResetAppointmentEndTimeVisible() 
        {
            this.appointmentEndTimeVisible = UltraMonthViewSingleBase.defaultAppointmentEndTimeVisible;

            this.DirtyControlChildElements( true );
		}

        /// <summary>
        /// Resets the BorderStyle property to it's default value
        /// </summary>
        [ EditorBrowsableAttribute( EditorBrowsableState.Never ) ] 
        public void ResetBorderStyle() 
        {
            this.borderStyleValue = UltraMonthViewSingleBase.defaultBorderStyle;

            this.DirtyControlChildElements( true );
        }		

        /// <summary>
        /// Resets the BorderStyleDay property to it's default value
        /// </summary>
        [ EditorBrowsableAttribute( EditorBrowsableState.Never ) ] 
        public void ResetBorderStyleDay() 
        {
            this.borderStyleDayValue = UltraMonthViewSingleBase.defaultBorderStyleDay;

            this.DirtyControlChildElements( true );
        }		

        /// <summary>
        /// Resets the DayDisplayStyle property to it's default value
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Never) ]
        public void ResetDayDisplayStyle() 
        {
            this.dayDisplayStyle = UltraMonthViewSingleBase.defaultDayDisplayStyle;

            this.DirtyControlChildElements( true );
		}

        /// <summary>
        /// Resets the ScrollbarVisible property to it's default value
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Never) ]
        public void ResetScrollbarVisible() 
        {
            this.scrollbarVisible = UltraMonthViewSingleBase.defaultScrollbarVisible;

            this.DirtyControlChildElements( true );
		}

        /// <summary>
        /// Resets the ScrollChangeSmall property to it's default value
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Never) ]
        public void ResetScrollChangeSmall() 
        {
            this.scrollChangeSmall = UltraMonthViewSingleBase.defaultScrollChangeSmall;

            this.DirtyControlChildElements( true );
		}

        /// <summary>
        /// Resets the TimeDisplayStyle property to it's default value
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Never) ]
        public void ResetTimeDisplayStyle() 
        {
            this.timeDisplayStyle = UltraMonthViewSingleBase.defaultTimeDisplayStyle;

            this.DirtyControlChildElements( true );
        }

		/// <summary>
		/// Resets the AutoAppointmentDialog property to its default state.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetAutoAppointmentDialog()
		{
			this.autoAppointmentDialog = UltraMonthViewSingleBase.defaultAutoAppointmentDialog;

			this.DirtyControlChildElements( true );
		}

		/// <summary>
		/// Resets the TipStyleActivity property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetTipStyleActivity()
		{
			this.activityTipStyle = UltraMonthViewSingleBase.defaultTipStyleActivity;

			this.DirtyControlChildElements( true );
		}



		#endregion //Shouldserialize/Reset methods	
   
		#region CalendarInfoChanged Event Handler

        /// <summary>
        /// (read-only) returns an event handler delegate for handling the CalendarInfoChanged event
        /// </summary>
		protected CalendarInfoChangedEventHandler	CalendarInfoChangedHandler
		{
			get
			{
				// Created on the first read and cached, so every later read returns the same
				// delegate instance.
				if ( null == this.calendarInfoChangedHandler )
				{
					this.calendarInfoChangedHandler = new CalendarInfoChangedEventHandler( this.OnCalendarInfoChanged );
				}

				return this.calendarInfoChangedHandler;
			}
		}

		#endregion CalendarInfoChanged Event Handler

		#region CalendarLook Support
        /// <summary>
        /// Called when the CalendarLook property has changed.
        /// </summary>
        /// <param name="args">CalendarLookChangedEventArgs</param>		
        protected override void OnCalendarLookChanged(CalendarLookChangedEventArgs args)
        {
            base.OnCalendarLookChanged(args);

            // Owner header height depends on the owner header appearance, so a change to that
            // appearance must invalidate it.
            if (null != args.PropChangeInfo.FindPropId(PropertyIds.OwnerHeaderAppearance))
            {
                // Stores a version one below the current VisibleOwners version, so a later
                // comparison with the current version finds them different and treats the cached
                // owner header height as out of date.
                this.ownerHeaderHeightVersion = this.CalendarInfo.VisibleOwners.Version - 1;
            }
        }

        /// <summary>
        /// Called when the ViewStyle property has changed.
        /// </summary>
        /// <param name="newValue">New viewstyle</param>
        protected internal override void OnViewStyleChanged(ViewStyle newValue)
        {
            // The base call marks the more-items images dirty, sets up the tool tip and dirties
            // the control element; the border style cache is reset after it so borders are
            // resolved again for the new style.
            base.OnViewStyleChanged(newValue);

            this.BorderStyleCache.Reset();

            // Set the ViewStyle of the Scrollbars.
            //
            if (newValue == ViewStyle.Office2007)
                this.HorizontalScrollbar.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            else
                this.HorizontalScrollbar.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Default;

            // The vertical scrollbar copies whatever style the horizontal one just received, so
            // both scrollbars always share one look.
            this.VerticalScrollBar.ViewStyle = this.HorizontalScrollbar.ViewStyle;
        }
		#endregion CalendarLook Support

		#region OnCalendarInfoChanged

		/// <summary>
		/// Adapts the event signature to the protected override, so subclasses see a single entry
		/// point.
		/// </summary>
		private void OnCalendarInfoChanged( object sender, CalendarInfoChangedEventArgs args )
		{
			this.OnCalendarInfoChanged( args );
		}


		/// <summary>
		/// Called when the <see cref="UltraScheduleControlBase.CalendarInfo"/> property of the UltraMonthViewMulti object changes.
		/// </summary>
		protected override void OnCalendarInfoChanged( CalendarInfoChangedEventArgs args )
		{
			// if we don't have an element return immediately
			if ( this.ControlUIElement == null )
				return;

			// check to see if Owners is part of this change
			if ( null != args.PropChangeInfo.FindPropId( PropertyIds.Owner ) )
			{
                // The horizontal scrollbar is verified only while it should be shown; otherwise
                // that step is skipped when owners change.
                if( this.ShouldDisplayHorizontalScrollBar )
				{
					VerifyHorizontalScrollBar();
				}

				// The swap drop-down is verified on every owner change, because the list it offers
				// depends on the owners.
				VerifySwapDropDownList();

				// Same version trick as in OnCalendarLookChanged: dropping one below the current
				// VisibleOwners version forces the owner header height to be measured again after
				// owners change.
				this.ownerHeaderHeightVersion = this.CalendarInfo.VisibleOwners.Version - 1;
				// Dirtying with true rebuilds the whole child element tree, so owner columns and
				// headers are laid out again for the new owners.
				this.ControlUIElement.DirtyChildElements( true );
			}

			// PropId can hold a value of another type, so the type test guards the cast below.
			if ( args.PropChangeInfo.PropId is PropertyIds )
			{
				PropertyIds prop = (PropertyIds)args.PropChangeInfo.PropId;

				switch(prop)
				{
					// Only a change of the active day is acted on here; other property ids fall
					// through the switch.
					case PropertyIds.ActiveDay:
						// An existing pivot is kept; the pivot is set from the active day only
						// when none has been set yet, so an anchor that is already in place is not
						// moved.
						if (null == this.pivotItem)
							this.pivotItem = this.CalendarInfo.ActiveDay;
						
						break;
				}
			}
		}
		#endregion //OnCalendarInfoChanged


        #region ScrollEvents

		#region InternalOnScrollValueChanged

		/// <summary>
		/// (read-only) Gets a cached <see cref="ScrollEventHandler"/> delegate that may be used to call <see cref="OnInternalScroll(ScrollEventArgs)"/>
		/// </summary>
        protected ScrollEventHandler InternalScrollHandler
        {
            get
            {
                // Lazily created and cached like the other handler properties, so the same
                // ScrollEventHandler instance is handed out on every read.
                if ( null == this.internalScrollHandler )
                {
                    this.internalScrollHandler = new ScrollEventHandler( this.OnInternalScroll );
                }

                return this.internalScrollHandler;
            }
        }

		/// <summary>
		/// (read-only) Gets a cached <see cref="EventHandler"/> delegate that may be used to call <see cref="OnScrollValueChanged()"/>
		/// </summary>
        protected EventHandler InternalScrollValueChangedHandler
        {
            get 
            {
                // Created on the first read, then reused.
                if ( null == this.internalScrollValueChangedHandler )
                {
                    this.internalScrollValueChangedHandler = new EventHandler( this.OnScrollValueChanged );
                }

                return this.internalScrollValueChangedHandler;
            }
        }

		/// <summary>
		/// Called when the value of horizontal or vertical scrollbar changes.
		/// </summary>
        private void OnScrollValueChanged(object sender, EventArgs args)
        {
            // Adapts the EventHandler signature to the parameterless virtual hook below.
            this.OnScrollValueChanged();
        }
        
		/// <summary>
		/// Called when the value of horizontal or vertical scrollbar changes.
		/// </summary>
        protected virtual void OnScrollValueChanged()
        {            
        }

		/// <summary>
		/// Adapts the ScrollEventHandler signature to the virtual OnInternalScroll hook.
		/// </summary>
		private void OnInternalScroll( object sender, ScrollEventArgs args )
		{
			this.OnInternalScroll( args );
		}

		/// <summary>
		/// Called when a scrollbar of the control is scrolled.
		/// </summary>
		protected virtual void OnInternalScroll( ScrollEventArgs args )
		{
		}
        #endregion // OnScrollValueChanged
        #endregion // ScrollEvents

		#region ControlEventHandlers

		/// <summary>
		/// (read-only) Gets a cached <see cref="EventHandler"/> delegate that may be used to call <see cref="OnControlSizeChanged()"/>
		/// </summary>
		protected EventHandler ControlSizeChangedHandler
		{
			get
			{
				// Created once and cached, so every read hands out the same delegate.
				if ( null == this.controlSizeChangedHandler )
				{
					this.controlSizeChangedHandler = new EventHandler( this.OnControlSizeChanged );
				}

				return this.controlSizeChangedHandler;
			}
		}

		/// <summary>
		/// Called when the size of the control has changed. 
		/// </summary>
        private void OnControlSizeChanged(object sender, EventArgs args)
        {
            // Adapts the EventHandler signature to the parameterless method below.
            this.OnControlSizeChanged();
        }

		/// <summary>
		/// Called when the size of the control has changed. 
		/// </summary>
		protected void OnControlSizeChanged()
		{
			// Resizing ends any in-place edit; EditorInfoProvider is the control itself seen as
			// IEmbeddableEditorOwner.
			this.EditorInfoProvider.ExitEditMode( true,true );
		}

		#endregion //ControlEventHandlers

		#region Appearance
		/// <summary>
        /// Used to style the control.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[ LocalizedDescription("LD_UltraMonthViewSingleBase_P_Appearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public Infragistics.Win.AppearanceBase Appearance 
		{
			get
			{
				// The holder is created on first read and hooked to SubObjectPropChangeHandler so
				// changes made inside the appearance reach the control.
				if ( null == this.controlAppearance )
				{
					this.controlAppearance = new AppearanceHolder();
					this.controlAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder's collection is set again on every read, so it always points at the
				// control's current Appearances collection.
				this.controlAppearance.Collection = this.Appearances;								

				return this.controlAppearance.Appearance;
			}

			set
			{
				// The setter acts only when there is no holder yet, the holder has no appearance,
				// or a different appearance is assigned; assigning the one already held does
				// nothing.
				if ( null == this.controlAppearance ||
					 !this.controlAppearance.HasAppearance || value != this.controlAppearance.Appearance )
				{
					if ( null == this.controlAppearance )
					{
						this.controlAppearance = new AppearanceHolder();
						this.controlAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.controlAppearance.Collection = this.Appearances;								

					this.controlAppearance.Appearance = value;

					// Only the control's UI element is invalidated; its children are not dirtied
					// here.
					this.ControlUIElement.Invalidate( );
				}
			}
		}
		/// <summary>
		/// Returns true if a non-default appearance has been created.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable(false)]
		public bool HasAppearance 
		{
			get
			{
				// True as soon as the holder exists, and reading Appearance creates it;
				// ShouldSerializeAppearance therefore also asks the holder itself.
				return null != this.controlAppearance;
			}
		}

		/// <summary>
		/// Returns true if the Appearance should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeAppearance()
		{
			// Persisted only when the holder exists and reports content worth serializing.
			return this.HasAppearance && this.controlAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets the object to a default state.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetAppearance() 
		{
			// Does nothing if no holder was ever created.
			if ( this.HasAppearance )
			{
				this.controlAppearance.Reset();

				// Dirty the child elements as well, not just itself since the child elements may
				// depend on getting an appearance from appearances.
				//
				this.ControlUIElement.DirtyChildElements();
			}
		}
		#endregion // Appearance


        /// <summary>
        ///  Appearance object used to control the appearance of edit boxes in the control 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_UltraDayView_P_EditAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public Infragistics.Win.AppearanceBase EditAppearance
        {
            get
            {
                // Same lazy pattern as the Appearance property, with a separate holder for edit
                // boxes.
                if (null == this.editAppearanceHolder)
                {
                    this.editAppearanceHolder = new AppearanceHolder();
                    this.editAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The collection is set again on every read, so the holder always uses the current
                // Appearances collection.
                this.editAppearanceHolder.Collection = this.Appearances;

                return this.editAppearanceHolder.Appearance;
            }

            set
            {
                // As with Appearance, assigning the same appearance again is ignored.
                if (null == this.editAppearanceHolder ||
                     !this.editAppearanceHolder.HasAppearance || value != this.editAppearanceHolder.Appearance)
                {
                    if (null == this.editAppearanceHolder)
                    {
                        this.editAppearanceHolder = new AppearanceHolder();
                        this.editAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.editAppearanceHolder.Collection = this.Appearances;

                    this.editAppearanceHolder.Appearance = value;

                    this.Invalidate(); // Repaint the control if we have a new appearance

                    // Unlike the Appearance setter, this one also raises a property change for
                    // EditAppearance.
                    this.NotifyPropChange(PropertyIds.EditAppearance);
                }
            }
        }

		/// <summary>
		/// Returns true if a non-default appearance has been created.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable(false)]
		public bool HasEditAppearance 
		{
			get
			{
				// Unlike HasAppearance, this needs the holder to actually contain an appearance,
				// not merely to exist.
				return null != this.editAppearanceHolder && this.editAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the Appearance should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeEditAppearance()
		{
			return this.HasEditAppearance && this.editAppearanceHolder.ShouldSerialize();
		}

        /// <summary>
        /// Resets the Appearance object to an empty state. 
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public void ResetEditAppearance() 
        {
            // Only the holder is reset; nothing is invalidated or dirtied here.
            if( this.HasEditAppearance )
            {
                this.editAppearanceHolder.Reset();
            }
        }

		#region DateTextElement Alignments
		internal void AlignTextUIElement( TextUIElement textUI, Font font, ContentAlignment alignment )
		{
			// The element's control is cast to this class, so the element must belong to a month
			// view control or the cast throws.
			UltraMonthViewSingleBase calendar = (UltraMonthViewSingleBase)textUI.Control;
			Graphics g = calendar.GetCachedGraphics( );

			UIElement par = textUI.Parent;
			// Vertical text is measured with the DirectionVertical flag so the measured size
			// matches how it is drawn; horizontal text passes no format.
			StringFormat strFormat = textUI.Vertical ? new StringFormat( StringFormatFlags.DirectionVertical ) : null;
			Size size = calendar.MeasureString( g, textUI.Text, font, strFormat );

			// The graphics is handed back before the format is disposed and the element
			// positioned.
			calendar.ReleaseCachedGraphics( g );

			if ( null != strFormat )
				strFormat.Dispose( );

			// Text uses a right adjustment of 2, so right-aligned text is pulled two pixels in
			// from the parent's right edge.
			AlignUIElement( textUI, size, alignment, 2 );
		}
		#endregion // DateTextElement Alignments

		#region ImageUIElement Alignments
		internal void AlignImageUIElement( ImageUIElement imageUI, ContentAlignment alignment )
		{
			UltraMonthViewSingleBase calendar = (UltraMonthViewSingleBase)imageUI.Control;
			Graphics g = calendar.GetCachedGraphics( );

			UIElement par = imageUI.Parent;
			// An image is placed by its ImageRect size, not by measuring.
			Size size = new Size( imageUI.ImageRect.Width, imageUI.ImageRect.Height );

			calendar.ReleaseCachedGraphics( g );

			// Images get no right adjustment.
			AlignUIElement( imageUI, size, alignment, 0 );
		}
		#endregion // ImageUIElement Alignments

		#region AppointmentDateTextUIElement Alignments

		/// <summary>
		/// Converts the separate horizontal and vertical alignment into one ContentAlignment and
		/// aligns with no right adjustment.
		/// </summary>
		internal static Rectangle GetAlignedRectangle( Size size, Rectangle outerRect, HAlign hAlign, VAlign vAlign )
		{
			ContentAlignment alignment = AppearanceData.ContentAlignmentFromHVAlign( hAlign, vAlign );
				
			return GetAlignedRectangle( size, alignment, outerRect, 0 );
		}

		/// <summary>
		/// Convenience overload with no right adjustment.
		/// </summary>
		internal static Rectangle GetAlignedRectangle( Size size, ContentAlignment alignment, Rectangle outerRect )
		{
			return GetAlignedRectangle( size, alignment, outerRect, 0 );
		}

		/// <summary>
		/// Starts at the top-left corner of outerRect and moves x and y per alignment; TopLeft and
		/// any unlisted value keep that corner. Halves use integer division.
		/// </summary>
		internal static Rectangle GetAlignedRectangle( Size size, ContentAlignment alignment, Rectangle outerRect, int rightAdjust )
		{
			int y = outerRect.Top;
			int x = outerRect.Left;

			// Worked example: outerRect (10,20,100,40), size (30,11), MiddleCenter gives y = 20 +
			// 20 - 5 = 35 and x = 10 + (50 - 15) = 45, returning (45,35,31,12).
			switch ( alignment )
			{
				case ContentAlignment.BottomCenter:
					y = outerRect.Bottom;
					y -= size.Height;

					x = outerRect.Width / 2;
					x -= size.Width / 2;
					x = outerRect.Left + x;
					break;
				case ContentAlignment.BottomLeft:
					y = outerRect.Bottom;
					y -= size.Height;					
					break;

				case ContentAlignment.BottomRight:
					y = outerRect.Bottom;
					y -= size.Height;

					x = outerRect.Right;
					// rightAdjust is used only by the three Right alignments; with Right 110,
					// width 30 and adjust 2, x becomes 78.
					x = x - size.Width - rightAdjust;
					break;

				case ContentAlignment.MiddleLeft:
					y += outerRect.Height / 2;
					y -= size.Height / 2;
					break;

				case ContentAlignment.MiddleCenter:
					y += outerRect.Height / 2;
					y -= size.Height / 2;

					x = outerRect.Width / 2;
					x -= size.Width / 2;
					x = outerRect.Left + x;
					break;

				case ContentAlignment.MiddleRight:
					y += outerRect.Height / 2;
					y -= size.Height / 2;

					x = outerRect.Right;
					x = x - size.Width - rightAdjust;
					break;

				case ContentAlignment.TopCenter:
					x = outerRect.Width / 2;
					x -= size.Width / 2;
					x = outerRect.Left + x;
					break;

				case ContentAlignment.TopRight:
					x = outerRect.Right;
					x = x - size.Width - rightAdjust;
					break;

				default:
					break;
			}

			// Width and height are each grown by one pixel after the position is fixed.
			return new Rectangle( x, y, size.Width + 1, size.Height + 1 );
		}

		internal static void AlignUIElement( UIElement uiElement, Size size, ContentAlignment alignment, int rightAdjust )
		{
			// The element must already have a parent; its RectInsideBorders is the area aligned
			// within.
			UIElement par = uiElement.Parent;
			Rectangle outerRect = par.RectInsideBorders;
			uiElement.Rect = UltraMonthViewSingleBase.GetAlignedRectangle( size, alignment, outerRect, rightAdjust );
		}
		#endregion // AppointmentDateTextUIElement Alignments
		
		#region Activity UIElement helpers

		#region IsScrollDateWithinRange

		/// <summary>
		/// Returns whether the specified date may be scrolled to.
		/// </summary>
		protected virtual bool IsScrollDateWithinRange( System.DateTime date, bool backward )
		{
			// The base class allows no scroll date; derived views override this with their own
			// range check.
			return false;
		}

		#endregion //IsScrollDateWithinRange
		#region GetAppointmentRectHeight
		internal int GetAppointmentRectHeight( Appointment appointment )
		{
			// since the size of the text doesn't change we can use the same font
			// but we need activity for measurestring
			bool disposeAppointment = false;
			// With no appointment, a temporary all-day one is built only to feed MeasureString,
			// and is disposed right after measuring.
			if ( null == appointment )
			{
				appointment = new Appointment( System.DateTime.Today, System.DateTime.Today);
				appointment.Subject = "Wj";
				appointment.AllDayEvent = true;
				disposeAppointment = true;
			}

			// Measures a sample holding a capital and a descending letter, so the height covers
			// both ascent and descent whatever the subject is.
			Size size = MeasureString( "Wj", appointment );

			if ( disposeAppointment )
			{
				appointment.Dispose( );
				appointment = null;
			}

			int padding = this.AppointmentPadding;

			ViewStyle viewStyle = this.ViewStyleResolved;
			bool isOffice2007 = viewStyle == ViewStyle.Office2007;
			bool isClockDisplayStyle = this.TimeDisplayStyle == TimeDisplayStyleEnum.Clock;

			// Office2007 starts from the bare text height; the other styles add one padding.
			int retVal = isOffice2007 ? size.Height : size.Height + padding;

            // In Clock style the row is at least as tall as the clock image, in every view style.
            if (isClockDisplayStyle)
                retVal = Math.Max(retVal, this.GetClockImageSizeConst());

			// Example with text height 13 and padding 2: other styles give 13 + 2 + 4 = 19,
			// Office2007 gives 13 + 8 = 21; in Clock style with a clock size of 16 they give 16 +
			// 4 = 20 and 16 + 8 = 24.
			int doublePadding = isOffice2007 ? padding * 4 : padding * 2;
			retVal += doublePadding;

			return retVal;
		}
		#endregion //GetAppointmentRectHeight

		#region GetNoteRectHeight
		/// <summary>
		/// Returns the total height of the note rect.
		/// </summary>
		internal int GetNoteRectHeight( Note note )
		{
			Size size = MeasureString( "Wj", note );
			// Office2007 returns here before the clock check, so unlike appointments the clock
			// image size never raises a note's height in that style.
			if (this.ViewStyleResolved == ViewStyle.Office2007)
				return size.Height + this.NotePadding * 4;
			// Other styles: text height plus one padding, raised to the clock size in Clock style,
			// then two paddings; text height 13 and padding 2 give 19.
			int minHeight = size.Height + this.NotePadding;
			int textHeight = minHeight;
			if ( TimeDisplayStyle == TimeDisplayStyleEnum.Clock )
				textHeight = Math.Max( minHeight, GetClockImageSizeConst() );
			return textHeight + this.NotePadding * 2;
		}
		#endregion //GetNoteRectHeight

		#region GetHolidayRectHeight
		/// <summary>
		/// Returns the total height of the holiday rect.
		/// </summary>
		internal int GetHolidayRectHeight( Holiday holiday )
		{
			Size size = MeasureString( "Wj", holiday );
			// Same rule as for notes: Office2007 returns text height plus four paddings and skips
			// the clock size.
			if ( this.ViewStyleResolved == ViewStyle.Office2007 )
				return size.Height + this.HolidayPadding * 4;
			int minHeight = size.Height + this.HolidayPadding;
			int textHeight = minHeight;
			if ( TimeDisplayStyle == TimeDisplayStyleEnum.Clock )
				textHeight = Math.Max( minHeight, GetClockImageSizeConst( ) );
			// Other styles total text height plus three paddings, with the clock image size as a
			// floor in Clock style.
			return textHeight + this.HolidayPadding * 2;
		}
		#endregion GetHolidayRectHeight

		#region GetAppointmentReminderSize

		internal Size GetAppointmentReminderSize( Appointment appointment )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRenderingRelatedProps;
			// All rendering properties are requested, so the font size comes from the fully
			// resolved appointment appearance.
			this.ResolveAppointmentAppearance(appointment, ref appData, ref flags);

			float ptSize = appData.FontData.SizeInPoints; 
			// A size below one point is treated as unset and replaced with the control's own font
			// size.
			if ( ptSize < 1)
				ptSize = this.Font.SizeInPoints;

			// A single character is measured in the font named MS Outlook at that size; the font
			// is created here and disposed after measuring.
			Font font = new Font("MS Outlook", ptSize );

			Graphics g = this.GetCachedGraphics( );
			// The float size from MeasureStringF is converted to a whole-pixel Size.
			Size retValue = this.MeasureStringF( g, "A", font ).ToSize();
			this.ReleaseCachedGraphics(g);

			font.Dispose();
			return retValue;			
		}
		#endregion //GetAppointmentReminderSize

		#region AdjustActivityDateRange

		/// <summary>
		/// Clamps both ends into the display range separately; the start is raised only if it is
		/// too early and the end lowered only if it is too late. Example: with a range of the 1st
		/// to the 31st, a start on the 28th of the previous month becomes the 1st. The two ends are
		/// not checked against each other afterwards.
		/// </summary>
		internal void AdjustActivityDateRange( ref System.DateTime startDate, ref System.DateTime endDate)
		{
			// in the range of Display EarliestActivityDateToDisplay and LatestActivityDateToDisplay
			if(startDate<this.earliestActivityDateToDisplay)
			{
				startDate = this.earliestActivityDateToDisplay;
			}
			if(endDate>this.latestActivityDateToDisplay)
			{
				endDate = this.latestActivityDateToDisplay;
			}
		}
		#endregion //AdjustDateValues

		#region DisplayActivityInDay

		internal bool DisplayActivityInDay(System.DateTime date)
		{
			// Inclusive at both ends and compared as full DateTime values, so the time of day
			// takes part in the test.
			return date >= this.earliestActivityDateToDisplay && 
				date <= this.latestActivityDateToDisplay;
		}
		#endregion //DisplayActivityInDay

		#region DisplayDayNumber

		internal bool DisplayDayNumber(System.DateTime date)
		{
			// Uses the very same inclusive test as DisplayActivityInDay.
			return date >= this.earliestActivityDateToDisplay && 
				date <= this.latestActivityDateToDisplay;
		}

		#endregion //DisplayDayNumber		

		#region Activity date range properties
		/// <summary>
		/// Plain accessor for the lower display bound; setting it neither validates nor redraws.
		/// </summary>
		internal System.DateTime EarliestActivityDateToDisplay
		{
			get 
			{ 
				return this.earliestActivityDateToDisplay;
			}
			set
			{
				this.earliestActivityDateToDisplay = value;
			}
		}
		/// <summary>
		/// Plain accessor for the upper display bound, read by the clamp and range tests above.
		/// </summary>
		internal System.DateTime LatestActivityDateToDisplay
		{
			get 
			{ 
				return this.latestActivityDateToDisplay;
			}
			set
			{
				this.latestActivityDateToDisplay = value;
			}
		}
		#endregion //Activity date range properties

		#region ShouldDisplayAppointmentTooltips
		internal bool ShouldDisplayAppointmentTooltips
		{
			get
			{
				// TipStyleActivity is used as a set of flags; only the Appointments bit decides.
				return ( this.activityTipStyle & TipStyleActivity.Appointments ) != 0 ;
			}
		}
		#endregion //ShouldDisplayAppointmentTooltips
		#region ShouldDisplayNoteTooltips
		internal bool ShouldDisplayNoteTooltips
		{
			get
			{
				// Only the Notes bit of the tip style decides.
				return ( this.activityTipStyle & TipStyleActivity.Notes ) != 0 ;
			}
		}
		#endregion //ShouldDisplayNoteTooltips
		#region AppointmentEditorResolved

		internal EmbeddableEditorBase AppointmentEditorResolved
		{
			get 
			{
				// An embeddable editor that is set directly takes precedence over
				// an editor control.
				//
				if ( null != this.appointmentEditor )
					return appointmentEditor;

				// Second in precedence: an editor control supplies its editor through
				// IProvidesEmbeddableEditor.
				if ( null != appointmentEditorControl )
				{
					IProvidesEmbeddableEditor ep = appointmentEditorControl as IProvidesEmbeddableEditor;
					return ep.Editor;
				}

				// If we've created a default editor before return that.
				//
				if ( null == this.defaultEditor )
					this.defaultEditor = new EditorWithText( );

				// In this case return the default editor.
				//
				return this.defaultEditor;
			}
		}
		#endregion //AppointmentEditorControl

		#region NoteEditorResolved
		internal EmbeddableEditorBase NoteEditorResolved
		{
			get 
			{
				// An embeddable editor that is set directly takes precedence over
				// an editor control.
				//
				if ( null != this.noteEditor )
					return noteEditor;

				// Mirrors the appointment order: direct editor, then editor control, then the
				// shared default.
				if ( null != noteEditorControl )
				{
					IProvidesEmbeddableEditor ep = noteEditorControl as IProvidesEmbeddableEditor;
					return ep.Editor;
				}

				// If we've created a default editor before return that.
				//
				if ( null == this.defaultEditor )
					this.defaultEditor = new EditorWithText( );

				// In this case return the default editor.
				//
				return this.defaultEditor;				
			}
		}
		#endregion //NoteEditorResolved

		#region EmbeddableEditorOwner
		internal UltraScheduleControlBaseEmbeddableEditorOwner EmbeddableEditorOwner
		{
			get
			{
				// Created once on first use and reused afterwards.
				if ( null == this.embeddableEditorOwner )
					this.embeddableEditorOwner = new UltraScheduleControlBaseEmbeddableEditorOwner( this );

				return this.embeddableEditorOwner;
			}
		}
		#endregion //EmbeddableEditorOwner	
	
		#region IsDefaultEditorInUse
		internal bool IsDefaultEditorInUse( IEditableActivity activity )
		{
			// True only when neither a direct editor nor an editor control is set, matching when
			// the resolved-editor properties fall back to the default.
			if ( ActivityTypeEnum.Appointment == activity.ActivityType )
			{
				return ( null == this.appointmentEditor && null == this.appointmentEditorControl );
			}
			else if ( ActivityTypeEnum.Note == activity.ActivityType )
			{
				return ( null == this.noteEditor && null == this.noteEditorControl );
			}
			// Activities that are neither appointments nor notes always report false.
			return false;
		}
		#endregion //IsDefaultEditorInUse	

		#region ShouldIncludeEditElements

		internal bool ShouldIncludeEditElements( IEditableActivity activity )
		{
			// Edit elements are included whenever editor buttons are not turned off, and always
			// for the activity entering edit mode or the one being edited.
			return ( ShowEditorButtons != ShowEditorButtons.Never ) || 
				activity == this.activityEnteringEditMode || activity == this.editModeActivity;
		}
		#endregion // ShouldIncludeEditElements

		#region ResolveDayAppearance

		/// <summary>
		/// Resolves the day UI element appearance.
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		protected internal virtual void ResolveDayAppearance( System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps, Owner owner )
		{
		}
		#endregion //ResolveDayAppearance	

		#region ResolveSelectedDayHeaderAppearance

		/// <summary>
		/// Resolves the day UI element appearance.
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		protected internal virtual void ResolveSelectedDayHeaderAppearance( System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
		}
		#endregion //ResolveSelectedDayHeaderAppearance
		
		#region ResolveDayOfWeekUIElement

		/// <summary>
		/// Resolves the day of week header appearance.
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		protected internal virtual void ResolveDayOfWeekHeaderAppearance( ref DayOfWeek dayOfWeek, ref AppearanceData appData, ref AppearancePropFlags requestedProps, Owner owner )
		{
		}
		#endregion //ResolveDayOfWeekUIElement

		#region ResolveControlAppearance

		/// <summary>
		/// The role-based helper runs first; only properties still requested and not yet set
		/// afterwards receive the defaults below.
		/// </summary>
		internal void ResolveControlAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			this.ResolveControlAppearanceHelper( ref appData, ref requestedProps, this.ScheduleControlRole );

			ViewStyle viewStyle = this.ViewStyleResolved;
			bool isOffice2007 = viewStyle == ViewStyle.Office2007;

			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				 !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// Office2007 takes the default color scheme's control back color; other styles
				// take the resolution control's BackColor.
				appData.BackColor = isOffice2007 ? this.CalendarLook.Outlook2007ColorSchemes.DefaultScheme.ControlBackColor : this.ControlForResolution.BackColor;

				// Clearing the bit tells the caller the property has been supplied, so later
				// resolution does not supply it again.
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BackColorDisabled ) &&
				 !appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
			{
				appData.BackColorDisabled = SystemColors.GrayText;

				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}			

			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) &&
				 !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				// Border defaults to the scheme's control border color in Office2007 and to the
				// control's ForeColor otherwise.
				appData.BorderColor = isOffice2007 ? this.CalendarLook.Outlook2007ColorSchemes.DefaultScheme.ControlBorderColor : this.ControlForResolution.ForeColor;

				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.Image ) &&
				 !appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				// The control's background image is used only when no background image was
				// resolved already.
				if (appData.ImageBackground == null)
				appData.ImageBackground = this.ControlForResolution.BackgroundImage;

				requestedProps &= ~AppearancePropFlags.Image;
			}

			// Unlike the other blocks, this one runs only when Cursor has already been set, and
			// then replaces a null cursor with the control's own.
			if ( 0 != ( requestedProps & AppearancePropFlags.Cursor ) &&
				 appData.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
			{
				// If Cursor is null, reset it to the parent's Cursor
				if ( null == appData.Cursor )
                    appData.Cursor = this.ControlForResolution.Cursor;

				requestedProps &= ~AppearancePropFlags.Cursor;
			}
		}

		#endregion // ResolveControlAppearance
		
		#region ResolveAppointmentAppearance

		/// <summary>
		/// Resolves the appointment UI element appearance.
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		protected internal override void ResolveAppointmentAppearance(Appointment appointment, 
			ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps,
			bool isClickToAddIndicator )
		{
			// The appointment is read directly below, so a non-null one must be passed, including
			// for the click-to-add prompt.
			UltraCalendarLook look = this.CalendarLook;

			ViewStyle viewStyle = this.ViewStyleResolved;

			bool isAllDayEvent = appointment.AllDayEvent;
			bool isSelected = appointment.IsSelected;
			IEditableActivity activity = appointment;
			IEmbeddableEditorOwner editorOwner = this;
			// Asks through the IEmbeddableEditorOwner interface whether this appointment is being
			// edited in place; the answer drives both role resolution and the colors below.
			bool editModeActivity = editorOwner.IsActivityInEditMode( activity );

			AppearanceData appointmentAppearance = new AppearanceData();
			// Defaults collected here are handed to the calendar look at the end, not merged into
			// appData directly.
			appointmentAppearance.BackColor = SystemColors.ControlLight;

			bool isOffice2007 = viewStyle == ViewStyle.Office2007;
			#region Role Resolution

			// Without a styling role the role stays null, only control info is used and neither
			// styling pass runs.
			UltraScheduleControlRoleBase rolesToUse = this.ScheduleControlRole;
			bool useStyleBefore = false;
			bool useStyleAfter = false;
			bool useControlInfo = true;

			UIRole role			= null;
			RoleState state		= RoleState.Normal;
			if ( rolesToUse != null )
			{
				ResolutionOrderInfo resolutionOrder				= rolesToUse.GetResolutionOrderInfo();
				useStyleBefore									= resolutionOrder.UseStyleBefore;
				useControlInfo									= resolutionOrder.UseControlInfo;
				useStyleAfter									= resolutionOrder.UseStyleAfter;					

				// All-day events and ordinary appointments are styled by separate roles.
				role = isAllDayEvent ? rolesToUse.GetRole( ScheduleControlBaseApplicationStylingRole.ScheduleAllDayEvent )
									 : rolesToUse.GetRole( ScheduleControlBaseApplicationStylingRole.ScheduleAppointment );
			}

			// Role styling and EditAppearance reach appData only while the appointment is edited
			// in place; the resolution order decides whether styling comes before, after or around
			// the edit appearance.
			if ( editModeActivity )
			{
				if (  useStyleBefore )
					ApplicationStylingUtilities.ResolveAppearance( role, state, ref appData, ref requestedProps );

				if ( useControlInfo )
				{
					this.EditAppearance.MergeData( ref appData, ref requestedProps );
				}

				if ( useStyleAfter )
					ApplicationStylingUtilities.ResolveAppearance( role, state, ref appData, ref requestedProps );
			}

			#endregion //Role Resolution

			// For all day events render the text centered
			//
			bool textHCenter = appointment.IsMultiDay || isAllDayEvent;

			if ( isOffice2007 )
			{
				Outlook2007ColorSchemeCollection schemeCollection = look.Outlook2007ColorSchemes;
				bool separateOwners = this.OwnerDisplayStyle == OwnerDisplayStyle.Separate;
				Owner owner = separateOwners ? appointment.Owner : null;
				// Each owner's own scheme is used only when owners are shown separately and the
				// appointment has an owner; otherwise the collection's default scheme applies.
				Outlook2007ColorScheme activityColorScheme = owner != null ? owner.GetResolvedOutlook2007ColorScheme( schemeCollection ) : schemeCollection.DefaultScheme;
				if ( !isClickToAddIndicator )
				{
					appointmentAppearance.ForegroundAlpha = appointmentAppearance.BackColorAlpha = Alpha.Opaque;   
					
					// Centered or selected appointments get alpha level 0 and the rest 16.
					appointmentAppearance.AlphaLevel = (short)( textHCenter || isSelected ? 0 : 16 );

					// Only centered appointments get an opaque border; single-day timed ones have
					// a transparent border.
					appointmentAppearance.BorderAlpha = textHCenter ? Alpha.Opaque : Alpha.Transparent;
				}
				else
				{
					// The click-to-add prompt keeps a transparent back, draws its foreground and
					// border opaque, and takes the prompt element's own alpha level.
					appointmentAppearance.BackColorAlpha = Alpha.Transparent;
					appointmentAppearance.ForegroundAlpha = appointmentAppearance.BorderAlpha = Alpha.Opaque;   

					appointmentAppearance.AlphaLevel = ClickToAddAppointmentUIElement.ALPHA_LEVEL;
				}

				appointmentAppearance.BackColor = activityColorScheme.AppointmentBackColor;

				appointmentAppearance.BackColor2 = activityColorScheme.AppointmentBackColor2;
				// A selected appointment gets a black border in place of the scheme's border
				// color.
				appointmentAppearance.BorderColor = isSelected ? Color.Black : activityColorScheme.AppointmentBorderColor;
				// An appointment being edited loses its gradient and is drawn flat.
				appointmentAppearance.BackGradientStyle = editModeActivity ? GradientStyle.None : GradientStyle.Vertical;
				appointmentAppearance.TextHAlign = textHCenter ? HAlign.Center : HAlign.Left;
				appointmentAppearance.TextVAlign = VAlign.Middle;
				if ( textHCenter )
					appointmentAppearance.FontData.Bold = DefaultableBoolean.True;
				appointmentAppearance.ThemedElementAlpha = Alpha.Opaque;
			}
			else if ( textHCenter )
			{
				appointmentAppearance.BackColorAlpha = Alpha.Opaque;
				// In edit mode a centered appointment looks like a window text box, with its text
				// aligned left.
				if ( editModeActivity )
				{
					appointmentAppearance.BackColor = SystemColors.Window;
					appointmentAppearance.BackColor2 = Color.Empty;
					appointmentAppearance.ForeColor = SystemColors.WindowText;
					appointmentAppearance.TextHAlign = HAlign.Left;
					appointmentAppearance.TextVAlign = VAlign.Middle;
				}
				else if ( viewStyle == ViewStyle.Office2003 )
				{
					// Office2003 shows selection with the system highlight colors and otherwise
					// plain white with black text.
					if ( isSelected )
					{
						appointmentAppearance.BackColor = SystemColors.Highlight;
						appointmentAppearance.ForeColor = SystemColors.HighlightText;
					}
					else
					{
						appointmentAppearance.BackColor = Color.White;
						appointmentAppearance.ForeColor = Color.Black;
					}
				}
				else
				{
					appointmentAppearance.ForeColor = SystemColors.WindowText;
					
					// This branch tests the Selected property, while the others use IsSelected
					// read earlier.
					if ( appointment.Selected )
						appointmentAppearance.BackColor = SystemColors.Window;
					else
						appointmentAppearance.BackColor = SystemColors.ControlLight;
				}

				appointmentAppearance.BorderColor = SystemColors.WindowText;
			}
			else
			{
				// Single-day timed appointments in non-Office2007 styles show only a highlight
				// when selected and stay transparent otherwise, with no border.
				if ( isSelected )
				{
					appointmentAppearance.BackColorAlpha = Alpha.Opaque;
					appointmentAppearance.BackColor = SystemColors.Highlight;
					appointmentAppearance.ForeColor = SystemColors.HighlightText;
				}
				else
				{
					appointmentAppearance.BackColor = Color.Transparent;
					appointmentAppearance.ForeColor = SystemColors.WindowText;
				}

				appointmentAppearance.BorderColor = Color.Transparent;
			}
			
			// The calendar look resolves appData from the role, the appointment, its selection and
			// the defaults built above.
			look.ResolveAppointmentAppearance( rolesToUse, appointment, ref appData, ref requestedProps, 
				appointment.Selected, ref appointmentAppearance );

			// All rendering bits are cleared afterwards, so the caller treats every rendering
			// property as resolved, whether or not it was set.
			requestedProps &= ~( AppearancePropFlags.AllRenderingRelatedProps );
		}
		#endregion //ResolveAppointmentAppearance
	
		#endregion // Activity UIElement helpers
    }
}
