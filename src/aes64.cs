using System;
using System.Security.Cryptography;
using System.Text;

namespace belmeTec
{
    /// <summary>
    /// AES-256-CBC text encryption: the key text is hashed with SHA-256, a random IV is put in
    /// front of the cipher text, and the whole is returned as Base64.
    /// </summary>
    public static class aes64
    {
        public static string AESEncrypt(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            {
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] output = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, output, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, output, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(output);
                }
            }
        }

        public static string AESDecrypt(string text, string key)
        {
            byte[] input = Convert.FromBase64String(text);
            using (Aes aes = CreateAes(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(input, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(input, iv.Length, input.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        /// <summary>
        /// The sign-in token: the same AES encryption, under the day's login key.
        /// </summary>
        public static string AesEncryptNew(string text, string key)
        {
            return AESEncrypt(text, key);
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }
    }
}
