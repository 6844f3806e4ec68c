namespace TalraBex.Common
{
    /// <summary>
    /// Describes the different stages of validation for the web activation page(s).
    /// </summary>
    public enum eWebActivationProgress
    {
        /// <summary>
        /// Connecting to the server for the first time on this activation.
        /// </summary>
        Connecting,
        /// <summary>
        /// Server requested user input.
        /// </summary>
        ServerRequest,
        /// <summary>
        /// User input was used to generate and apply a new licence.
        /// </summary>
        ApplyingCode,
        /// <summary>
        /// User has been allocated a licence.
        /// </summary>
        Success,
        /// <summary>
        /// A failure on the client side stopped the activation.
        /// </summary>
        Failure,
        /// <summary>
        /// The server is being re-pinged to get a new activation url/activation details.
        /// </summary>
        ServerPinging
    }
}
