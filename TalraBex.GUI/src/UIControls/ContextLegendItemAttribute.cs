using System;
namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// Represents an item in a legend container
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ContextLegendItemAttribute : Attribute
    {
        /// <summary>Name under which WireUpControls stores this attribute's value on the tool.</summary>
        public const string LookupName = "ContextLegendItem";


        /// <summary>
        /// Legend's label index.
        /// </summary>
        int mLegendLabelIndex;

        /// <summary>
        /// Initialize a new instance of <see cref="ContextLegendItemAttribute" />
        /// </summary>
        /// <param name="xiLegendLabelIndex">Semantic index of the Context legend label</param>
        public ContextLegendItemAttribute(int xiLegendLabelIndex)
        {
            // The index is stored as given, with no range check, so any value including negatives
            // reaches the legend lookup unchanged.
            mLegendLabelIndex = xiLegendLabelIndex;
        }


        /// <summary>
        /// Gets the legend container's index
        /// </summary>
        public int LegendLabelIndex
        {
            // Read-only after construction, so one enum field always maps to one fixed label slot.
            get { return mLegendLabelIndex; }
        }
    }
}
