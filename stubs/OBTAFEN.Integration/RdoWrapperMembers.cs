// Stand-in: the members of the library's folder and recipient interfaces that TalraBex.Common
// reads and the wrapper classes did not declare. Like the rest of those classes they forward to
// a COM library that is not here; the working objects are in RdoSession.cs.
namespace OBTAFEN.Integration
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class RDOFolderClass
    {
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(12289)] get; }
    }

    public partial class RDORecipientClass
    {
        public virtual extern string Address { [MethodImpl(MethodImplOptions.InternalCall), DispId(12291)] get; }
        public virtual extern RDOAddressEntry AddressEntry { [MethodImpl(MethodImplOptions.InternalCall), DispId(121)] get; }
    }
}
