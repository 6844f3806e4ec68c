namespace ILOG.Views.Windows.Forms {
/// <include file='../ilog.views.doc/csref/ilog/views/Namespaces/windows/forms/ILOG.Views.Windows.Forms.NamespaceDoc.xml' path='*' />
class NamespaceDoc
{
} // class NamespaceDoc
}
