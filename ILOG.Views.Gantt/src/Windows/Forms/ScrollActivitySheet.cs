using System;
using System.Drawing;
using System.Windows.Forms;
using ILOG.Views;
using ILOG.Views.Internal;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Gantt.Windows.Forms.Design;

namespace ILOG.Views.Gantt.Windows.Forms
{
/// <summary>
/// Every constraint-link setting and event below stores nothing here and forwards to the
/// ActivitySheet this control wraps, so values and handlers live on that sheet and hold only while
/// it is the same instance.
/// </summary>
[System.ComponentModel.DesignerAttribute(
	"ILOG.Views.Gantt.Windows.Forms.Design.ScrollActivitySheetDesigner")]
[System.ComponentModel.LicenseProviderAttribute(typeof(ILOGWinFormsLicenseProvider))]
public class ScrollActivitySheet : ILOG.Views.Gantt.Windows.Forms.ScrollGanttSheet
{
	/// <inheritdoc />
	public ScrollActivitySheet()
		: this(true)
	{
	}

	/// <summary>
	/// checkLicense is passed to the base, which decides whether a license check runs; the public
	/// constructor always passes true.
	/// </summary>
	internal ScrollActivitySheet(bool checkLicense)
		: base(checkLicense)
	{
	}

	/// <summary>
	/// Hidden from serialization and the property grid because the inner sheet is built by
	/// CreateGanttSheet, not by the designer; its state reaches code only through the forwarding
	/// members below.
	/// </summary>
	[System.ComponentModel.DesignerSerializationVisibilityAttribute(
		System.ComponentModel.DesignerSerializationVisibility.Hidden)]
	[System.ComponentModel.ReadOnlyAttribute(true)]
	[System.ComponentModel.BrowsableAttribute(false)]
	public new ILOG.Views.Gantt.Windows.Forms.ActivitySheet GanttSheet
	{
		get
		{
			// The cast holds because CreateGanttSheet below is the only factory shown and always
			// returns an ActivitySheet; an override returning any other GanttSheet makes every
			// member of this class throw InvalidCastException here.
			return (ILOG.Views.Gantt.Windows.Forms.ActivitySheet)base.GanttSheet;
		}
	}

	/// <exclude />
	protected override ILOG.Views.Gantt.Windows.Forms.GanttSheet CreateGanttSheet()
	{
		// The false matches the public constructor's license check, which has already been done by
		// this wrapper, so the inner sheet is not checked a second time; only this outer control
		// carries the license provider attribute.
		return new ILOG.Views.Gantt.Windows.Forms.ActivitySheet(false);
	}

	// ===== Behavior =====

	/// <exclude />
	[System.ComponentModel.DescriptionAttribute(
		"Event fired before a constraint is created using the mouse.")]
	[System.ComponentModel.CategoryAttribute("Behavior")]
	public event BeforeCreateConstraintEventHandler BeforeCreateConstraint
	{
		add
		{
			// Handlers are attached to the inner sheet, so the sender passed to them is whatever
			// that sheet raises the event with, which may not be this control.
			GanttSheet.BeforeCreateConstraint += value;
		}
		remove
		{
			GanttSheet.BeforeCreateConstraint -= value;
		}
	}

	// ===== Appearance =====

	/// <summary>
	/// Gets or sets the style of constraint links between activities.
	/// </summary>
	/// <remarks>
	/// Constraint links between activities are drawn according to
	/// the style that you specify with the
	/// <see cref="ConstraintLinkStyle"/>
	/// property.
	/// This property is of type
	/// <see cref="ConstraintLinkStyle"/>.
	/// If you want to specify a different way to draw constraint links,
	/// you need to set the <c>ConstraintsOwnerDraw</c> property to <c>true</c>
	/// and to process the <c>DrawConstraintLink</c> and <c>HitTestConstraintLink</c> events.
	/// </remarks>
	[System.ComponentModel.DefaultValueAttribute(
		ILOG.Views.Gantt.Windows.Forms.ConstraintLinkStyle.Direct)]
	[System.ComponentModel.DescriptionAttribute(
		"The style of constraint links between activities.")]
	[System.ComponentModel.CategoryAttribute("Appearance")]
	public ILOG.Views.Gantt.Windows.Forms.ConstraintLinkStyle ConstraintLinkStyle
	{
		get
		{
			return GanttSheet.ConstraintLinkStyle;
		}

		set
		{
			GanttSheet.ConstraintLinkStyle = value;
		}
	}

