using System.Runtime.CompilerServices;
using System.Windows.Forms;

using TalraBex.DataModel;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;



using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.Controller
{
}
