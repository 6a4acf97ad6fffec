using System;
using System.Security.Cryptography;
using System.Text;

namespace Rennono.Comun.Utils
{
    public static class CryptoUtils
    {
        public  static string LLAVE_ENCRIPTACION = "<llave-encriptacion>";

        public static string Encriptar(string textoPlano)
        {
            byte[] llave;
            byte[] textoEnBytes = Encoding.UTF8.GetBytes(textoPlano);
            var LLAVE_ENCRIPTADO_EN_BYTES = LLAVE_ENCRIPTACION;

            var objMd5 = new MD5CryptoServiceProvider();

            llave = objMd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(LLAVE_ENCRIPTADO_EN_BYTES));
            objMd5.Clear();

            var objTripSDc = new TripleDESCryptoServiceProvider
            {
                Key = llave,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            var transformadorBytes = objTripSDc.CreateEncryptor().TransformFinalBlock(textoEnBytes, 0, textoEnBytes.Length);
            objTripSDc.Clear();

            return Convert.ToBase64String(transformadorBytes, 0, transformadorBytes.Length);
        }

        public static string Desencriptar(string textoEncriptado)
        {
            byte[] llave;
            byte[] textoEnBytes = Convert.FromBase64String(textoEncriptado);

            var LLAVE_ENCRIPTADO_EN_BYTES = LLAVE_ENCRIPTACION;

            var objMd5 = new MD5CryptoServiceProvider();

            llave = objMd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(LLAVE_ENCRIPTADO_EN_BYTES));
            objMd5.Clear();

            var objTrim3DES = new TripleDESCryptoServiceProvider
            {
                Key = llave,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            var transformadorBytes = objTrim3DES.CreateDecryptor().TransformFinalBlock(textoEnBytes, 0
                , textoEnBytes.Length);

            objTrim3DES.Clear();

            return UTF8Encoding.UTF8.GetString(transformadorBytes);
        }
    }
}
