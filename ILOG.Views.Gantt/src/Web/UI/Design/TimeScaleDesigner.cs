/*
 * Persists a TimeScale's Rows collection as the inner HTML of its tag, written through an
 * HtmlTextWriter into a string; other design behaviour comes from TimeControlDesigner.
 */
using System;
using System.IO;

using System.Drawing.Design;
using System.Windows.Forms.Design;

using System.Web.UI;
using System.Web.UI.Design;

using ILOG.Views.Internal;


using ILOG.Views.Windows.Forms;

using ILOG.Views.Gantt.Windows.Forms;

namespace ILOG.Views.Gantt.Web.UI.Design {
	internal class TimeScaleDesigner : TimeControlDesigner {
		public override String GetPersistInnerHtml() {
			TimeScale timeScale = Component as TimeScale;
			StringWriter stringWriter = new StringWriter();
			HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
			PropertyDescriptorUtil.WriteCollection(htmlWriter, timeScale, "Rows");
			return stringWriter.ToString();
		}
	}
}
