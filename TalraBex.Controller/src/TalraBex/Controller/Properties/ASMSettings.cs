namespace TalraBex.Controller.Properties
{
	/// <summary>
	/// The Controller's application settings: the address of the licence transfer service, on
	/// this machine.
	/// </summary>
	internal sealed partial class ASMSettings : global::System.Configuration.ApplicationSettingsBase
	{
		private static ASMSettings defaultInstance = ((ASMSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ASMSettings())));

		public static ASMSettings Default
		{
			get { return defaultInstance; }
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
		[global::System.Configuration.DefaultSettingValueAttribute("http://localhost/TransferService/Service.asmx")]
		public string TransferService_ServiceReference_TransferService
		{
			get { return ((string)(this["TransferService_ServiceReference_TransferService"])); }
		}
	}
}
