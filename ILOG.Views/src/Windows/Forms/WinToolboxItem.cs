using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ILOG.Views.Windows.Forms
{
    /// <seealso cref="System.Drawing.Design.ToolboxItem"/>
    [Serializable]
    internal class WinToolboxItem : ToolboxItem
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public WinToolboxItem() : base() {
            UpdateDisplayName();
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="type">
        /// A <seealso cref="System.Type"/> of the object for which a new instance is
        /// created.
        /// </param>
        /// <remarks>
        /// Obtains the type this <seealso cref="System.Drawing.Design.ToolboxItem"/> creates when
        /// its <seealso cref="System.Drawing.Design.ToolboxItem.CreateComponents"/> method is
        /// called.
        /// </remarks>.
        public WinToolboxItem(Type type) : base(type) {
            UpdateDisplayName();
        }

        /// <summary>
        /// Creates a WinToolboxItem object from serialized data.
        /// </summary>
        /// <remarks>
        /// Initializes a new instance of the
        /// <seealso cref="System.Drawing.Design.ToolboxItem"/> class as
        /// a deserialization constructor.
        /// </remarks>
        private WinToolboxItem(SerializationInfo info, StreamingContext context) {
            Deserialize(info, context);
        }

        void UpdateDisplayName() {
            // Appends " (Winform)" to whatever name the base type produced. The deserializing
            // constructor does not call this, so the suffix is not added a second time to a name
            // that was saved with it.
            DisplayName = DisplayName + " " + suffix;
        }

        private static readonly string suffix = "(Winform)";
    }
}
