/*
 * Decides whether a row passes a boolean filter expression given as text. Setting Filter parses
 * the text once into the shared Expression, and FilterRow evaluates it for each row against the
 * current context. Both setters raise RowFilterChanged so listeners can filter again. An
 * ObjectEvaluationContext holds the row only while it is being evaluated.
 */
using System;
using System.ComponentModel;
using ILOG.Views.Internal.Expressions;

namespace ILOG.Views.Windows.Forms
{
    public class DefaultRowFilter : IRowFilter
    {
        public event EventHandler RowFilterChanged; 
        
        public DefaultRowFilter(string filter)
            : this(filter, null)
        {
        }

        private string _filter = string.Empty;
        private Expression _expr = new Expression();
        private IEvaluationContext _context;

        public DefaultRowFilter(string filter, object context)
        {
            Filter = filter;
            Context = context; 
        }

        [DefaultValue("")]
        public string Filter
        {
            get
            {
                return _filter;
            }            
            set
            {
                _filter = value;
                _expr.Value = _filter;
                _expr.Parse();
                OnRowFilterChanged();
            }
        }

        public object Context
        {
            get
            {
                return _context;
            }
            set
            {
                // A value that is not an IEvaluationContext is not kept: an
                // ObjectEvaluationContext with no object takes its place, and FilterRow fills that
                // object with each row.
                _context = 
                    value is IEvaluationContext ? 
                    (IEvaluationContext) value :
                    new ObjectEvaluationContext((object) null);
                OnRowFilterChanged();
            }
        }

        public virtual bool FilterRow(TreeModelView view, object row)
        {
            // An empty filter accepts every row without evaluating anything.
            if (_filter == string.Empty)
            {
                return true;
            }

            if (_context is ObjectEvaluationContext)
            {
                ((ObjectEvaluationContext) _context).Object = row;
            }

            // Any exception from evaluation is discarded and leaves ok false, so a row the
            // expression cannot evaluate is rejected.
            bool ok = false;
                        
            try
            {
                ok = _expr.EvalBoolean(_context);
            }
            catch(Exception)
            {
            }
            finally
            {
                // Clearing the object in finally stops the context from holding the last row, even
                // when evaluation threw.
                if (_context is ObjectEvaluationContext)
                {
                    ((ObjectEvaluationContext) _context).Object = null;
                }
            }
            
            return ok;
        }

        protected virtual void OnRowFilterChanged()
        {
            if (RowFilterChanged != null)
            {
                RowFilterChanged(this, EventArgs.Empty);
            }            
        }
    }
}
