/*
 * Evaluation context whose Instance is whatever Object currently holds; because Instance reads the
 * virtual property, a subclass overriding Object also changes Instance.
 */
using System;

namespace ILOG.Views.Internal.Expressions
{
	/// <summary>
	/// ObjectEvaluationContext.
	/// </summary>
	public class ObjectEvaluationContext : DefaultEvaluationContext
	{
		private object _obj;

		public ObjectEvaluationContext(object obj)
		{
			_obj = obj;
		}

    public virtual object Object { get { return _obj; } set { _obj = value; } }

    /// <summary>
    /// Deprecated.
    /// </summary>
    public override object Instance { get { return Object; } }
	}
}
