using System.Windows.Forms;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Viewing.Common;
using TalraBex.CommonControls.Planners;
using TalraBex.ProjectPane.Interfaces; 
using TalraBex.ProjectPane;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Data;
using TalraBex.Utils.Trace;
using TalraBex.Utils;
using TalraBex.Diary;
using TalraBex.Diary.GridEntry;
using TalraBex.Viewing;
using TalraBex.BusinessObjects;
using TalraBex.Tools;
using TalraBex.Gantt.Base;
using TalraBex.Gantt.Gantt;
using TalraBex.ConfigLibrary;
using TalraBex.CommonControls.Gantt;

namespace TalraBex.Controller
{
    public enum eApplicationMode
	{
		Normal,
		Dragging,
		AddStart,
		AddEnd,
		MouseWheelScroll,
        FormatPainter
	}

    public enum eCutCopyPaste
    {
        None,
        Cut,
        Copy,
        Paste
    }
}
