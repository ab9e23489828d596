namespace brideVo.Common
{
    /// <summary>
    /// Encrypts and decrypts the text of a request with a key
    /// </summary>
    public abstract class Crypto
    {
        public abstract string Encrypt(string text, string key);
        public abstract string Decrypt(string text, string key);
    }
}
