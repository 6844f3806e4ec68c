namespace TalraBex.Pagination
{
	/// <summary>
	/// This assembly's hidden strings (trace markers and error texts). They are held in the encrypted
	/// string table, which this build does not carry, so each one reads as that missing table gives it.
	/// </summary>
	internal static class LocalEncryptedStringTable
	{
		internal static string CNST_MODULE_ENTER_METHOD_MARKER { get { return global::_garrovel_EncryptedStringManager.GetString(0); } }
		internal static string CNST_MODULE_LEAVE_METHOD_MARKER { get { return global::_garrovel_EncryptedStringManager.GetString(1); } }
		internal static string CNST_PAGINATION_ERROR { get { return global::_garrovel_EncryptedStringManager.GetString(2); } }
		internal static string CNST_VIEW_UNABLE_TO_CONSTRUCT_CIA { get { return global::_garrovel_EncryptedStringManager.GetString(3); } }
		internal static string CNST_CONTROL_UNABLE_TO_CONSTRUCT_GRID { get { return global::_garrovel_EncryptedStringManager.GetString(4); } }
		internal static string CNST_CONTROL_UNABLE_TO_CONSTRUCT_TIMELINE { get { return global::_garrovel_EncryptedStringManager.GetString(5); } }
		internal static string CNST_CONTROL_NO_BULLETS { get { return global::_garrovel_EncryptedStringManager.GetString(6); } }
		internal static string CNST_CIACOMPARER_X_NOT_CIA { get { return global::_garrovel_EncryptedStringManager.GetString(7); } }
	}
}
