/*
 * Encrypts and decrypts strings symmetrically. Encriptar turns UTF-8 text into Base64 ciphertext,
 * and Desencriptar reverses it. Each call rebuilds the key from LLAVE_ENCRIPTACION, so text only
 * round-trips while both sides use the same value.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Rennono.Comun.Utils
{
    public static class CryptoUtils
    {
        /// <summary>
        /// This field is public and not readonly, so assigning it changes the key for every later
        /// call of both methods.
        /// </summary>
        public  static string LLAVE_ENCRIPTACION = "<llave-encriptacion>";

        public static string Encriptar(string textoPlano)
        {
            byte[] llave;
            byte[] textoEnBytes = Encoding.UTF8.GetBytes(textoPlano);

            var objMd5 = new MD5CryptoServiceProvider();

            // MD5 yields 16 bytes, which TripleDES accepts as a two-part key.
            llave = objMd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(LLAVE_ENCRIPTACION));
            objMd5.Clear();

            var objTripleDes = new TripleDESCryptoServiceProvider
            {
                Key = llave,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            // PKCS7 pads to whole 8-byte blocks: 5 input bytes become 8, giving 12 Base64
            // characters, while 8 input bytes become 16, giving 24.
            var transformadorBytes = objTripleDes.CreateEncryptor().TransformFinalBlock(textoEnBytes, 0, textoEnBytes.Length);
            objTripleDes.Clear();

            return Convert.ToBase64String(transformadorBytes, 0, transformadorBytes.Length);
        }

        public static string Desencriptar(string textoEncriptado)
        {
            byte[] llave;
            // Non-Base64 input throws FormatException here; a mismatched key usually fails at the
            // padding check below with a CryptographicException.
            byte[] textoEnBytes = Convert.FromBase64String(textoEncriptado);

            var objMd5 = new MD5CryptoServiceProvider();

            llave = objMd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(LLAVE_ENCRIPTACION));
            objMd5.Clear();

            var objTripleDes = new TripleDESCryptoServiceProvider
            {
                Key = llave,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            var transformadorBytes = objTripleDes.CreateDecryptor().TransformFinalBlock(textoEnBytes, 0
                , textoEnBytes.Length);

            objTripleDes.Clear();

            return UTF8Encoding.UTF8.GetString(transformadorBytes);
        }
    }
}
