using System;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Object used to store UltraSpellChecker settings.
	/// </summary>
	[TypeConverter( typeof( Infragistics.Win.UltraWinSpellChecker.SpellCheckerSettingsConverter ) )]
	public class SpellCheckerSettings : SubObjectBase
	{
		#region SpellCheckerSettings
		private const bool									DEFAULT_enabled		= false;

		private bool										enabled				= DEFAULT_enabled;

		internal UltraSpellChecker							spellChecker		= null;
		
		#endregion  SpellCheckerSettings

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SpellCheckerSettings"/> class.
		/// </summary>
		public SpellCheckerSettings() : this( DEFAULT_enabled )
		{
		}

		/// <summary>
		/// Internal constructor.
		/// </summary>
		internal SpellCheckerSettings( UltraSpellChecker spellChecker ) : this( DEFAULT_enabled, spellChecker )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SpellCheckerSettings"/> class.
		/// </summary>
		public SpellCheckerSettings( bool enabled )
		{
			this.enabled = enabled;
		}

		/// <summary>
		/// Internal constructor.
		/// </summary>
		internal SpellCheckerSettings( bool enabled, UltraSpellChecker spellChecker ) : this( enabled )
		{
			this.spellChecker = spellChecker;
		}

		#endregion // Constructors

		#region Methods

		#region Public

		/// <summary>
		/// Resets <see cref="Enabled"/> to its default value which is false.
		/// </summary>
		public void Reset()
		{
			this.Enabled = SpellCheckerSettings.DEFAULT_enabled;
		}

		/// <summary>
		/// ToString override.
		/// </summary>
		/// <returns>Returns a string representation of the SpellCheckerSettings object.</returns>
		public override string ToString()
		{
			return Shared.SR.GetString( "SpellCheckerSettingsToStringLiteral", this.enabled );
		}

		#endregion

		#endregion

		#region Properties

		#region public

		/// <summary>
		/// Determines whether an UltraSpellChecker is automatically activated by a Control that requests it when the Control loses focus.
		/// </summary>
		/// <value><b>True</b> if an UltraSpellChecker is automatically activated by a Control that requests it when the Control loses focus; otherwise, <b>false</b>.</value>
		[
		LocalizedDescription( "LD_SpellCheckerSettings_P_Enabled" ),
		LocalizedCategory( "LC_Behavior" ),
		DefaultValue( false )
		]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set 
			{
				if ( this.enabled != value )
				{
					this.enabled = value;

					// This is in case it's a member off the UltraSpellChecker and
					// we need to notify it of the property change.
					if ( this.spellChecker != null )
						this.spellChecker.NotifyEnabledChanged( this );
				}
			}
		}
		#endregion

		#endregion
	}

	/// <summary>
	/// TypeConverter for SpellCheckerSettings. The TypeConverter is required to generate the correct code for the settings in the codedom serializer.
	/// </summary>
	public sealed class SpellCheckerSettingsConverter : ExpandableObjectConverter
	{
		#region TypeConverter Overrides

		/// <summary>
		/// Returns whether this type converter can convert the object to the specified type, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="destinationType">A Type that represents the type you want to convert to</param>
		/// <returns>True if this converter can perform the conversion; otherwise, false. </returns>
		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType ) 
		{
			// Only interested in converting to an InstanceDescriptor.
			if ( destinationType == typeof( InstanceDescriptor ) )
				return true;

			return base.CanConvertTo( context, destinationType );
		}

		/// <summary>
		/// Converts value to the specified destination type.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="culture">The culture.</param>
		/// <param name="value">The value.</param>
		/// <param name="destinationType">Type of the destination.</param>
		public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
		{
			SpellCheckerSettings val = value as SpellCheckerSettings;

			if ( val != null && destinationType == typeof( InstanceDescriptor ) )
			{
				Type									t			= val.GetType();
				// Must match the public SpellCheckerSettings(bool) constructor, so
				// designer-generated code recreates the object as new
				// SpellCheckerSettings(Enabled).
				ConstructorInfo							info		= t.GetConstructor( new Type[] { typeof( bool ) } );
				// Passing true marks the descriptor complete, so the serializer emits only the
				// constructor call and sets no properties afterwards.
				return new InstanceDescriptor( info, new object[] { val.Enabled }, true );
			}

			return base.ConvertTo( context, culture, value, destinationType );
		}

		#endregion // TypeConverter Overrides
	}
}
