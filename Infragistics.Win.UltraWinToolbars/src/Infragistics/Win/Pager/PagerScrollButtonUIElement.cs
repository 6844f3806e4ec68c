/*
 * A pager scroll button that takes its button style, appearance, click handling, auto-scrolling
 * and UI role from the PagerInfo of its enclosing PagerUIElement. When there is no PagerInfo, it
 * falls back to the ScrollButtonUIElement behavior, except for UIRole. The constructor always
 * starts it as Up, and PagerUIElement.PositionChildElements sets the real direction during each
 * layout.
 */
namespace Infragistics.Win.Pager
{
	using System.Windows.Forms;

	/// <summary>
	/// Scroll button element displayed by a <see cref="PagerUIElement"/>.
	/// </summary>
	public partial class PagerScrollButtonUIElement : ScrollButtonUIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="PagerScrollButtonUIElement"/>
		/// </summary>
		public PagerScrollButtonUIElement( PagerUIElement pagerElement ) : base( pagerElement, ScrollButton.Up )
		{
		}
		#endregion //Constructor

		#region Pager

		/// <summary>
		/// The pager is looked up through the ancestor on every access instead of being cached, so
		/// it always reflects the PagerInfo that the PagerUIElement currently holds.
		/// </summary>
		private PagerInfo Pager
		{
			get
			{
				return ((PagerUIElement)this.GetAncestor( typeof( PagerUIElement ) )).PagerInfo;
			}
		}
		#endregion //Pager

		#region Base class overrides

		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				PagerInfo pager = this.Pager;

				if ( null == pager )
					return base.ButtonStyle;

				return pager.ButtonStyleResolved;
			}
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			PagerInfo pager = this.Pager;

			// The pager resolves its appearance for the current button type and state before the
			// base implementation runs.
			if ( null != pager )
				pager.ResolveScrollButtonAppearance( this.ScrollButtonType, this.ButtonState, ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override bool ButtonClick( )
		{
			PagerInfo pager = this.Pager;

			if ( null == pager )
				return base.ButtonClick( );

			// Once the pager has handled the click, the method returns false instead of the base
			// result.
			pager.ProcessScrollButtonClick( this );
			return false;
		}

		protected override bool AutoScrollOnMouseEnter
		{
			get
			{
				// Never scroll automatically at design time.
				//
				Control control = this.Control;

				// The design-mode check comes first, so hovering never starts a scroll in the
				// designer, even when pager.AutoScroll is true.
				if ( null != control && null != control.Site && control.Site.DesignMode )
					return false;

				PagerInfo pager = this.Pager;

				if ( null == pager )
					return base.AutoScrollOnMouseEnter;

				return pager.AutoScroll;
			}
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				PagerInfo pager = this.Pager;

				if ( null != pager )
					return pager.GetRoleFromScrollButtonType( this.ScrollButtonType );

				// Unlike the other overrides, this one has no base fallback; without a pager the
				// role is null.
				return null;
			}
		}
		#endregion //Base class overrides
	}
}