	/// <summary>
	/// Occurs when the value of the
	/// <see cref="ConstraintLinkStyle"/> property is changed on the
	/// activity sheet.
	/// </summary>
	/// <seealso cref="ConstraintLinkStyle"/>
	[System.ComponentModel.CategoryAttribute("Property Changed")]
	[System.ComponentModel.DescriptionAttribute(
		"Occurs when the ConstraintLinkStyle property is changed on the control.")]
	public event System.EventHandler ConstraintLinkStyleChanged
	{
		add
		{
			GanttSheet.ConstraintLinkStyleChanged += value;
		}
		remove
		{
			GanttSheet.ConstraintLinkStyleChanged -= value;
		}
	}


	/// <summary>
	/// Gets or sets the color of constraint links.
	/// </summary>
	/// <remarks>
	/// <para>
	/// If the <see cref="ConstraintsOwnerDraw"/> property is <c>false</c>,
	/// constraint links are drawn with
	/// this color.
	/// </para>
	/// </remarks> 
	/// <seealso cref="ConstraintsOwnerDraw"/>
	[System.ComponentModel.AmbientValueAttribute(typeof(Color), "")]
	[System.ComponentModel.DescriptionAttribute(
		"The color of constraint links.")]
	[System.ComponentModel.CategoryAttribute("Colors")]
	public Color ConstraintsColor
	{
		get
		{
			return GanttSheet.ConstraintsColor;
		}

		set
		{
			GanttSheet.ConstraintsColor = value;
		}
	}

	/// <summary>
	/// The designer finds this private method by name; it defers to the inner sheet so a default
	/// colour, shown by the empty ambient value, is not written to designer code.
	/// </summary>
	private bool ShouldSerializeConstraintsColor()
	{
		return GanttSheet.ShouldSerializeConstraintsColor();
	}

	/// <summary>
	/// Occurs when the value of the
	/// <see cref="ConstraintsColor"/> property is changed on the
	/// activity sheet.
	/// </summary>
	/// <seealso cref="ConstraintsColor"/>
	[System.ComponentModel.DescriptionAttribute(
		"Occurs when the ConstraintsColor property is changed on the control.")]
	[System.ComponentModel.CategoryAttribute("Property Changed")]
	public event System.EventHandler ConstraintsColorChanged
	{
		add
		{
			GanttSheet.ConstraintsColorChanged += value;
		}
		remove
		{
			GanttSheet.ConstraintsColorChanged -= value;
		}
	}

	// ===== Behavior =====

	/// <summary>
	/// Gets or sets a value that indicates if the activity sheet will draw
	/// constraint links itself or let the user do it.
	/// </summary>
	/// <remarks>
	/// <para>
	/// When the ConstraintsOwnerDraw property is <c>true</c>, you are responsible
	/// for drawing constraint, via the <c>DrawConstraintLink</c> event. When the
	/// <c>ConstraintsOwnerDraw</c> property is <c>false</c>, constraints are
	/// drawn using the color specified by the
	/// <see cref="ConstraintsColor"/> property.
	/// </para>
	/// <para>
	/// When the <c>ConstraintsOwnerDraw</c> property is <c>true</c>, you are
	/// also responsible for doing hit testing on
	/// constraint links and update the activity view accordingly, via the
	/// <c>HitTestConstraintLink</c> event.
	/// </para>
	/// </remarks>
	[System.ComponentModel.DefaultValueAttribute(false)]
	[System.ComponentModel.DescriptionAttribute(
		"Indicates if the user will handle the painting of constraint links.")]
	[System.ComponentModel.LocalizableAttribute(
		true)]
	[System.ComponentModel.CategoryAttribute("Behavior")]
	public bool ConstraintsOwnerDraw
	{
		get
		{
			return GanttSheet.ConstraintsOwnerDraw;
		}

		set
		{
			// Without DrawConstraintLink and HitTestConstraintLink handlers attached, as the
			// remarks above say, setting this to true leaves drawing and hit testing of links to
			// handlers that do not exist.
			GanttSheet.ConstraintsOwnerDraw = value;
		}
	}

