/*
 * Provides a reusable ITypeDescriptorContext that carries only an object instance and a property
 * descriptor. Callers set both through the constructor or SetValues before handing the context to
 * type-description code, and clear them with ResetValues.
 */
using System.ComponentModel;

namespace ILOG.Views.Windows.Forms
{
    //
    // ITypeDescriptorContext implementation whose instance and
    // property descriptor can be set and reset, so that a single
    // instance can be reused.
    //
    internal class InternalDescriptorContext : ITypeDescriptorContext
    {
        private object _instance;
        private PropertyDescriptor _pd;

        public InternalDescriptorContext()
        { }

        public InternalDescriptorContext(object instance, PropertyDescriptor pd)
        {
            _instance = instance;
            _pd = pd;
        }

        public void ResetValues()
        {
            // Clearing both fields stops the context from holding a reference to the last instance
            // between uses.
            _instance = null;
            _pd = null;
        }

        public void SetValues(object instance, PropertyDescriptor pd)
        {
            _instance = instance;
            _pd = pd;
        }

        #region ITypeDescriptorContext Members

        public IContainer Container
        {
            get { return null; }
        }

        public void OnComponentChanged()
        { }

        /// <summary>
        /// Under the ITypeDescriptorContext contract, returning false reports that the component
        /// may not be changed.
        /// </summary>
        public bool OnComponentChanging()
        { return false; }

        public object Instance
        {
            get { return _instance; }
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get { return _pd; }
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// No services are offered, so every request, whatever its type, gets null.
        /// </summary>
        public object GetService(System.Type serviceType)
        { return null; }

        #endregion
    }
}
