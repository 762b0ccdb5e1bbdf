namespace PbCore
{
    /// <summary>
    /// ISecurityPrincipal
    /// </summary>
    public interface ISecurityPrincipal
    {
        /// <summary>
        /// UserSID
        /// </summary>
        string UserSID
        {
            // Encryption takes no input and returns bytes, while Decryption turns bytes back into
            // a string.
            get;
        }

        /// <summary>
        /// Encryption
        /// </summary>
        byte[] Encryption();

        /// <summary>
        /// Decryption
        /// </summary>
        string Decryption(byte[] data);
    }
}
