/*
 * Wraps one COM attachment. Delete and SaveAsFile are extern dispatch calls, and the save path
 * goes to the COM object as a BSTR.
 */
using System;
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
    [ComImport, Guid("0A6881C9-176C-4029-A97F-6CFAAA81D18C"), ClassInterface(ClassInterfaceType.None)]
	public class AttachmentClass : Attachment, IAttachment
	{
		/// <summary>
		/// 添付ファイルを削除します。
		/// </summary>
		[DispId(105)]
        public virtual extern void Delete();
	
		/// <summary>
		/// 指定したパス名で、添付ファイルを保存します。
		/// </summary>
		[DispId(104)]
        public virtual extern void SaveAsFile([In, MarshalAs(UnmanagedType.BStr)] string Path);
	}
}