	/// <summary>
	/// Occurs when the value of the
	/// <see cref="ConstraintsOwnerDraw"/> property is changed on the
	/// activity sheet.
	/// </summary>
	/// <seealso cref="ConstraintsOwnerDraw"/>
	[System.ComponentModel.DescriptionAttribute(
		"Occurs when the ConstraintsOwnerDraw property is changed on the control.")]
	[System.ComponentModel.CategoryAttribute("Property Changed")]
	public event System.EventHandler ConstraintsOwnerDrawChanged
	{
		add
		{
			GanttSheet.ConstraintsOwnerDrawChanged += value;
		}
		remove
		{
			GanttSheet.ConstraintsOwnerDrawChanged -= value;
		}
	}

	/// <summary>
	/// Occurs when the activity sheet draws constraint links
	/// in owner draw mode.
	/// </summary>
	/// <remarks>
	/// When the <see cref="ConstraintsOwnerDraw"/> property is <c>true</c>,
	/// this event occurs when the activity sheet needs to draw constraint
	/// link.
	/// </remarks>
	[System.ComponentModel.DescriptionAttribute(
		"Occurs when the activity sheet draws constraint links in owner draw mode.")]
	[System.ComponentModel.CategoryAttribute("Behavior")]
	public event DrawConstraintLinkEventHandler DrawConstraintLink
	{
		add
		{
			// Needed only while ConstraintsOwnerDraw is true; in the default mode links are drawn
			// in ConstraintsColor using ConstraintLinkStyle.
			GanttSheet.DrawConstraintLink += value;
		}

		remove
		{
			GanttSheet.DrawConstraintLink -= value;
		}
	}

