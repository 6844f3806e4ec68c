/*
 * Marks a property with a paste context and the type that declares it; DataObjectBase puts it,
 * with ePasteContext.Ignore, on its handler and Guid properties.
 */
using System;
using System.Windows.Forms;

using TalraBex.Utils.Trace;

namespace TalraBex.DataModel
{
  // ePasteContext is declared once, in ePasteContext.cs (it holds Ignore and the paste contexts).

  [AttributeUsage( AttributeTargets.Property, AllowMultiple=true, Inherited=false )]
  public sealed class ContextSpecificPasteAttribute : Attribute
  {
    public readonly ePasteContext Context;
    public readonly Type DeclaringObjectType;

    /// <summary>
    /// AllowMultiple is true, so one property can carry several of these, each pairing one context
    /// with one declaring type.
    /// </summary>
    public ContextSpecificPasteAttribute( ePasteContext xiContext, Type xiDeclaringObjectType )
    {
      Trace.Write( eTraceLevel.VERBOSE, "ContextSpecificPasteAttribute constructor -> (Args)" ); //STRINGCandidate

      Context = xiContext;
      DeclaringObjectType = xiDeclaringObjectType;

      Trace.Write( eTraceLevel.VERBOSE, "ContextSpecificPasteAttribute constructor -< (void)" ); //STRINGCandidate
    }
  }
}
