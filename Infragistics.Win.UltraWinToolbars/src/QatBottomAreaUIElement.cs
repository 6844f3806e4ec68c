using System;
using System.Windows.Forms;

using Infragistics.Shared;

using Infragistics.Win;
using Infragistics.Win.AppStyling;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// UIElement for the QuickAccessToolbar that appears at the bottom of the <see cref="RibbonAreaUIElement"/>
    /// </summary>
    public class QatBottomAreaUIElement : UIElement
    {
        /// <summary>
        /// Initializes a new <see cref="QatBottomAreaUIElement"/>
        /// </summary>
        /// <param name="parent"></param>
        internal QatBottomAreaUIElement( RibbonAreaUIElement parent )
            : base( parent )
        {
        }

        /// <summary>
        /// Null when this element is not under a ribbon context; every member below falls back to
        /// base behaviour in that case.
        /// </summary>
        private Ribbon Ribbon
        {
            get
            {
                return this.GetContext(typeof(Ribbon)) as Ribbon;
            }
        }

        /// <summary>
        /// Gets/sets the <see cref="UIElementBorderStyle"/> of this element
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
				Ribbon ribbon = this.Ribbon;
				if( null != ribbon )
					return ribbon.Metrics.QatBottomAreaBorderStyle;

                return base.BorderStyle;
            }
            // The border style comes only from the ribbon metrics, so it cannot be set on the
            // element.
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Overridden. Called to allow derived elements to provide default appearance.
        /// </summary>
        /// <param name="appearance">Appearance that holds resolved values</param>
        /// <param name="requestedProps">Flags structure used to indicate which properties have already been resolved and which ones are being requested by this particular call</param>
        /// <remarks>
        /// <p class="body">When an element is preparing to draw its contents it calls its GetAppearance() methed. The user may optionally set any 
        /// number of appearance properties directly on the UIElement. Any properties not set by the user are requested through a call to InitAppearance(). 
        /// It will call InitAppearance() once for each unresolved property, with the appropriate flag set in the 'flags' parameter.</p>
        /// <p class="body">InitAppearance() should only set properties identified in the flags parameter. Also, once a value is set for any 
        /// property, that property's flag should be turned off to indicate that it has been resolved and that no further resolution for that 
        /// property need be attempted.</p>
        /// </remarks>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			// The ribbon resolves its QAT bottom-area appearance first, and the base call only
			// fills the properties still flagged in requestedProps.
			Ribbon ribbon = this.Ribbon;
			if (null != ribbon)
				ribbon.ResolveQatBottomAreaAppearance(ref appearance, ref requestedProps);

            base.InitAppearance (ref appearance, ref requestedProps);
       }

		/// <summary>
		/// Gets the <see cref="UIRole"/> of this element. This will be resolved into
		/// <see cref="AppRoleAppearance"/> settings as specified by the <see cref="UltraToolbarsManager.UIRoleResolving"/>
		/// and <see cref="UltraToolbarsManager.UIRoleResolved"/> events.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				if (null == ribbon)
					return null;

				return StyleUtils.GetRole( ribbon.ToolbarsManager, StyleUtils.Role.QuickAccessToolbarBottom );
			}
		}

		#region PositionChildElements

		/// <summary>
		/// Overridden. Allows the derived element the chance to position its child elements rectangles.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The existing toolbar element is taken out before the clear so it can be reused and
			// re-initialized instead of rebuilt on every layout.
			ToolbarUIElement qatElement = UIElement.ExtractExistingElement( childElementsCollection, typeof( ToolbarUIElement ), true ) as ToolbarUIElement;
			this.ChildElements.Clear();

			Ribbon ribbon = this.Ribbon;
			// Without a ribbon the area is left with no child elements.
			if ( null != ribbon )
			{
				if ( null == qatElement )
					qatElement = new ToolbarUIElement(this, ribbon.QuickAccessToolbar, ribbon.RibbonContainer);
				else
					qatElement.InitializeElement(ribbon.QuickAccessToolbar);

				// The QAT width is adjusted before the child rect is assigned, so the toolbar
				// element is sized against the adjusted metrics.
				ribbon.Metrics.AdjustQatWidthIfNecessary();
				// The toolbar fills the area inside this element's borders.
				qatElement.Rect = this.RectInsideBorders;

				this.ChildElements.Add( qatElement );
			}
		}
		#endregion //PositionChildElements
	}
}
