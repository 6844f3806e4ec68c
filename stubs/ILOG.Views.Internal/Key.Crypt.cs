// Stand-in for the missing half of the ILOG licence key class (Key, ILOG.Views.Internal.cs): the
// key-code computation that the Key constructor compares a key's code with. The algorithm is not
// held and is not written here. Crypt returns null, which equals no code, so every key text is
// refused as malformed and the component licence check grants nothing.
namespace ILOG.Views.Internal
{
  internal sealed partial class Key
  {
    private string Crypt()
    {
      return null;
    }
  }
}
