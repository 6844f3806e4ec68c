/*
 * Client proxy for a SOAP service with two deactivation calls. StartDeactivation sends a license
 * number and computer code and gets back ChallengeData. ConfirmDeactivation sends the same two
 * numbers plus a challenge response as bytes and gets back an int. Each call has a blocking form
 * and a Begin/End asynchronous pair over the same SOAP action.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://welnovan.com/")]
public partial class TransferService : System.Web.Services.Protocols.SoapHttpClientProtocol {
	
	/// <remarks/>
	public TransferService() {
		// The endpoint is read from settings once, when the proxy is built; later changes to the
		// setting reach existing instances only if Url is set again.
		this.Url = global::TalraBex.Controller.Properties.ASMSettings.Default.TransferService_ServiceReference_TransferService;
	}
	
	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://welnovan.com/StartDeactivation", RequestNamespace="http://welnovan.com/", ResponseNamespace="http://welnovan.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	public ChallengeData StartDeactivation(int xiLicenseNumber, int xiComputerCode) {
		// The array order must match the service's parameter order, since each entry becomes the
		// wrapped request element in that position.
		object[] results = this.Invoke("StartDeactivation", new object[] {
                        xiLicenseNumber,
                        xiComputerCode});
		// Invoke returns the response parts in order, so element 0 holds the method's return
		// value.
		return ((ChallengeData)(results[0]));
	}
	
	/// <remarks/>
	public System.IAsyncResult BeginStartDeactivation(int xiLicenseNumber, int xiComputerCode, System.AsyncCallback callback, object asyncState) {
		// Hand the returned IAsyncResult to EndStartDeactivation to get the ChallengeData or any
		// exception the call raised.
		return this.BeginInvoke("StartDeactivation", new object[] {
                        xiLicenseNumber,
                        xiComputerCode}, callback, asyncState);
	}
	
	/// <remarks/>
	public ChallengeData EndStartDeactivation(System.IAsyncResult asyncResult) {
		object[] results = this.EndInvoke(asyncResult);
		return ((ChallengeData)(results[0]));
	}
	
	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://welnovan.com/ConfirmDeactivation", RequestNamespace="http://welnovan.com/", ResponseNamespace="http://welnovan.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	public int ConfirmDeactivation(int xiLicenseNumber, int xiComputerCode, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] xiChallengeResponse) {
		// The base64Binary attribute on the parameter makes the XML serializer write the byte
		// array as base64 text.
		object[] results = this.Invoke("ConfirmDeactivation", new object[] {
                        xiLicenseNumber,
                        xiComputerCode,
                        xiChallengeResponse});
		return ((int)(results[0]));
	}
	
	/// <remarks/>
	public System.IAsyncResult BeginConfirmDeactivation(int xiLicenseNumber, int xiComputerCode, byte[] xiChallengeResponse, System.AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("ConfirmDeactivation", new object[] {
                        xiLicenseNumber,
                        xiComputerCode,
                        xiChallengeResponse}, callback, asyncState);
	}
	
	/// <remarks/>
	public int EndConfirmDeactivation(System.IAsyncResult asyncResult) {
		object[] results = this.EndInvoke(asyncResult);
		// Element 0 holds the boxed int result, which is unboxed here.
		return ((int)(results[0]));
	}
}
