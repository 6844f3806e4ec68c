using System.Runtime.CompilerServices;
using System.Windows.Forms;

using TalraBex.BusinessObjects;
using TalraBex.CommonControls.Planners;
using TalraBex.Controller.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Formatting.PropertyChanged;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Viewing;

using ConfigLibrary.Revisioning;

using ASMTasks.Revisioning.API;
using ASMTasks.Common;
using ASMTasks.Common.Utils;
using ASMTasks.Revisioning.Utilities;

using TalraBex.Utils;
using TalraBex.Utils.Trace;
using TalraBex.Localisation;
using SKCL;

namespace TalraBex.Controller
{
}
