/*
 * Attribute that tags a member with one eControlType, given in the constructor and readable or
 * replaceable through Tag; ProjectDirectionPageControl uses it to mark its page field as
 * eProjectDirection.
 */
using System;

using TalraBex.Utils;
using TalraBex.Utils.Trace;

using TalraBex.DataModel.UIState;

namespace TalraBex.PageControlLib
{
    public sealed class PageControlTagAttribute : Attribute
    {

        private eControlType mTag;

        public PageControlTagAttribute(eControlType xiTag)
            : base()
        {
            Trace.Write(eTraceLevel.INFORMATION, "PageControlTagAttribute.Constructor()|Start");

            mTag = xiTag;

            Trace.Write(eTraceLevel.INFORMATION, "PageControlTagAttribute.Constructor()|Finish");

        }

        public eControlType Tag
        {
            get
            {
                return mTag;
            }
            set
            {
                mTag = value;
            }
        }

    }
}
