/*
 * Encrypts strings into Base64 text made of a random 16-byte IV followed by Rijndael ciphertext,
 * and decrypts exactly that layout. Both methods derive the same key from the fixed key string, so
 * Decrypt only succeeds on output of Encrypt.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace AufgabenLibrary
{
    public static class Crypter
    {
        private static readonly string secreyKey = "<SECRET_KEY>";     // verwendet 128 Bit Encoding

        public static string Decrypt ( string val )
        {
            try
            {
                RijndaelManaged encryptor = new RijndaelManaged();
                int length = 16;
                MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
                // MD5 always yields 16 bytes, a valid 128-bit Rijndael key; Encrypt must derive it
                // identically.
                byte[] keysHashed = hasher.ComputeHash( Encoding.UTF8.GetBytes( secreyKey ) );
                hasher.Clear();
                System.IO.MemoryStream mStream = new System.IO.MemoryStream( Convert.FromBase64String( val ) );
                byte[] IV = new byte[length];
                // The first 16 bytes are the plain IV written by Encrypt, and the stream now sits
                // at the ciphertext start.
                mStream.Read( IV, 0, length );
                encryptor.IV = IV;
                encryptor.Key = keysHashed;
                CryptoStream cStream = new CryptoStream( mStream, encryptor.CreateDecryptor(), CryptoStreamMode.Read );
                // Padding keeps the plaintext no longer than the ciphertext: 5 text bytes give 16
                // cipher bytes, 32 in total, a buffer of 17 and 5 bytes read.
                byte[] bytes = new byte[mStream.Length - length + 1];
                int decryptedByteCount = 0, gelesen;
                // Read may return fewer bytes than requested, so it loops until 0.
                while ( ( gelesen = cStream.Read( bytes, decryptedByteCount, bytes.Length - decryptedByteCount ) ) > 0 )
                    decryptedByteCount += gelesen;
                cStream.Close();
                encryptor.Clear();
                return Encoding.UTF8.GetString( bytes, 0, decryptedByteCount );
            }
            catch ( Exception )
            {
                // Invalid Base64, too short input or bad padding all yield an empty string.
                return "";
            }
        }
        public static string Encrypt(string val)
        {
            RijndaelManaged encryptor = new RijndaelManaged();
            MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
            byte[] truncHash = hasher.ComputeHash( Encoding.UTF8.GetBytes( secreyKey ) );
            hasher.Clear();
            encryptor.Key = truncHash;
            encryptor.GenerateIV();
            byte[] IV = encryptor.IV;
            System.IO.MemoryStream mStream = new System.IO.MemoryStream();
            // The IV is stored unencrypted in front so Decrypt can read it back.
            mStream.Write( IV, 0, IV.Length );
            CryptoStream cStream = new CryptoStream( mStream, encryptor.CreateEncryptor(), CryptoStreamMode.Write );
            byte[] toEncryptArray = Encoding.UTF8.GetBytes( val );
            cStream.Write( toEncryptArray, 0, toEncryptArray.Length );
            // Writes the final padded block, which ToArray would otherwise miss.
            cStream.FlushFinalBlock();
            byte[] encryptedValue = mStream.ToArray();
            cStream.Close();
            encryptor.Clear();
            return Convert.ToBase64String( encryptedValue );
        }
    }
}