	/// <summary>
	/// Occurs when the activity sheet does hit testing
	/// on constraint links in owner draw mode.
	/// </summary>
	/// <remarks>
	/// When the <see cref="ConstraintsOwnerDraw"/> property is <c>true</c>,
	/// this event occurs when the activity sheet needs to test whether a
	/// given link is actually displayed at a given position.
	/// </remarks>
	[System.ComponentModel.CategoryAttribute("Behavior")]
	[System.ComponentModel.DescriptionAttribute(
		"Occurs when the activity sheet does hit testing on constraint links in owner draw mode.")]
	public event HitTestConstraintLinkEventHandler HitTestConstraintLink
	{
		add
		{
			GanttSheet.HitTestConstraintLink += value;
		}
		remove
		{
			GanttSheet.HitTestConstraintLink -= value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether the user is able to create
	/// constraints using the mouse.
	/// </summary>
	/// <remarks>
	/// You can use the <see cref="CanCreateConstraint"/>
	/// property to specify whether the activity sheet supports
	/// interactively created constraints.
	/// <pre>
	/// activitySheet.CanCreateConstraint = true;
	/// </pre>
	/// <para>
	/// When the <see cref="CanCreateConstraint"/> property is <c>true</c>, the
	/// user can use the mouse to create constraints.
	/// </para>
	/// <para>
	/// When the <see cref="CanCreateConstraint"/> property is <c>false</c>, the
	/// user cannot use the mouse to create constraints.
	/// </para>
	/// </remarks>
	[System.ComponentModel.DescriptionAttribute(
		"Indicates whether constraints can be created using the mouse.")]
	[System.ComponentModel.DefaultValueAttribute(
		true)]
	[System.ComponentModel.CategoryAttribute("Behavior")]
	public bool CanCreateConstraint
	{
		get
		{
			return GanttSheet.CanCreateConstraint;
		}

		set
		{
			// Turning this off stops mouse creation, so BeforeCreateConstraint,
			// CreateConstraintCursor and ConstraintToolTip then have no effect.
			GanttSheet.CanCreateConstraint = value;
		}
	}

	/// <summary>
	/// Occurs when the value of the
	/// <see cref="CanCreateConstraint"/> property is changed on the
	/// activity sheet.
	/// </summary>
	/// <seealso cref="CanCreateConstraint"/>
	[System.ComponentModel.DescriptionAttribute(
		"Occurs when the CanCreateConstraint property is changed on the control.")]
	[System.ComponentModel.CategoryAttribute("Property Changed")]
	public event System.EventHandler CanCreateConstraintChanged
	{
		add
		{
			GanttSheet.CanCreateConstraintChanged += value;
		}
		remove
		{
			GanttSheet.CanCreateConstraintChanged -= value;
		}
	}

	// ===== Appearance =====

	/// <summary> Gets or sets the <see cref="System.Windows.Forms.Cursor"/> used
	/// when creating a constraint.
	/// </summary>
	/// <seealso cref="CanCreateConstraint"/> 
	[System.ComponentModel.DescriptionAttribute(
		"The Cursor used when creating a constraint.")]
	[System.ComponentModel.CategoryAttribute("Appearance")]
	[System.ComponentModel.BrowsableAttribute(
		true)]
	public System.Windows.Forms.Cursor CreateConstraintCursor
	{
		get
		{
			return GanttSheet.CreateConstraintCursor;
		}
		set
		{
			GanttSheet.CreateConstraintCursor = value;
		}
	}

	/// <summary>
	/// Found by name by the designer's Reset command; renaming it or
	/// ShouldSerializeCreateConstraintCursor breaks the Reset menu and default detection for the
	/// cursor.
	/// </summary>
	private void ResetCreateConstraintCursor()
	{
		GanttSheet.ResetCreateConstraintCursor();
	}

	private bool ShouldSerializeCreateConstraintCursor()
	{
		return GanttSheet.ShouldSerializeCreateConstraintCursor();
	}

	/// <summary>
	/// Occurs when the value of the
	/// <see cref="CreateConstraintCursor"/> property is changed on the
	/// activity sheet.
	/// </summary>
	/// <seealso cref="CreateConstraintCursor"/>
	[System.ComponentModel.DescriptionAttribute(
		"Occurs when the CreateConstraintCursor property is changed on the control.")]
	[System.ComponentModel.CategoryAttribute("Property Changed")]
	public event System.EventHandler CreateConstraintCursorChanged
	{
		add
		{
			GanttSheet.CreateConstraintCursorChanged += value;
		}
		remove
		{
			GanttSheet.CreateConstraintCursorChanged -= value;
		}
	}

	// ===== Behavior =====

	/// <summary>Gets or sets a format string that is used by the tooltips drawn
	/// when specifying a constraint using the mouse.
	/// </summary>
	[System.ComponentModel.DescriptionAttribute(
		"The format of tooltip for constraints.")]
	[System.ComponentModel.CategoryAttribute("Behavior")]
	public string ConstraintToolTip
	{
		get
		{
			return GanttSheet.ConstraintToolTip;
		}

		set
		{
			GanttSheet.ConstraintToolTip = value;
		}
	}

	/// <summary>
	/// As with the cursor, these two methods are found by name by the designer and must stay paired
	/// with the ConstraintToolTip property name.
	/// </summary>
	private bool ShouldSerializeConstraintToolTip()
	{
		return GanttSheet.ShouldSerializeConstraintToolTip();
	}

	private void ResetConstraintToolTip()
	{
		GanttSheet.ResetConstraintToolTip();
	}

	/// <summary>
	/// Occurs when the value of the
	/// <see cref="ConstraintToolTip"/> property is changed on the
	/// activity sheet.
	/// </summary>  
	[System.ComponentModel.CategoryAttribute("Property Changed")]
	[System.ComponentModel.DescriptionAttribute(
		"Occurs when the ConstraintToolTip property is changed on the control.")]
	public event System.EventHandler ConstraintToolTipChanged
	{
		add
		{
			GanttSheet.ConstraintToolTipChanged += value;
		}
		remove
		{
			GanttSheet.ConstraintToolTipChanged -= value;
		}
	}

	// ===== Data =====

	/// <summary>
	/// Gets or sets the <see cref="IActivityRowController"/> property of this
	/// activity sheet.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute(
		(string)null)]
	[System.ComponentModel.CategoryAttribute("Data")]
	[System.ComponentModel.DescriptionAttribute(
		"The row controller for this activity sheet.")]
	public new IActivityRowController RowController
	{
		get
		{
			// The cast assumes whatever reached the base property is an IActivityRowController;
			// the typed setter below enforces that only for assignments through this class, so a
			// controller set through a base-class reference makes this getter throw.
			return (IActivityRowController)base.RowController;
		}
		set
		{
			// A null value passes straight through, matching the null default declared above.
			base.RowController = value;
		}
	}
}
}
